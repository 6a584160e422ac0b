/*
 * Typed wrapper over a login row: login name, parent id and password id, with column names taken
 * from SEC_LOGINS. These getters do not pass RowVersion.
 */
using System.Data;
using NetSpk.ConfigurationWizard.Tables;
namespace NetSpk.ConfigurationWizard.Entities
{
    public class SEC_LOGINS_Entity : AEntity
    {
        public SEC_LOGINS_Entity(DataRow row) : base(row)
        {
        }

        public string LoginName
        {
            get
            {
                return m_row.GetString(SEC_LOGINS.UserName_Login.ColumnName);
            }
            set
            {
                m_row[SEC_LOGINS.UserName_Login.ColumnName] = value;
            }
        }

        public decimal ParentSidId
        {
            get
            {
                return m_row.GetDecimal(SEC_LOGINS.ParentSid_Id.ColumnName);
            }
            set
            {
                m_row[SEC_LOGINS.ParentSid_Id.ColumnName] = value;
            }
        }

        /// <summary>
        /// A decimal id held in the PasswId column, read and written like the other numeric
        /// columns.
        /// </summary>
        public decimal PasswdId
        {
            get
            {
                return m_row.GetDecimal(SEC_LOGINS.PasswId.ColumnName);
            }
            set
            {
                m_row[SEC_LOGINS.PasswId.ColumnName] = value;
            }
        }
    }
}
