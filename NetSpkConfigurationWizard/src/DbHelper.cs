/*
 * Reads one column of one table through a DbAccessor and hands back the resulting table. The
 * constructor opens a batch on the accessor with OnDone as its completion callback, queues the
 * column read and closes the batch. When the accessor calls OnDone, the table is fetched by name
 * into Result, Done is set and the optional callback receives the same table.
 */
using Wrapper;
namespace NetSpk.ConfigurationWizard
{
    public class DbHelper
    {
        /// <summary>
        /// Callback signature that receives the table read by the request.
        /// </summary>
        public delegate void DbHelperResult(DbDataTable result);

        private DbHelperResult OnDoneDel = null;
        private bool done = false;
        
        private DbAccessor m_dbAccessor;
        private string m_prefix;
        private string m_tableName;
        private string m_columnName;

        public bool Done
        {
            get
            {
                return done;
            }
        }

        public DbDataTable Result
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Done becomes true only after Result has been assigned, so a caller polling Done sees a
        /// filled Result.
        /// </summary>
        private void OnDone()
        {
            Result = m_dbAccessor.GetTable(m_tableName);
            done = true;
            // The callback is optional; with null, callers rely on Done and Result instead.
            if (OnDoneDel != null)
            {
                OnDoneDel(Result);
            }
        }

        public DbHelper(DbAccessor dbAccessor, string prefix, string tableName, string columnName, DbHelperResult onDone)
        {
            m_dbAccessor = dbAccessor;
            m_prefix = prefix;
            m_tableName = tableName;
            m_columnName = columnName;
            
            OnDoneDel = onDone;
            // Begin has to come before ReadColumns, and End closes the batch, so the read is
            // queued between them.
            m_dbAccessor.Begin(OnDone);
            m_dbAccessor.ReadColumns(m_tableName, m_columnName);
            m_dbAccessor.End();
        }
    }
}
