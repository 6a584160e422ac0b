/*
 * Describes one table's schema as nested classes. The table name and each column name come from
 * the simple name of the class's own type, paired with the CLR type of the column's values.
 * Renaming a class therefore renames the table or column it refers to. GenDirId is decimal, the
 * Flags_ columns are Boolean, and pName, pDirectory, pExtensions and State are strings.
 */
using System;
using Wrapper;
using NetSpkUtils;

namespace NetSpk.ConfigurationWizard.Tables
{
    public class NSPK_SEST_GEN_DIRS : BasicTable
    {
        /// <summary>
        /// typeof(...).Name gives the class name without its namespace or the name of the class
        /// that contains it.
        /// </summary>
        public static readonly string TableName = typeof(NSPK_SEST_GEN_DIRS).Name;

        /// <summary>
        /// Each nested class only carries a name and a type. Nothing here creates instances of
        /// them.
        /// </summary>
        public class GenDirId
        {
            public static readonly string ColumnName = typeof(GenDirId).Name;
            public static readonly Type ColumnType = typeof(Decimal);
        }

        public class pName
        {
            public static readonly string ColumnName = typeof(pName).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class pDirectory
        {
            public static readonly string ColumnName = typeof(pDirectory).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class pExtensions
        {
            public static readonly string ColumnName = typeof(pExtensions).Name;
            public static readonly Type ColumnType = typeof(String);
        }

        public class Flags_SUBDIRS
        {
            public static readonly string ColumnName = typeof(Flags_SUBDIRS).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_DELETE
        {
            public static readonly string ColumnName = typeof(Flags_DELETE).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_GENRE
        {
            public static readonly string ColumnName = typeof(Flags_GENRE).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_ARTIST
        {
            public static readonly string ColumnName = typeof(Flags_ARTIST).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_DIR
        {
            public static readonly string ColumnName = typeof(Flags_DIR).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class Flags_ALBUM
        {
            public static readonly string ColumnName = typeof(Flags_ALBUM).Name;
            public static readonly Type ColumnType = typeof(Boolean);
        }

        public class State
        {
            public static readonly string ColumnName = typeof(State).Name;
            public static readonly Type ColumnType = typeof (String);
        }
    }
}
