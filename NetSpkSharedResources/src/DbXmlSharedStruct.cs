/*
 * A Hashtable-backed property bag implementing IDbXmlStruct. The constructor seeds the "Id" and
 * "SourceType" keys. Set only overwrites keys that already exist, so it can change just those two
 * members. Get returns null for any other name.
 */
using System.Collections;
using Wrapper;

namespace NetSpkSharedResources
{
    public class DbXmlSharedStruct : IDbXmlStruct
    {
        private Hashtable m_data = new Hashtable();

        /// <summary>
        /// Seeding is required: the Id getter unboxes m_data["Id"] and would throw if the key were
        /// missing.
        /// </summary>
        public DbXmlSharedStruct()
        {
            Id = 0;
            SourceType = string.Empty;
        }

        public object Get(string member)
        {
            if(!m_data.ContainsKey(member))
            {
                return null;
            }
            return m_data[member];
        }

        /// <summary>
        /// Unknown member names are silently ignored rather than added.
        /// </summary>
        public void Set(string member, object value)
        {
            if(m_data.ContainsKey(member))
            {
                m_data[member] = value;
            }
        }

        public bool Has(string member)
        {
            return m_data.ContainsKey(member);
        }

        public decimal Id
        {
            get { return (decimal)m_data["Id"]; }
            set { m_data["Id"] = value; }
        }

        public string SourceType
        {
            get { return m_data["SourceType"] as string; }
            set { m_data["SourceType"] = value; }
        }
    }
}
