/*
 * Reads typed values out of a DataRow by column index or name, optionally at a given
 * DataRowVersion. Most getters unbox the cell directly, so a DBNull cell or a value of another
 * type throws InvalidCastException. Only the GetString overloads go through the private generic
 * GetObject helper, which turns DBNull into an empty string. The GetDecimalAndDouble and
 * GetDecimalAndInt overloads first read the cell as decimal through GetDecimal and then convert
 * the result.
 */
using System;
using System.Data;

namespace NetSpk.ConfigurationWizard
{
  /// <summary>
  /// Extension methods of class DataRow.
  /// </summary>
  public static class DataRowExtensions
  {
    /// <summary>
    /// Returns substituteNull only for DBNull; any other value is cast to T, so a null reference
    /// passes through as null for reference types such as string.
    /// </summary>
    private static T GetObject<T>(object obj, T substituteNull)
    {
      if (obj is DBNull) return substituteNull;
      return (T)obj;
    }

    /// <summary>
    /// Unboxing needs an exact bool, so a DBNull cell throws here instead of yielding false.
    /// </summary>
    public static bool GetBool(this DataRow row, int columnIndex)
    {
      return (bool)row[columnIndex];
    }

    public static bool GetBool(this DataRow row, int columnIndex, DataRowVersion version)
    {
      return (bool)row[columnIndex, version];
    }

    public static bool GetBool(this DataRow row, string columnName)
    {
      return (bool)row[columnName];
    }

    public static bool GetBool(this DataRow row, string columnName, DataRowVersion version)
    {
      return (bool)row[columnName, version];
    }

    public static object GetObject(this DataRow row, int columnIndex)
    {
      return row[columnIndex];
    }

    public static object GetObject(this DataRow row, string columnName)
    {
      return row[columnName];
    }

    public static string GetString(this DataRow row, int columnIndex)
    {
      return GetObject(row[columnIndex], String.Empty);
    }

    public static string GetString(this DataRow row, string columnName)
    {
      return GetObject(row[columnName], string.Empty);
    }

    public static string GetString(this DataRow row, string columnName, DataRowVersion version)
    {
      return GetObject(row[columnName, version], String.Empty);
    }

    public static string GetString(this DataRow row, int columnIndex, DataRowVersion version)
    {
      return GetObject(row[columnIndex, version], String.Empty);
    }

    /// <summary>
    /// Unboxing needs the exact type, so a column stored as decimal throws here; GetDecimalAndInt
    /// reads such columns.
    /// </summary>
    public static int GetInt(this DataRow row, int columnIndex)
    {
      return (int)row[columnIndex];
    }

    public static int GetInt(this DataRow row, int columnIndex, DataRowVersion version)
    {
      return (int)row[columnIndex, version];
    }

    public static decimal GetDecimal(this DataRow row, int columnIndex)
    {
      return (decimal)row[columnIndex];
    }

    public static decimal GetDecimal(this DataRow row, int columnIndex, DataRowVersion version)
    {
      return (decimal)row[columnIndex, version];
    }

    public static decimal GetDecimal(this DataRow row, string columnName)
    {
      return (decimal)row[columnName];
    }

    public static decimal GetDecimal(this DataRow row, string columnName, DataRowVersion version)
    {
      return (decimal)row[columnName, version];
    }

    public static Double GetDecimalAndDouble(this DataRow row, int columnIndex)
    {
      // The decimal is converted with an explicit cast, so 2.5m becomes 2.5.
      return (Double)row.GetDecimal(columnIndex);
    }

    public static int GetDecimalAndInt(this DataRow row, int columnIndex)
    {
      // The cast truncates toward zero, so 7.9m gives 7 and -7.9m gives -7; a value outside the
      // int range throws OverflowException.
      return (int)row.GetDecimal(columnIndex);
    }

    public static int GetDecimalAndInt(this DataRow row, int columnIndex, DataRowVersion version)
    {
      return (int)row.GetDecimal(columnIndex, version);
    }

    public static int GetDecimalAndInt(this DataRow row, string columnName)
    {
      return (int)row.GetDecimal(columnName);
    }

    public static int GetDecimalAndInt(this DataRow row, string columnName, DataRowVersion version)
    {
      return (int)row.GetDecimal(columnName, version);
    }

    public static Guid GetGuid(this DataRow row, string columnName)
    {
      return (Guid)row[columnName];
    }
  }
}
