/*
 * Wraps a user row so that its id and name are read and written through named properties. It also
 * builds plain lists or id-keyed dictionaries of these wrappers from a DataView. Both builders
 * return an empty collection, not null, when the view is null or its table has a different name.
 */
using System.Collections.Generic;
using System.Data;

namespace NetSpk.ConfigurationWizard.Entities
{
  public class NSPK_SRVT_USERS_Entity : AEntity
  {
    
    public NSPK_SRVT_USERS_Entity(DataRow row)
      : base(row)
    {

    }

    public static List<NSPK_SRVT_USERS_Entity> GetAll(DataView dataView)
    {
      List<NSPK_SRVT_USERS_Entity> retVal = new List<NSPK_SRVT_USERS_Entity>();
      if (dataView == null || dataView.Table.TableName != Tables.NSPK_SRVT_USERS.TableName )
        return retVal;
      // Iterating the view yields only rows that pass its filter, in its sort order.
      foreach (DataRowView rowView in dataView)
      {
        retVal.Add(new NSPK_SRVT_USERS_Entity(rowView.Row));
      }
      return retVal;
    }

    public static Dictionary<decimal, NSPK_SRVT_USERS_Entity> GetAllById(DataView dataView)
    {
      Dictionary<decimal, NSPK_SRVT_USERS_Entity> retVal = new Dictionary<decimal, NSPK_SRVT_USERS_Entity>();
      if (dataView == null || dataView.Table.TableName != Tables.NSPK_SRVT_USERS.TableName)
        return retVal;
      foreach (DataRowView rowView in dataView)
      {
        NSPK_SRVT_USERS_Entity tmp = new NSPK_SRVT_USERS_Entity(rowView.Row);
        // Dictionary.Add throws ArgumentException if two rows share a UserId.
        retVal.Add(tmp.UserId, tmp);
      }
      return retVal;
    }

    public decimal UserId
    {
      get
      {
        // The cell is unboxed directly, so a DBNull id throws instead of giving zero.
        return (decimal)m_row[Tables.NSPK_SRVT_USERS.UserId.ColumnName];
      }
    }

    public string Name
    {
      get
      {
        return m_row.GetString(Tables.NSPK_SRVT_USERS.pName.ColumnName);
      }
      set
      {
        // The value is written straight into the wrapped row, which marks that row as modified.
        m_row[Tables.NSPK_SRVT_USERS.pName.ColumnName] = value;
      }
    }

  }
}
