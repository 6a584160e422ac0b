/*
 * Calls XmlFunctionsManager's methods for sessions, their sources and destinations, playlists and
 * files, then reads the written rows back with Rows. Each test hooks a handler to the matching
 * static event only around its call, so handlers do not pile up across tests. It reads what the
 * handler caught right after the call, which needs the event to be raised before the method
 * returns. Initialize runs in the constructor, once per test.
 */
using System.Data;
using System.Linq;
using NetSpkSharedResources;
using Wrapper;
using Xunit;

namespace NetSpk.Tests
{
    public class XmlFunctionsManagerTests
    {
        public XmlFunctionsManagerTests()
        {
            XmlFunctionsManager.Initialize();
        }

        /// <summary>
        /// Reads the whole table and filters with object.Equals, so the value must have the
        /// column's type: 42 as an int does not equal a stored 42m, which is why the tests pass ids
        /// as decimals.
        /// </summary>
        internal static DataRow[] Rows(string table, string column, object value)
        {
            return new DbAccessor().GetTable(table).Select().Where(r => Equals(r[column], value)).ToArray();
        }

        /// <summary>
        /// Adds a session through the short AddSession overload and returns its new id, which the
        /// cast expects to be a decimal.
        /// </summary>
        static decimal NewSession()
        {
            DbXmlTask done = null;
            XmlFunctionsManager.DbXmlTaskDoneDelegate handler = e => done = e.Task;
            XmlFunctionsManager.SessionAdded += handler;
            XmlFunctionsManager.AddSession("Test session");
            XmlFunctionsManager.SessionAdded -= handler;
            return (decimal)done.GetVar("InsertSessionRetID");
        }

        [Fact]
        public void AddSession_ShortOverloadWritesItsDefaults()
        {
            DataRow session = Rows("NSPK_SEST_SESSIONS", "SessionId", NewSession()).Single();

            Assert.Equal("Test session", session["pName"]);
            // These are the values the short overload fills in itself: priority 1, channel 0,
            // hardware id -1 and a fade time of 500.
            Assert.Equal(1m, session["Priority"]);
            Assert.Equal(0m, session["Channel"]);
            Assert.Equal(-1m, session["ListeningInHwId"]);
            Assert.Equal(500m, session["MasterFadeTime"]);
        }

        [Fact]
        public void AddSessionSource_WritesIdAndSourceTypeOfTheStruct()
        {
            decimal sessionId = NewSession();
            DbXmlTask done = null;
            XmlFunctionsManager.DbXmlTaskDoneDelegate handler = e => done = e.Task;
            XmlFunctionsManager.SessionSourceAdded += handler;
            // The id is passed as an int but read back as 42m, so the column stores decimals.
            XmlFunctionsManager.AddSessionSource(sessionId, 42, "PlayList");
            XmlFunctionsManager.SessionSourceAdded -= handler;

            DataRow source = Rows("NSPK_SEST_SESSION_SOURCES", "SessionId", sessionId).Single();
            // NotNull shows that the event carried the completed task.
            Assert.NotNull(done);
            Assert.Equal(42m, source["SourceId"]);
            Assert.Equal("PlayList", source["SourceType"]);
        }

        [Fact]
        public void AddSessionDestination_WritesTheDestination()
        {
            decimal sessionId = NewSession();
            DbXmlTask done = null;
            XmlFunctionsManager.DbXmlTaskDoneDelegate handler = e => done = e.Task;
            XmlFunctionsManager.SessionDestinationAdded += handler;
            XmlFunctionsManager.AddSessionDestination(sessionId, 2, "Speaker", true);
            XmlFunctionsManager.SessionDestinationAdded -= handler;

            DataRow destination = Rows("NSPK_SEST_SESSION_DESTINATIONS", "SessionId", sessionId).Single();
            Assert.NotNull(done);
            Assert.Equal(2m, destination["DestinationId"]);
            Assert.Equal("Speaker", destination["DestinationType"]);
            Assert.Equal(true, destination["Flags_ACTIVE"]);
        }

