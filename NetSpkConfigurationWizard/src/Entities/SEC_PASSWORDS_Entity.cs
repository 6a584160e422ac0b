/*
 * Exposes the password text column of a wrapped row as an untyped object, read from and written
 * directly to the row.
 */
using System.Data;

namespace NetSpk.ConfigurationWizard.Entities
{
  public class SEC_PASSWORDS_Entity : AEntity
  {
    public SEC_PASSWORDS_Entity(DataRow row)
      : base(row)
    {

    }
    public object Text
    {
      get 
      {
        return m_row[Tables.SEC_PASSWORDS.Text.ColumnName]; 
      }
      set
      {
        m_row[Tables.SEC_PASSWORDS.Text.ColumnName] = value;
      }
    }
  }
}
