/*
 * Typed access to table rows. AEntity wraps a DataRow and a RowVersion. NET_MEDIA_RADIO_Entity
 * maps id, key name, URL and delay to the radio table's columns through the column names in
 * NET_MEDIA_RADIO. Getters read through the row helpers with RowVersion, so a caller can choose
 * which version of the row is read. Setters always write the row's current value.
 */
using System.Data;
using NetSpk.ConfigurationWizard.Tables;
namespace NetSpk.ConfigurationWizard.Entities
{
    public abstract class AEntity
    {
        public AEntity(DataRow row)
        {
            m_row = row;
            // Default is the starting version; callers may change RowVersion afterwards to read
            // another version.
            RowVersion = DataRowVersion.Default;
        }

        public DataRow Row
        {
            get
            {
                return m_row;
            }
        }

        /// <summary>
        /// Used only by getters that pass it; assigning a property does not depend on it.
        /// </summary>
        public DataRowVersion RowVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Protected, so each subclass reads and writes the wrapped row directly.
        /// </summary>
        protected DataRow m_row;
    }
    
    public class NET_MEDIA_RADIO_Entity : AEntity
    {
        public NET_MEDIA_RADIO_Entity(DataRow row) : base(row)
        {
        }

        public decimal Id
        {
            get
            {
                // Column names come from the table definition class, so this getter and the
                // matching setter always address the same column.
                return m_row.GetDecimal(NET_MEDIA_RADIO.Id.ColumnName, RowVersion);
            }
            set
            {
                m_row[NET_MEDIA_RADIO.Id.ColumnName] = value;
            }
        }

        public string KeyName
        {
            get
            {
                return m_row.GetString(NET_MEDIA_RADIO.Key_Name.ColumnName, RowVersion);
            }
            set
            {
                m_row[NET_MEDIA_RADIO.Key_Name.ColumnName] = value;
            }
        }

        public string Url
        {
            get
            {
                return m_row.GetString(NET_MEDIA_RADIO.Url.ColumnName, RowVersion);
            }
            set
            {
                m_row[NET_MEDIA_RADIO.Url.ColumnName] = value;
            }
        }


        /// <summary>
        /// Stored as a decimal like the id; no unit or range is enforced here.
        /// </summary>
        public decimal Delay
        {
            get
            {
                return m_row.GetDecimal(NET_MEDIA_RADIO.Delay.ColumnName, RowVersion);
            }
            set
            {
                m_row[NET_MEDIA_RADIO.Delay.ColumnName] = value;
            }
        }
    }
}
