// Stand-ins for the maker's platform libraries (WinUtils, ApplicationStyle, NetSpkUtils, NnlibVersionsNs): single-instance start, the style of the application, its data folder and its version.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using CommonUtils;

namespace WinUtils
{
    public class UniqueProgram
    {
        static Mutex s_mutex;

        /// <summary>
        /// The first instance holds a named mutex and runs create; a later one hands the first
        /// one's main window to alreadyRunning.
        /// </summary>
        public static void StartUnique(string guid, bool global, Action create, Action<IntPtr> alreadyRunning)
        {
            bool createdNew;
            s_mutex = new Mutex(true, (global ? @"Global\" : string.Empty) + guid, out createdNew);
            if (createdNew)
            {
                create();
                s_mutex.ReleaseMutex();
                return;
            }
            Process current = Process.GetCurrentProcess();
            Process first = Process.GetProcessesByName(current.ProcessName).FirstOrDefault(p => p.Id != current.Id);
            if (first != null)
            {
                alreadyRunning(first.MainWindowHandle);
            }
        }
    }

    public static class user32dll
    {
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}

namespace ApplicationStyle
{
    /// <summary>
    /// Loads the style assembly beside this one and keeps its IApplicationStyle.
    /// </summary>
    public class ApplicationStyleFactoryManager
    {
        public const string StyleAssemblyName = "NetSpkConfigurationWizardApplicationStyle.dll";

        static ApplicationStyleFactoryManager s_instance;

        public static ApplicationStyleFactoryManager Instance
        {
            get { return s_instance ?? (s_instance = new ApplicationStyleFactoryManager()); }
        }

        ApplicationStyleFactoryManager()
        {
            Assembly assembly = Assembly.LoadFrom(Wrapper.Database.Beside(StyleAssemblyName));
            Type type = assembly.GetTypes().First(t => typeof(IApplicationStyle).IsAssignableFrom(t) && !t.IsAbstract);
            Style = (IApplicationStyle)Activator.CreateInstance(type);
        }

        public IApplicationStyle Style { get; private set; }
    }
}

namespace NetSpkUtils.Storage
{
    public enum AppStorageType
    {
        LocalMachineDataDir
    }

    public abstract class AppStorage
    {
        public abstract string GetDataPath();
    }

    /// <summary>
    /// The data folder is company\product\directory in the machine's common data folder.
    /// </summary>
    public class NetSpkAppStorage : AppStorage
    {
        readonly string m_dataPath;

        public NetSpkAppStorage(string exeName, string version, string fullVersion, string company, string product, string directory, AppStorageType dataType, AppStorageType settingsType)
        {
            m_dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), company, product, directory);
        }

        public override string GetDataPath()
        {
            return m_dataPath;
        }
    }
}

namespace NnlibVersionsNs
{
    public static class NnlibVersions
    {
        public static string RelVersion
        {
            get { return typeof(NnlibVersions).Assembly.GetName().Version.ToString(2); }
        }
    }
}
