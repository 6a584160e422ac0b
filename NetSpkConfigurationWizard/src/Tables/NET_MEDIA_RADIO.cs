/*
 * Defines string constants for database names. Each table and column name comes from its class
 * name through typeof(...).Name, so renaming a class changes the name used in queries. BasicTable
 * adds small helpers that build query fragments.
 */
using System;
using System.Linq;
using Wrapper;

namespace NetSpk.ConfigurationWizard.Tables
{
    public class BasicTable 
    {
        /// <summary>
        /// For example, CreatePar("id") returns "Par(id)".
        /// </summary>
        public static string CreatePar(string parameterName) { return "Par("+parameterName+")"; }
        /// <summary>
        /// For example, Join("Id", "Url") returns "Id,Url" with no spaces.
        /// </summary>
        public static string Join(params string[] columns) { return string.Join(",", columns); }
        public static string PriorityASC { get { return "Priority ASC"; } }
        /// <summary>
        /// For example, OrderBy("Key_Name") returns "Key_Name ASC". Only ascending order is
        /// produced.
        /// </summary>
        public static string OrderBy(string columnName) { return columnName + " ASC"; }
    }

    public class NET_MEDIA_RADIO : BasicTable
    {
        /// <summary>
        /// Evaluates to "NET_MEDIA_RADIO". It is the name used with DbAccessor.GetTable and Utils
        /// name lookups.
        /// </summary>
        public static readonly string TableName = typeof(NET_MEDIA_RADIO).Name;
        public class Id
        {
            public static readonly string ColumnName = typeof(Id).Name;
            /// <summary>
            /// Declared as decimal, so ids are compared and stored as decimal values.
            /// </summary>
            public static readonly Type ColumnType = typeof(decimal);
        }

        public class Key_Name
        {
            public static readonly string ColumnName = typeof(Key_Name).Name;
            public static readonly Type ColumnType = typeof(string);

        }

        public class Url
        {
            public static readonly string ColumnName = typeof(Url).Name;
            public static readonly Type ColumnType = typeof(string);
        }

        public class Delay
        {
            public static readonly string ColumnName = typeof(Delay).Name;
            public static readonly Type ColumnType = typeof(decimal);

        }

    }

    /// <summary>
    /// Does not derive from BasicTable, so the query helpers are not inherited here.
    /// </summary>
    public class NSPK_SRVT_SPEAKERS
    {
        public static readonly string TableName = typeof(NSPK_SRVT_SPEAKERS).Name;
        public class SpeakerId
        {
            public static readonly string ColumnName = typeof(SpeakerId).Name;
            public static readonly Type ColumnType = typeof(decimal);
        }
        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly Type ColumnType = typeof(string);
        }
        public class UniKey_MAC
        {
            public static readonly string ColumnName = typeof(UniKey_MAC).Name;
            public static readonly Type ColumnType = typeof(string);
        }
        public class UniKey_Serial
        {
            public static readonly string ColumnName = typeof(UniKey_Serial).Name;
            public static readonly Type ColumnType = typeof(string);
        }
        public class Flags_BLINK_REQ
        {
            public static readonly string ColumnName = typeof(Flags_BLINK_REQ).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }
    }
}
