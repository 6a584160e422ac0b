// Stand-in for the maker's audio server: an in-process database of DbDataTables loaded once from NetSpkDatabase.xml beside this assembly; nothing is persisted.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Wrapper
{
    public class DbDataSet : DataSet
    {
    }

    public enum DbDataSetType
    {
        Main
    }

    public class DbDataTable : DataTable
    {
        internal decimal m_lastId;
        internal readonly List<string> m_autoUpdateColumns = new List<string>();

        public DbDataTable(string name) : base(name)
        {
            RowChanged += OnRowChanged;
        }

        /// <summary>
        /// A change to an auto-update column is committed at once, as the server takes such requests
        /// without a save.
        /// </summary>
        void OnRowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Change && e.Row.HasVersion(DataRowVersion.Original)
                && m_autoUpdateColumns.Any(c => !Equals(e.Row[c, DataRowVersion.Original], e.Row[c])))
            {
                e.Row.AcceptChanges();
            }
        }

        /// <summary>
        /// Gives a row added without a key the next free key.
        /// </summary>
        internal void AssignKey(DataRow row)
        {
            if (PrimaryKey.Length == 1 && row[PrimaryKey[0]] is DBNull)
            {
                row[PrimaryKey[0]] = ++m_lastId;
            }
        }
    }

    internal static class Database
    {
        public const string FileName = "NetSpkDatabase.xml";

        static DbDataSet s_dataSet;

        internal static DbDataSet DataSet
        {
            get
            {
                Open();
                return s_dataSet;
            }
        }

        /// <summary>
        /// The server's address and port, as the data file gives them.
        /// </summary>
        internal static string Address
        {
            get { return (string)DataSet.ExtendedProperties["Address"]; }
        }

        internal static int Port
        {
            get { return (int)DataSet.ExtendedProperties["Port"]; }
        }

        internal static void Open()
        {
            if (s_dataSet == null)
            {
                s_dataSet = Load(Beside(FileName));
            }
        }

        /// <summary>
        /// The path of a file that ships beside this assembly.
        /// </summary>
        internal static string Beside(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(Database).Assembly.Location), fileName);
        }

        internal static DbDataTable Table(string name)
        {
            DbDataTable table = DataSet.Tables[name] as DbDataTable;
            if (table == null)
            {
                throw new ArgumentException("The database has no table " + name);
            }
            return table;
        }

        static DbDataSet Load(string path)
        {
            XElement root = XDocument.Load(path).Root;
            DbDataSet dataSet = new DbDataSet();
            dataSet.ExtendedProperties["Address"] = (string)root.Attribute("Address");
            dataSet.ExtendedProperties["Port"] = (int)root.Attribute("Port");
            foreach (XElement tableElement in root.Elements("Table"))
            {
                DbDataTable table = new DbDataTable((string)tableElement.Attribute("Name"));
                foreach (XElement columnElement in tableElement.Elements("Column"))
                {
                    DataColumn column = table.Columns.Add((string)columnElement.Attribute("Name"), ColumnType((string)columnElement.Attribute("Type")));
                    string defaultValue = (string)columnElement.Attribute("Default");
                    if (defaultValue != null)
                    {
                        column.DefaultValue = Convert.ChangeType(defaultValue, column.DataType, CultureInfo.InvariantCulture);
                    }
                    if ((bool?)columnElement.Attribute("Key") == true)
                    {
                        table.PrimaryKey = new[] { column };
                    }
                }
                foreach (XElement rowElement in tableElement.Elements("Row"))
                {
                    DataRow row = table.NewRow();
                    foreach (XAttribute value in rowElement.Attributes())
                    {
                        row[value.Name.LocalName] = Convert.ChangeType(value.Value, table.Columns[value.Name.LocalName].DataType, CultureInfo.InvariantCulture);
                    }
                    table.Rows.Add(row);
                }
                if (table.PrimaryKey.Length == 1)
                {
                    table.m_lastId = table.Rows.Cast<DataRow>().Select(r => (decimal)r[table.PrimaryKey[0]]).DefaultIfEmpty(0).Max();
                }
                dataSet.Tables.Add(table);
            }
            dataSet.AcceptChanges();
            return dataSet;
        }

        static Type ColumnType(string name)
        {
            switch (name)
            {
                case "decimal": return typeof(decimal);
                case "bool": return typeof(bool);
                case "string": return typeof(string);
                default: throw new ArgumentException("Unknown column type " + name);
            }
        }
    }
}
