/*
 * Typed wrapper over a row of the generation-directory table. It exposes the name, directory and
 * extensions as strings, six boolean flags, and a read-only State. Each column name comes from
 * NSPK_SEST_GEN_DIRS. Unlike the radio and speaker entities, none of these getters passes
 * RowVersion. They therefore read the helpers' default version whatever RowVersion is set to.
 * Setters write the current value of the column.
 */
using System.Data;
using NetSpk.ConfigurationWizard.Tables;
namespace NetSpk.ConfigurationWizard.Entities
{
    public class NSPK_SEST_GEN_DIRS_Entity : AEntity
    {
        public NSPK_SEST_GEN_DIRS_Entity(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// Decimal key of the directory row, read and written like any other column.
        /// </summary>
        public decimal GenDirId
        {
            get
            {
                return m_row.GetDecimal(NSPK_SEST_GEN_DIRS.GenDirId.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.GenDirId.ColumnName] = value;
            }
        }

        /// <summary>
        /// The table member is pName; the property drops the prefix but addresses the same column.
        /// </summary>
        public string Name
        {
            get
            {
                return m_row.GetString(NSPK_SEST_GEN_DIRS.pName.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.pName.ColumnName] = value;
            }
        }

        public string Directory
        {
            get
            {
                return m_row.GetString(NSPK_SEST_GEN_DIRS.pDirectory.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.pDirectory.ColumnName] = value;
            }
        }

        /// <summary>
        /// Extensions is a single string column; this class does not split or check its contents.
        /// </summary>
        public string Extensions
        {
            get
            {
                return m_row.GetString(NSPK_SEST_GEN_DIRS.pExtensions.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.pExtensions.ColumnName] = value;
            }
        }

        /// <summary>
        /// Each Flags_ property is read through GetBool and written by assigning a bool directly to
        /// the column.
        /// </summary>
        public bool Flags_SUBDIRS
        {
            get
            {
                return m_row.GetBool(NSPK_SEST_GEN_DIRS.Flags_SUBDIRS.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.Flags_SUBDIRS.ColumnName] = value;
            }
        }

        public bool Flags_DELETE
        {
            get
            {
                return m_row.GetBool(NSPK_SEST_GEN_DIRS.Flags_DELETE.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.Flags_DELETE.ColumnName] = value;
            }
        }

        /// <summary>
        /// The GENRE, ARTIST, DIR and ALBUM flags follow the same read and write pattern as SUBDIRS
        /// and DELETE.
        /// </summary>
        public bool Flags_GENRE
        {
            get
            {
                return m_row.GetBool(NSPK_SEST_GEN_DIRS.Flags_GENRE.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.Flags_GENRE.ColumnName] = value;
            }
        }

        public bool Flags_ARTIST
        {
            get
            {
                return m_row.GetBool(NSPK_SEST_GEN_DIRS.Flags_ARTIST.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.Flags_ARTIST.ColumnName] = value;
            }
        }

        public bool Flags_DIR
        {
            get
            {
                return m_row.GetBool(NSPK_SEST_GEN_DIRS.Flags_DIR.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.Flags_DIR.ColumnName] = value;
            }
        }

        public bool Flags_ALBUM
        {
            get
            {
                return m_row.GetBool(NSPK_SEST_GEN_DIRS.Flags_ALBUM.ColumnName);
            }
            set
            {
                m_row[NSPK_SEST_GEN_DIRS.Flags_ALBUM.ColumnName] = value;
            }
        }

        /// <summary>
        /// State has only a getter, so values reach this column through the row itself, not through
        /// this wrapper.
        /// </summary>
        public string State
        {
            get
            {
                return m_row.GetString(NSPK_SEST_GEN_DIRS.State.ColumnName);
            }
        }
    }
}
