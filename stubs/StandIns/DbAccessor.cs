// Stand-in for the maker's database access layer (Wrapper): DbAccessor and DbMain over the in-process database.
using System;
using System.Data;

namespace Wrapper
{
    public delegate void WrapperVoidDel();

    /// <summary>
    /// The whole database is in memory, so a read batch only checks its tables and End reports it
    /// done at once.
    /// </summary>
    public class DbAccessor
    {
        WrapperVoidDel m_done;

        public void Begin(WrapperVoidDel done)
        {
            m_done = done;
        }

        public void ReadRows(string table, string filter)
        {
            Database.Table(table);
        }

        public void ReadColumns(string table, string column)
        {
            Database.Table(table);
        }

        public void End()
        {
            WrapperVoidDel done = m_done;
            m_done = null;
            if (done != null)
            {
                done();
            }
        }

        public DbDataTable GetTable(string name)
        {
            return Database.Table(name);
        }
    }

    public static class DbMain
    {
        public delegate void DataSetCreatedHandler(DbDataSet dataSet, bool localDb, DbDataSetType type);

        public static event DataSetCreatedHandler OnDataSetCreated;

        public static void Save()
        {
            Save(false);
        }

        public static void Save(bool localDb)
        {
            Save(localDb, false, null);
        }

        /// <summary>
        /// Commits every pending change of the database, then reports success.
        /// </summary>
        public static void Save(bool localDb, bool unused, Action<bool> done)
        {
            Database.DataSet.AcceptChanges();
            if (done != null)
            {
                done(true);
            }
        }

        public static void SetAutoUpdateColumn(DbDataSet dataSet, string table, string column, bool autoUpdate)
        {
            DbDataTable dataTable = (DbDataTable)dataSet.Tables[table];
            dataTable.m_autoUpdateColumns.Remove(column);
            if (autoUpdate)
            {
                dataTable.m_autoUpdateColumns.Add(column);
            }
        }

        internal static void RaiseDataSetCreated()
        {
            if (OnDataSetCreated != null)
            {
                OnDataSetCreated(Database.DataSet, false, DbDataSetType.Main);
            }
        }
    }
}
