/*
 * Runs the wizard's XML function resources through DbXmlExecutor against the shared in-process
 * database, with the arguments its pages pass, and checks the rows they leave using Rows from
 * XmlFunctionsManagerTests. Register must run before any Execute, because it initializes
 * XmlFunctionsManager and loads the six resources that hold the functions. Execute relies on the
 * executor calling back before it returns. The tests cover users, the admin password, speakers,
 * radios, playlist directories and applause sessions.
 */
using System.Data;
using System.Linq;
using System.Resources;
using NetSpk.ConfigurationWizard;
using NetSpk.ConfigurationWizard.Entities;
using NetSpk.ConfigurationWizard.Tables;
using NetSpkSharedResources;
using Wrapper;
using Xunit;
using static NetSpk.Tests.XmlFunctionsManagerTests;

namespace NetSpk.Tests
{
    /// <summary>
    /// The wizard's function resources, registered as MainWindow registers them and executed with
    /// the arguments its pages pass.
    /// </summary>
    public class WizardFunctionsTests
    {
        /// <summary>
        /// Internal so that UtilsTests can load the same functions; each name must match a string
        /// resource in the wizard's Resources.
        /// </summary>
        internal static void Register()
        {
            XmlFunctionsManager.Initialize();
            ResourceManager resources = new ResourceManager("NetSpk.ConfigurationWizard.Properties.Resources", typeof(Program).Assembly);
            foreach (string name in new[] { "Users", "Playlist", "Speakers", "Radios", "Admin", "Tasks" })
            {
                DbXmlExecutor.AddResource(name, resources.GetString(name));
            }
        }

        public WizardFunctionsTests()
        {
            Register();
        }

        /// <summary>
        /// done stays null unless the callback runs before Execute returns, so a late callback
        /// shows up as a null reference in the caller.
        /// </summary>
        static DbXmlTask Execute(string function, params object[] args)
        {
            DbXmlTask done = null;
            DbXmlExecutor.Execute(function, task => done = task, args);
            return done;
        }

        [Fact]
        public void SpkAddUser_CreatesTheLoginAndPasswordThatTheUsersPageLooksUp_AndSpkDeleteUserRemovesThem()
        {
            // The new user comes back as the newUsr variable, and its first row is wrapped as an
            // entity.
            DbXmlDataRow newUser = Execute("SpkAddUser", -1, "user 7", true).GetVar("newUsr", true) as DbXmlDataRow;
            NSPK_SRVT_USERS_Entity user = new NSPK_SRVT_USERS_Entity(newUser.GetRow(0));

            // The login is found through its parent user id and the password through the login's
            // PasswId; Single also asserts that there is exactly one of each.
            SEC_LOGINS_Entity login = new SEC_LOGINS_Entity(Rows(SEC_LOGINS.TableName, SEC_LOGINS.ParentSid_Id.ColumnName, user.UserId).Single());
            DataRow password = Rows(SEC_PASSWORDS.TableName, SEC_PASSWORDS.Id.ColumnName, login.PasswdId).Single();
            Assert.Equal("user 7", user.Name);
            Assert.Equal("user 7", login.LoginName);
            Assert.Equal(string.Empty, new SEC_PASSWORDS_Entity(password).Text);

            // The ids are kept because their rows are gone after the delete.
            decimal userId = user.UserId;
            decimal passwordId = login.PasswdId;
            object deletedId = Execute("SpkDeleteUser", userId).GetVar("UserId", false);

            Assert.Equal(userId, (decimal)deletedId);
            Assert.Empty(Rows(NSPK_SRVT_USERS.TableName, NSPK_SRVT_USERS.UserId.ColumnName, userId));
            Assert.Empty(Rows(SEC_LOGINS.TableName, SEC_LOGINS.ParentSid_Id.ColumnName, userId));
            Assert.Empty(Rows(SEC_PASSWORDS.TableName, SEC_PASSWORDS.Id.ColumnName, passwordId));
        }

        [Fact]
        public void ChangeAdminPassword_SetsThePasswordOfTheAdminLogin()
        {
            DataRow admin = Rows(SEC_LOGINS.TableName, SEC_LOGINS.UserName_Login.ColumnName, "Admin").Single();
            // The finally puts the empty password back, because the database outlives this test
            // and WizardTests logs in as Admin with an empty password.
            try
            {
                DbXmlExecutor.Execute("ChangeAdminPassword", null, new object[] { "secret" });

                Assert.Equal("secret", Rows(SEC_PASSWORDS.TableName, SEC_PASSWORDS.Id.ColumnName, admin[SEC_LOGINS.PasswId.ColumnName]).Single()[SEC_PASSWORDS.Text.ColumnName]);
            }
            finally
            {
                DbXmlExecutor.Execute("ChangeAdminPassword", null, new object[] { string.Empty });
            }
        }

