/*
 * Typed wrapper over a speaker row: id, name, MAC, serial number and a blink-request flag, with
 * column names taken from NSPK_SRVT_SPEAKERS. Every getter passes RowVersion, so a caller can read
 * another version of the row by changing it. Setters write the current value.
 */
using System.Data;
using NetSpk.ConfigurationWizard.Tables;
namespace NetSpk.ConfigurationWizard.Entities
{
    public class NSPK_SRVT_SPEAKERS_Entity : AEntity
    {
        public NSPK_SRVT_SPEAKERS_Entity(DataRow row) : base(row)
        {
        }

        public decimal SpeakerId
        {
            get
            {
                return m_row.GetDecimal(NSPK_SRVT_SPEAKERS.SpeakerId.ColumnName, RowVersion);
            }
            set
            {
                m_row[NSPK_SRVT_SPEAKERS.SpeakerId.ColumnName] = value;
            }
        }

        public string Name
        {
            get
            {
                return m_row.GetString(NSPK_SRVT_SPEAKERS.pName.ColumnName, RowVersion);
            }
            set
            {
                m_row[NSPK_SRVT_SPEAKERS.pName.ColumnName] = value;
            }
        }

        /// <summary>
        /// Backed by the UniKey_MAC column; the value is stored as given, with no format check.
        /// </summary>
        public string MAC
        {
            get
            {
                return m_row.GetString(NSPK_SRVT_SPEAKERS.UniKey_MAC.ColumnName, RowVersion);
            }
            set
            {
                m_row[NSPK_SRVT_SPEAKERS.UniKey_MAC.ColumnName] = value;
            }
        }

        /// <summary>
        /// Backed by the UniKey_Serial column, written unchanged like the MAC.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return m_row.GetString(NSPK_SRVT_SPEAKERS.UniKey_Serial.ColumnName, RowVersion);
            }
            set
            {
                m_row[NSPK_SRVT_SPEAKERS.UniKey_Serial.ColumnName] = value;
            }
        }

        /// <summary>
        /// Boolean request flag read through GetBool and written directly as a bool.
        /// </summary>
        public bool Flags_BLINK_REQ
        {
            get
            {
                return m_row.GetBool(NSPK_SRVT_SPEAKERS.Flags_BLINK_REQ.ColumnName, RowVersion);
            }
            set
            {
                m_row[NSPK_SRVT_SPEAKERS.Flags_BLINK_REQ.ColumnName] = value;
            }
        }
    }
}
