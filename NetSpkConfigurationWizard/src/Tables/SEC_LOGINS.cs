/*
 * Names the logins table and its columns by class name, pairing UserName_Login with string and
 * PasswId and ParentSid_Id with decimal.
 */
using System;
using Wrapper;

namespace NetSpk.ConfigurationWizard.Tables
{
    public class SEC_LOGINS : BasicTable
    {
        public static readonly string TableName = typeof(SEC_LOGINS).Name;

        public class UserName_Login
        {
            public static readonly string ColumnName = typeof(UserName_Login).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class PasswId
        {
            public static readonly string ColumnName = typeof(PasswId).Name;
            public static readonly Type ColumnType = typeof(decimal);
        }

        public class ParentSid_Id
        {
            public static readonly string ColumnName = typeof(ParentSid_Id).Name;
            public static readonly Type ColumnType = typeof(decimal);
        }
    }
}
