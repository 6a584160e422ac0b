/*
 * A static facade that runs named DbXmlExecutor commands for sessions, playlists and MP3 files,
 * and re-raises each command's callback as a static event carrying the task. Initialize registers
 * the Sessions.xml and Sources.xml resources, guarded by a static flag so repeated calls do
 * nothing. Each public method passes Execute a command name, an anonymous callback and positional
 * arguments. The callback wraps the task in DbXmlTaskEventArgs and calls a private On method,
 * which raises the matching event only if it has subscribers. The events are static, so every
 * subscription is shared across all callers.
 */
using Wrapper;

namespace NetSpkSharedResources
{
    public sealed class XmlFunctionsManager
    {
        public delegate void DbXmlTaskDoneDelegate(DbXmlTaskEventArgs e);

        /// <summary>
        /// Set before the resources are added, so any later call to Initialize skips registration
        /// entirely.
        /// </summary>
        private static bool m_initialized = false;

        /// <summary>
        /// Each event is raised from inside an Execute callback, on whatever thread DbXmlExecutor
        /// invokes it.
        /// </summary>
        public static event DbXmlTaskDoneDelegate SessionAdded;

        public static event DbXmlTaskDoneDelegate SessionDeleted;

        public static event DbXmlTaskDoneDelegate SessionSourceAdded;

        public static event DbXmlTaskDoneDelegate SessionDestinationAdded;

        public static event DbXmlTaskDoneDelegate SessionActivated;

        public static event DbXmlTaskDoneDelegate PlaylistSourceAdded;

        public static event DbXmlTaskDoneDelegate Mp3FileAdded;

        public static void Initialize()
        {
            if(!m_initialized)
            {
                m_initialized = true;

                // Registers XML content from XmlFunctionsResources with DbXmlExecutor under these
                // resource names.
                DbXmlExecutor.AddResource("Sessions.xml", XmlFunctionsResources.Sessions);
                DbXmlExecutor.AddResource("Sources.xml", XmlFunctionsResources.Sources);
            }
        }

        public static void AddSession(string name)
        {
            // Defaults: priority 1, channel 0, listening-in hardware id -1, the non-local
            // database, and a master fade time of 500.
            AddSession(name, 1, 0, -1 /*ListeningInHwId*/, false, 500 /*MasterFadeTime*/);
        }

        /// <summary>
        /// The trailing arguments are passed positionally after "InsertSession", so their order
        /// here is the order the command receives them.
        /// </summary>
        public static void AddSession(string name, decimal priority, decimal channel, decimal listeningInHwId, bool isLocalDb, decimal masterFadeTime)
        {
            DbXmlExecutor.Execute("InsertSession", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnSessionAdded(e);
            }, name, priority, channel, listeningInHwId, isLocalDb, masterFadeTime);
        }

        /// <summary>
        /// A null event means no handler is attached, so the task result is simply dropped.
        /// </summary>
        private static void OnSessionAdded(DbXmlTaskEventArgs e)
        {
            if(SessionAdded != null)
            {
                SessionAdded(e);
            }
        }

        public static void AddSessionSource(decimal sessionId, decimal sourceId, string sourceType, bool isLocalDb = false)
        {
            // Source id and type are packed into one DbXmlSharedStruct, so they travel to
            // "InsertSourceToSession" as a single argument between sessionId and isLocalDb.
            DbXmlSharedStruct source = new DbXmlSharedStruct();
            source.Id = sourceId;
            source.SourceType = sourceType;

            DbXmlExecutor.Execute("InsertSourceToSession", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnSessionSourceAdded(e);
            }, sessionId, source, isLocalDb);
        }

        private static void OnSessionSourceAdded(DbXmlTaskEventArgs e)
        {
            if(SessionSourceAdded != null)
            {
                SessionSourceAdded(e);
            }
        }

        /// <summary>
        /// Runs "DeleteSession" with the session id and database flag; SessionDeleted receives the
        /// resulting task.
        /// </summary>
        public static void DeleteSession(decimal sessionId, bool isLocalDb = false)
        {
            DbXmlExecutor.Execute("DeleteSession", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnSessionDeleted(e);
            }, sessionId, isLocalDb);
        }

        private static void OnSessionDeleted(DbXmlTaskEventArgs e)
        {
            if(SessionDeleted != null)
            {
                SessionDeleted(e);
            }
        }

        /// <summary>
        /// Passes five positional values to "InsertDestinationToSession", ending with the active
        /// flag and isLocalDb.
        /// </summary>
        public static void AddSessionDestination(decimal sessionId, decimal destinationId, string destinationType,
                                                 bool active, bool isLocalDb = false)
        {
            DbXmlExecutor.Execute("InsertDestinationToSession", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnSessionDestinationAdded(e);
            }, sessionId, destinationId, destinationType, active, isLocalDb);
        }

        private static void OnSessionDestinationAdded(DbXmlTaskEventArgs e)
        {
            if(SessionDestinationAdded != null)
            {
                SessionDestinationAdded(e);
            }
        }

        /// <summary>
        /// active defaults to true, so ActivateSession(id) activates the session. Passing false
        /// sends the same "ActivateSession" command with the flag cleared.
        /// </summary>
        public static void ActivateSession(decimal sessionId, bool active = true, bool isLocalDb = false)
        {
            DbXmlExecutor.Execute("ActivateSession", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnSessionActivated(e);
            }, sessionId, active, isLocalDb);
        }

        private static void OnSessionActivated(DbXmlTaskEventArgs e)
        {
            if(SessionActivated != null)
            {
                SessionActivated(e);
            }
        }

        /// <summary>
        /// Adds a playlist by name through "InsertPlayList". PlaylistSourceAdded delivers the task
        /// to subscribers.
        /// </summary>
        public static void AddPlaylistSource(string name, bool isLocalDb = false)
        {
            DbXmlExecutor.Execute("InsertPlayList", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnPlaylistSourceAdded(e);
            }, name, isLocalDb);
        }

        private static void OnPlaylistSourceAdded(DbXmlTaskEventArgs e)
        {
            if(PlaylistSourceAdded != null)
            {
                PlaylistSourceAdded(e);
            }
        }

        /// <summary>
        /// playlistSourceId selects the playlist the file joins, and priority is passed through
        /// unchanged to "InsertMP3".
        /// </summary>
        public static void AddMp3File(decimal playlistSourceId, string filename, decimal priority, bool isLocalDb = false)
        {
            DbXmlExecutor.Execute("InsertMP3", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnMp3FileAdded(e);
            }, playlistSourceId, filename, priority, isLocalDb);
        }

        private static void OnMp3FileAdded(DbXmlTaskEventArgs e)
        {
            if(Mp3FileAdded != null)
            {
                Mp3FileAdded(e);
            }
        }

        /// <summary>
        /// Runs "DeleteMP3" with the playlist and file ids. Its callback goes through
        /// OnMp3FileDeleted.
        /// </summary>
        public static void DeleteMp3File(decimal playlistSourceId, decimal fileId, bool isLocalDb = false)
        {
            DbXmlExecutor.Execute("DeleteMP3", delegate(DbXmlTask task)
            {
                DbXmlTaskEventArgs e = new DbXmlTaskEventArgs(task);
                OnMp3FileDeleted(e);
            }, playlistSourceId, fileId, isLocalDb);
        }

        private static void OnMp3FileDeleted(DbXmlTaskEventArgs e)
        {
            if(Mp3FileAdded != null)
            {
                Mp3FileAdded(e);
            }
        }
    }
}