        [Fact]
        public void ActivateSession_SetsAndClearsTheActiveFlag()
        {
            decimal sessionId = NewSession();
            // A counter rather than a captured task, so both calls must raise SessionActivated.
            int raised = 0;
            XmlFunctionsManager.DbXmlTaskDoneDelegate handler = e => raised++;
            XmlFunctionsManager.SessionActivated += handler;

            XmlFunctionsManager.ActivateSession(sessionId);
            bool activated = (bool)Rows("NSPK_SEST_SESSIONS", "SessionId", sessionId).Single()["Flags_ACTIVE"];
            // Passing false clears the flag that the one-argument call set.
            XmlFunctionsManager.ActivateSession(sessionId, false);
            bool deactivated = (bool)Rows("NSPK_SEST_SESSIONS", "SessionId", sessionId).Single()["Flags_ACTIVE"];
            XmlFunctionsManager.SessionActivated -= handler;

            Assert.Equal(2, raised);
            Assert.True(activated);
            Assert.False(deactivated);
        }

        [Fact]
        public void DeleteSession_RemovesTheSessionWithItsSourcesAndDestinations()
        {
            decimal sessionId = NewSession();
            // A second session with its own destination checks that the delete stays within its
            // own session.
            decimal otherId = NewSession();
            XmlFunctionsManager.AddSessionSource(sessionId, 1, "PlayList");
            XmlFunctionsManager.AddSessionDestination(sessionId, 1, "Speaker", true);
            XmlFunctionsManager.AddSessionDestination(otherId, 1, "Speaker", true);
            DbXmlTask done = null;
            XmlFunctionsManager.DbXmlTaskDoneDelegate handler = e => done = e.Task;
            XmlFunctionsManager.SessionDeleted += handler;

            XmlFunctionsManager.DeleteSession(sessionId);
            XmlFunctionsManager.SessionDeleted -= handler;

            Assert.NotNull(done);
            Assert.Empty(Rows("NSPK_SEST_SESSIONS", "SessionId", sessionId));
            Assert.Empty(Rows("NSPK_SEST_SESSION_SOURCES", "SessionId", sessionId));
            Assert.Empty(Rows("NSPK_SEST_SESSION_DESTINATIONS", "SessionId", sessionId));
            Assert.Single(Rows("NSPK_SEST_SESSION_DESTINATIONS", "SessionId", otherId));
        }

        [Fact]
        public void PlaylistAndMp3Files_AreAddedAndDeleted()
        {
            DbXmlTask playlistDone = null;
            XmlFunctionsManager.DbXmlTaskDoneDelegate playlistHandler = e => playlistDone = e.Task;
            XmlFunctionsManager.PlaylistSourceAdded += playlistHandler;
            XmlFunctionsManager.AddPlaylistSource("Test playlist");
            XmlFunctionsManager.PlaylistSourceAdded -= playlistHandler;
            decimal playlistId = (decimal)playlistDone.GetVar("InsertPlayListRetID");

            int mp3Raised = 0;
            XmlFunctionsManager.DbXmlTaskDoneDelegate mp3Handler = e => mp3Raised++;
            // This handler stays hooked across both the add and the delete, and the count of 2
            // expects DeleteMp3File to raise Mp3FileAdded too.
            XmlFunctionsManager.Mp3FileAdded += mp3Handler;
            XmlFunctionsManager.AddMp3File(playlistId, "song.mp3", 3);
            DataRow file = Rows("NSPK_SEST_PLAYLIST_FILES", "PlaylistId", playlistId).Single();
            Assert.Equal("song.mp3", file["pFilename"]);
            Assert.Equal(3m, file["Priority"]);
            XmlFunctionsManager.DeleteMp3File(playlistId, (decimal)file["FileId"]);
            XmlFunctionsManager.Mp3FileAdded -= mp3Handler;

            // The playlist itself must survive the deletion of its file.
            Assert.Equal("Test playlist", Rows("NSPK_SEST_PLAYLISTS", "Id", playlistId).Single()["pName"]);
            Assert.Equal(2, mp3Raised);
            Assert.Empty(Rows("NSPK_SEST_PLAYLIST_FILES", "PlaylistId", playlistId));
        }
    }
}
