using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using CommonUtils;
using CommonAppAPI;
using Wrapper;

namespace NetSpk.ConfigurationWizard
{
  public class Utils
  {
    public delegate void ReturnStringDelegate(string result);
    public delegate void ReturnStringsDelegate(string[] result);

    /// <summary>
    /// Inquiries db server and finds minimum index i satisfying that string prefix (i) is not used. 
    /// </summary>
    /// <param name="dbAccessor">Accesor to database storing table of unique names.</param>
    /// <param name="prefix">Prefix of unique name.</param>
    /// <param name="tableName">Name of table in dbAcessors database with unique names.</param>
    /// <param name="columnName">Name of columnt in dbAcessors database with unique names.</param>
    /// <param name="resultDel">Delegate returning calculated string prefix (i).</param>
    public static void GetFirstUsableCounteredName(DbAccessor dbAccessor,
      string prefix, string tableName, string columnName, ReturnStringDelegate resultDel)
    {
      GetFirstUsableCounteredNames(dbAccessor, prefix, tableName, columnName, 1, delegate(string[] names)
      {
        if(resultDel != null)
        {
          // An empty string is passed when no name could be produced, for example when the table
          // is null.
          resultDel(names != null && names.Length > 0 ? names[0] : "");
        }
      });
    }

    /// <summary>
    /// Inquiries db server and finds minimum indexes i satisfying that string prefix (i) is not used. 
    /// </summary>
    /// <param name="dbAccessor">Accesor to database storing table of unique names.</param>
    /// <param name="prefix">Prefix of unique name.</param>
    /// <param name="tableName">Name of table in dbAcessors database with unique names.</param>
    /// <param name="columnName">Name of columnt in dbAcessors database with unique names.</param>
    /// <param name="count">Maximum number of returned values (min(resultisng values, count) will get delivered).</param>
    /// <param name="resultDel">Delegate returning calculated string prefix (i) values.</param>
    public static void GetFirstUsableCounteredNames(DbAccessor dbAccessor,
      string prefix, string tableName, string columnName, int count, ReturnStringsDelegate resultDel)
    {
      // The result arrives through the delegate, not a return value; resultDel may be null and is
      // then skipped.
      new DbHelper(
        dbAccessor, prefix, tableName, columnName, delegate(DbDataTable table)
        {
          string[] retVal = null;
          if (table != null)
          {
            int colIndex = table.Columns.IndexOf(columnName); // index into columns
            // The prefix is escaped so quotes and wildcard characters in it match literally;
            // matches are read in ascending order.
            DataRow[] rows = table.Select(
              string.Concat(columnName, " LIKE '", EscapeLikeValue(prefix), "%'"), string.Concat(columnName, " ASC"));
            Dictionary<int, int> names = new Dictionary<int, int>();
            retVal = new string[count];
            if(rows != null)
            {
              names = new Dictionary<int,int>(rows.Length);
              foreach (DataRow row in rows)
              {
                string cur = (string)row[colIndex];
                // What follows the prefix is trimmed and must look like "(n)"; shorter suffixes
                // are skipped.
                string suff = cur.Substring(prefix.Length); // suffix
                suff = suff.Trim();
                if (suff.Length < 2)
                {
                  continue;
                }
                // The first and last characters are dropped without checking they are brackets, so
                // "(3)" yields "3".
                suff = suff.Substring(1, suff.Length - 2); // strip brackets
                int index = -1;
                // Suffixes that do not parse are ignored; duplicates collapse into one key.
                if(int.TryParse(suff, out index))
                {
                  names[index] = index;
                }
              }
            }
            // Numbering starts at 1. With names "Zone (1)" and "Zone (3)" and count 2, the result
            // is "Zone (2)" and "Zone (4)".
            int pos = 1;
            // The loop ends only after count free numbers are found, so the array is always full
            // when table is non-null.
            for(int found = 0; found < count; pos++ )
            {
              if(!names.ContainsKey(pos))
              {
                retVal[found++] = prefix + " (" + pos.ToString() + ")";
              }
            }
          }
          if(resultDel != null)
          {
            resultDel(retVal);
          }
        }
      );
    }

    /// <summary>
    /// Escapes a value for use inside a quoted LIKE pattern of a DataTable filter expression.
    /// </summary>
    private static string EscapeLikeValue(string value)
    {
      if (value == null)
      {
        return null;
      }
      StringBuilder sb = new StringBuilder(value.Length);
      foreach (char c in value)
      {
        // A single quote is doubled to stay inside the quoted literal; *, %, [ and ] are bracketed
        // so they match literally.
        if (c == '\'') sb.Append("''");
        else if (c == '*' || c == '%' || c == '[' || c == ']') sb.Append('[').Append(c).Append(']');
        else sb.Append(c);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Calculates first unused string in prefix (i) style.
    /// </summary>
    /// <param name="prefix">String prefix.</param>
    /// <param name="rows">Rows for calculation.</param>
    /// <param name="columnName">Name of column with stored 'prefix (i)' string.</param>
    /// <returns>First unused string in prefix (i) style.</returns>
    public static int? GetFirstUsableCounteredName(string prefix, DataRow[] rows, string columnName)
    {
      CommonUtils.Utils.CheckNullParameters(
        new CommonUtils.Utils.ParamDef("prefix", prefix),
        new CommonUtils.Utils.ParamDef("columnName", columnName)
      );
      List<int> freeNumbers = new List<int>(20);
      List<int> filledNumbers = new List<int>(20);
      // A row whose text after the prefix is not a number is ignored through the empty catch.
      foreach (DataRow row in rows)
      {
        string name = (string)row[columnName];
        if (name.StartsWith(prefix))
        {
          string[] split = name.Split(new string[] { prefix }, StringSplitOptions.RemoveEmptyEntries);
          if (split.Length > 0)
          {
            string suffix = split[0].Trim();
            try
            {
              int number = Convert.ToInt32(suffix);
              if (freeNumbers.IndexOf(number) > -1)
              {
                freeNumbers.Remove(number);
              }
              if (filledNumbers.IndexOf(number) == -1)
              {
                filledNumbers.Add(number);
              }
              // Every number below a used one that is not yet taken counts as free, and so does
              // the number just above it.
              for (int ix = 1; ix < number; ix++)
              {
                if (filledNumbers.IndexOf(ix) == -1 && freeNumbers.IndexOf(ix) == -1)
                {
                  freeNumbers.Add(ix);
                }
              }
              // Example: names "Zone 2" and "Zone 3" give free numbers 1 and 4, so 1 is returned.
              if (filledNumbers.IndexOf(number + 1) == -1 && freeNumbers.IndexOf(number + 1) == -1)
              {
                freeNumbers.Add(number + 1);
              }
            }
            catch
            {
            }
          }
          else if (filledNumbers.IndexOf(1) == -1 && freeNumbers.IndexOf(1) == -1)
          {
            // A name equal to the prefix alone makes 1 free, unless 1 is already filled.
            freeNumbers.Add(1);
          }
        }
      }
      freeNumbers.Sort();
      // null is returned when no row starts with the prefix.
      if (freeNumbers.Count == 0)
      {
        return null;
      }
      return freeNumbers[0];
    }
  }
}