        [Fact]
        public void GetSpeakers_ReturnsEverySpeaker()
        {
            DbXmlDataRow speakers = Execute("GetSpeakers").GetVar("speakers") as DbXmlDataRow;

            // The count is compared with the table's own, so the test holds for any number of
            // stored speakers; only the first name is fixed.
            Assert.Equal(new DbAccessor().GetTable(NSPK_SRVT_SPEAKERS.TableName).Rows.Count, speakers.Length);
            Assert.Equal("Speaker 1", new NSPK_SRVT_SPEAKERS_Entity(speakers.GetRow(0)).Name);
        }

        [Fact]
        public void InsertRadioAndDeleteNetSpkRadiosArray_ReturnTheirRows()
        {
            // Counting first lets the test hold for any number of stored radios.
            int before = (Execute("GetRadios").GetVar("radios", false) as DbXmlDataRow).Length;
            DataRow jazz = (Execute("InsertRadio", "Jazz", "http://radio.example.org/jazz").GetVar("newRadioRow", false) as DbXmlDataRow).GetRow(0);
            DataRow news = (Execute("InsertRadio", "News", "http://radio.example.org/news").GetVar("newRadioRow", false) as DbXmlDataRow).GetRow(0);
            NET_MEDIA_RADIO_Entity entity = new NET_MEDIA_RADIO_Entity(jazz);
            Assert.Equal("Jazz", entity.KeyName);
            Assert.Equal(0m, entity.Delay);
            Assert.Equal(before + 2, (Execute("GetRadios").GetVar("radios", false) as DbXmlDataRow).Length);

            DbXmlArray ids = new DbXmlArray();
            ids.Add(entity.Id);
            ids.Add(new NET_MEDIA_RADIO_Entity(news).Id);
            // The Assert.Same checks below mean the deleted rows come back as the same DataRow
            // objects, in the order of the ids.
            DbXmlDataRow zombies = Execute("DeleteNetSpkRadiosArray", ids).GetVar("zombieRadio", false) as DbXmlDataRow;

            Assert.Equal(2, zombies.Length);
            Assert.Same(jazz, zombies.GetRow(0));
            Assert.Same(news, zombies.GetRow(1));
            Assert.Equal(before, (Execute("GetRadios").GetVar("radios", false) as DbXmlDataRow).Length);
        }

        [Fact]
        public void InsertGenPlayListRootDir_ReturnsTheNewDirectoryRow()
        {
            DbXmlDataRow row = Execute("InsertGenPlayListRootDir", "Music (1)", @"C:\Music\").GetVar("NewDirectoryRow", true) as DbXmlDataRow;
            NSPK_SEST_GEN_DIRS_Entity directory = new NSPK_SEST_GEN_DIRS_Entity(row.GetRow(0));

            Assert.Equal("Music (1)", directory.Name);
            Assert.Equal(@"C:\Music\", directory.Directory);
            // A new directory is expected not to include its subdirectories.
            Assert.False(directory.Flags_SUBDIRS);
        }

        [Fact]
        public void PlayAplause_BuildsAnActiveSessionOnEverySpeaker_AndStopAplauseRemovesIt()
        {
            object sessionId = Execute("PlayAplause", @"C:\Wizard\Files\aplause.wav").GetVar("InsertSessionRetID", false);

            // The id is parsed from its text so that it works whatever numeric type the variable
            // holds; Rows compares with Equals, so it must be a decimal to match.
            decimal id = decimal.Parse(sessionId.ToString());
            DataRow session = Rows("NSPK_SEST_SESSIONS", "SessionId", id).Single();
            DataRow source = Rows("NSPK_SEST_SESSION_SOURCES", "SessionId", id).Single();
            DataRow[] destinations = Rows("NSPK_SEST_SESSION_DESTINATIONS", "SessionId", id);
            Assert.True((bool)session["Flags_ACTIVE"]);
            Assert.Equal("PlayList", source["SourceType"]);
            Assert.Equal(@"C:\Wizard\Files\aplause.wav", Rows("NSPK_SEST_PLAYLIST_FILES", "PlaylistId", source["SourceId"]).Single()["pFilename"]);
            // There is one destination per speaker, and the first destination id must be a speaker
            // id.
            Assert.Equal(new DbAccessor().GetTable(NSPK_SRVT_SPEAKERS.TableName).Rows.Count, destinations.Length);
            Assert.Single(Rows(NSPK_SRVT_SPEAKERS.TableName, NSPK_SRVT_SPEAKERS.SpeakerId.ColumnName, destinations[0]["DestinationId"]));

            Execute("StopAplause", id);

            Assert.Empty(Rows("NSPK_SEST_SESSIONS", "SessionId", id));
            Assert.Empty(Rows("NSPK_SEST_SESSION_DESTINATIONS", "SessionId", id));
        }
    }
}
