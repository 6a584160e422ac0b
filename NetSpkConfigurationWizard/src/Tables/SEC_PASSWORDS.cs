/*
 * Names the passwords table and its columns by class name: Id is decimal and Text is string.
 */
using System;
using Wrapper;

namespace NetSpk.ConfigurationWizard.Tables
{
    public class SEC_PASSWORDS : BasicTable
    {
        public static readonly string TableName = typeof(SEC_PASSWORDS).Name;

        public class Id
        {
            public static readonly string ColumnName = typeof(Id).Name;
            public static readonly Type ColumnType = typeof (decimal);
        }

        public class Text
        {
            public static readonly string ColumnName = typeof(Text).Name;
            public static readonly Type ColumnType = typeof(String);
        }
    }
}
