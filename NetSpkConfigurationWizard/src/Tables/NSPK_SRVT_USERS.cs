/*
 * Schema description for the users table. The table and column names are taken from the class
 * names and paired with their value types.
 */
using System;
using Wrapper;

namespace NetSpk.ConfigurationWizard.Tables
{
    public class NSPK_SRVT_USERS : BasicTable
    {
        /// <summary>
        /// The private constructor stops code outside this class from creating instances.
        /// </summary>
        private NSPK_SRVT_USERS() { }

        public static readonly string TableName = typeof(NSPK_SRVT_USERS).Name;

        public class UserId
        {
            /// <summary>
            /// -1 marks a user that has no id yet. UserDataContext starts with this value.
            /// </summary>
            public const decimal InvalidValue = -1;
            public static readonly string ColumnName = typeof(UserId).Name;
            public static readonly Type ColumnType = typeof(decimal);
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly Type ColumnType = typeof(String);
        }
    }
}
