/*
 * Event data that hands the DbXmlTask from an executor callback to XmlFunctionsManager's event
 * subscribers.
 */
using Wrapper;

namespace NetSpkSharedResources
{
    public class DbXmlTaskEventArgs : System.EventArgs
    {
        public DbXmlTaskEventArgs(DbXmlTask task)
        {
            Task = task;
        }

        public DbXmlTask Task { get; set; }
    }
}
