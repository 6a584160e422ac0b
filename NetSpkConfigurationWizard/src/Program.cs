/*
 * Runs the configuration wizard as a single instance. Main installs the unhandled-exception
 * handler, removes this executable's own entry from the machine-wide Run key, then passes
 * StartUnique a fixed identifier along with CreateNew and AlreadyRunning as callbacks. CreateNew
 * builds and runs the WPF App, and when the App exits it shuts down both Wrapper layers.
 * IsAlreadyConfigured keeps a first-run marker in the machine registry. CanExit is a shared static
 * flag whose setter raises CanExitChanged.
 */
using System;
using System.Linq;
using System.Windows;
using WinUtils;
using CommonUtils;
using WinForms = System.Windows.Forms;
using System.Reflection;
using ApplicationStyle;
using CommonAppAPI.WPF;
using Wrapper;
using NetSpkUtils.Storage;
using Microsoft.Win32;

namespace NetSpk.ConfigurationWizard
{
    public class Program : UniqueProgram
    {
       
        public const string ApplicationName = "NetSpkConfigurationWizard";

        /// <summary>
        /// Built during static initialization from the wrapper version strings and the active
        /// style's company, product and directory names, with LocalMachineDataDir for both storage
        /// types.
        /// </summary>
        public static AppStorage m_AppStorage = new NetSpkAppStorage(
            ApplicationName + ".exe",
            Wrapper.WrapperExternal.GetVersionWithoutDate(),
            Wrapper.WrapperExternal.GetVersion(),
            ApplicationStyleFactoryManager.Instance.Style.CompanyName,
            ApplicationStyleFactoryManager.Instance.Style.ProductName,
            ApplicationStyleFactoryManager.Instance.Style.ApplicationDirectory,
            AppStorageType.LocalMachineDataDir,
            AppStorageType.LocalMachineDataDir);

        public static AppMainWindow AppMainWindow = new AppMainWindow();

        /// <summary>
        /// Marked volatile so a read on any thread sees the latest write. It starts as true.
        /// </summary>
        private static volatile bool s_canExit = true;
        public static bool CanExit
        {
            get => s_canExit;
            // Raises CanExitChanged on every assignment, even when the value does not change.
            set { s_canExit = value; CanExitChanged(); }
        }
        /// <summary>
        /// Starts with an empty delegate, so the setter can invoke the event with no null check
        /// even when nothing has subscribed.
        /// </summary>
        public static event System.Action CanExitChanged = delegate { };

        [STAThread]
        static void Main()
        {
            // Installed before any other step, so exceptions from the registry or startup code
            // reach this handler.
            CommonUtils.UnhandledException.SetUnhandledException();

            StopAutostart();

            StartUnique("AC278571-CF90-410F-A37B-DBC96B566E68", false, CreateNew, AlreadyRunning);   
        }

        private static void StopAutostart()
        {
            string key_name = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
          
            // A Run entry matches when its string contains this quoted full path, so arguments
            // after the path still match.
            var value = '"' + Assembly.GetExecutingAssembly().Location + '"';

            RegistryKey localMachine = Registry.LocalMachine;

            // Needs write access to HKLM; without it the entry is left and the wizard starts anyway.
            try
            {
                using (var rkey = localMachine.OpenSubKey(key_name, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {

                    var values = rkey.GetValueNames();

                    foreach (var val in values)
                    {
                        var command = rkey.GetValue(val);
                        // Only string values are checked. The first match is deleted and the loop
                        // stops, so a second entry for the same path is left in place.
                        if(command != null && command is string && command.ToString().Contains(value))
                        {
                            rkey.DeleteValue(val, false);
                            break;
                        }
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
            }
            
        }

        /// <summary>
        /// Opens the key, or creates it when it is missing. Example: on the first run the
        /// Configured value is absent, so it writes 1 as a DWord and returns false. Later runs find
        /// the value and return true. Any exception, such as having no write access, returns false.
        /// </summary>
        public static bool IsAlreadyConfigured()
        {
            try
            {
                bool alreadyConfigured = true;
                RegistryKey localMachine = Registry.LocalMachine;
                RegistryKey rkey = localMachine.OpenSubKey(AlreadyConfiguredRegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if(rkey == null)
                {
                    rkey = localMachine.CreateSubKey(AlreadyConfiguredRegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }

                object value = rkey.GetValue(AlreadyConfiguredRegistryValue);

                if(value == null)
                {
                    rkey.SetValue(AlreadyConfiguredRegistryValue, 1, RegistryValueKind.DWord);
                    alreadyConfigured = false;
                }

                // The key is disposed only on the success path.
                rkey.Dispose();

                return alreadyConfigured;
            }
            catch
            {
                return false;
            }
        }

        public const string AlreadyConfiguredRegistryPath = @"SOFTWARE\JALRINIA\Configuration Wizard";
        public const string AlreadyConfiguredRegistryValue = "Configured";

        private static void CreateNew()
        {
            App app = new App();
            app.InitializeComponent();

            app.Exit += app_Exit;
            // Run blocks until the application shuts down, and the Exit handler runs before Run
            // returns.
            app.Run();
        }

        static void app_Exit(object sender, ExitEventArgs e)
        {
            WrapperExternal.Exit();
            WrapperMain.Exit();
        }

        private static void AlreadyRunning(IntPtr mainWindowHandle)
        {
            // Only brings the existing instance's window to the front. This process then returns
            // from Main without starting an App.
            WinUtils.user32dll.SetForegroundWindow(mainWindowHandle);
        }
    }


}
