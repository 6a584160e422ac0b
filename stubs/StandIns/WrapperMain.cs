// Stand-in for the maker's wrapper library (Wrapper): log-in against the in-process database, devices and connections, version and debug controls.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using NetSpkUtils.Storage;

namespace Wrapper
{
    public enum DbMode
    {
        Local,
        Internet
    }

    public enum LoginState
    {
    }

    public enum WrapperComponent
    {
        ConfigurationWizard
    }

    public interface ILogin
    {
        DeviceConnection ChosenDeviceConnection { get; }

        void AuthenticationFailed();

        void Logged();
    }

    public class DeviceConnection
    {
        public string m_Address;
        public int m_Port;
        public string m_Username;
        public string m_Password;
        public DbMode m_Mode;
        public bool m_UsePassw;
    }

    public class DevicePref
    {
        public List<DeviceConnection> m_Connections = new List<DeviceConnection>();
    }

    public class DeviceStorage
    {
        /// <summary>
        /// One-way: a stored password is checked by comparing its encrypted form.
        /// </summary>
        public static string EncryptString(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        public static DeviceStorage GetFirstPossibleDeviceStorage(string path, string name)
        {
            return new DeviceStorage();
        }

        public static DevicePref GetDefaultDevice(string name, DeviceStorage storage)
        {
            return new DevicePref();
        }
    }

    public class CdriAddr
    {
    }

    public static class AppConsts
    {
        public static string DbCacheDir;
    }

    public static class Main
    {
        /// <summary>
        /// Opens the data file, so that a missing one shows at start-up.
        /// </summary>
        public static void Init()
        {
            Database.Open();
        }
    }

    public static class WrapperExternal
    {
        public static string GetVersion()
        {
            return string.Format("{0} ({1:yyyy-MM-dd})", GetVersionWithoutDate(), File.GetLastWriteTime(typeof(WrapperExternal).Assembly.Location));
        }

        public static string GetVersionWithoutDate()
        {
            return typeof(WrapperExternal).Assembly.GetName().Version.ToString();
        }

        public static void Exit()
        {
        }
    }

    public static class WrapperMain
    {
        public static ILogin ILogin;
        public static AppStorage m_AppStorage;
        public static bool m_ActOnline;
        public static bool ShowAuthenticationErrorDialog;
        public static bool ShowAuthenticationDialog;
        public static bool ConnectionAutoCancel;

        /// <summary>
        /// A DebugOutput control; kept as object so that code without Windows Forms can load this
        /// class.
        /// </summary>
        public static object DebugOutput;

        static object s_dbViewer;

        internal static event Action<DbMode> ModeChanged;

        public static object DbViewer
        {
            get { return s_dbViewer ?? (s_dbViewer = CreateDbViewer()); }
        }

        static object CreateDbViewer()
        {
            return new DbViewer();
        }

        /// <summary>
        /// Checks the chosen connection against the server's address and the stored password of its
        /// user. A good log-in opens the database and reports Internet mode; a wrong password
        /// reports the failure, and any failure reports Local mode.
        /// </summary>
        public static void Login()
        {
            DeviceConnection connection = ILogin.ChosenDeviceConnection;
            if (connection == null || !string.Equals(connection.m_Address, Database.Address, StringComparison.OrdinalIgnoreCase) || connection.m_Port != Database.Port)
            {
                RaiseModeChanged(DbMode.Local);
                return;
            }
            if (!CheckPassword(connection.m_Username, connection.m_Password))
            {
                ILogin.AuthenticationFailed();
                RaiseModeChanged(DbMode.Local);
                return;
            }
            DbMain.RaiseDataSetCreated();
            ILogin.Logged();
            RaiseModeChanged(DbMode.Internet);
        }

        static bool CheckPassword(string username, string encryptedPassword)
        {
            DataRow login = Database.Table("SEC_LOGINS").Select().FirstOrDefault(r => (r["UserName_Login"] as string) == username);
            if (login == null)
            {
                return false;
            }
            DataRow password = Database.Table("SEC_PASSWORDS").Rows.Find(login["PasswId"]);
            return password != null && DeviceStorage.EncryptString(password["Text"] as string ?? string.Empty) == encryptedPassword;
        }

        static void RaiseModeChanged(DbMode mode)
        {
            if (ModeChanged != null)
            {
                ModeChanged(mode);
            }
        }

        public static void Exit()
        {
            ILogin = null;
        }
    }

    /// <summary>
    /// Shows the executor's log.
    /// </summary>
    public class DebugOutput : System.Windows.Forms.TextBox
    {
        public DebugOutput()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = System.Windows.Forms.ScrollBars.Both;
        }

        internal void Write(string line)
        {
            AppendText(line + Environment.NewLine);
        }
    }

    /// <summary>
    /// Shows the database's tables.
    /// </summary>
    public class DbViewer : System.Windows.Forms.DataGrid
    {
        public DbViewer()
        {
            DataSource = Database.DataSet;
        }
    }
}
