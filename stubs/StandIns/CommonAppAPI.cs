// Stand-in for the maker's application framework (CommonAppAPI): preferences and the application object that loads the language file and reports the log-in mode.
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using CommonUtils;
using NetSpkUtils.Storage;
using Wrapper;

namespace CommonAppAPI
{
    public class AppPref
    {
        public static int m_InitialSizeX;
        public static int m_InitialSizeY;

        public string m_Language;
        public int m_XmlDebugTab;
    }

    public static class AppMain
    {
        public static AppPref m_AppPref = new AppPref();
    }
}

namespace CommonAppAPI.WPF
{
    /// <summary>
    /// Holds no WPF type in its fields, so that code without WPF can load it.
    /// </summary>
    public class AppMainWindow
    {
        public delegate void ModeChangedDel(DbMode mode);

        public event ModeChangedDel ModeChanged;

        public event National.LanguageChanged LanguageChanged;

        public event WrapperVoidDel ShowDebugOutput;

        public string HelpFileName;
        public string HixFileName;
        public string IniFileName;
        public string LangFileName;
        public WrapperComponent WrapperComponents;
        public bool ShowAuthenticationDialog;

        public static DebugOutput DebugOutput
        {
            get { return WrapperMain.DebugOutput as DebugOutput; }
        }

        /// <summary>
        /// Loads the language file beside the program, starts in Local mode and passes on each mode
        /// the log-in reports; F12 in the window asks for the debug output.
        /// </summary>
        public void Init(AppStorage storage, object parameter, Window window, object parent, string arguments)
        {
            National.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LangFileName));
            WrapperMain.m_AppStorage = storage;
            WrapperMain.ModeChanged += OnModeChanged;
            National.OnLanguageChanged += OnLanguageChanged;
            window.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.F12 && ShowDebugOutput != null)
                {
                    ShowDebugOutput();
                }
            };
            OnModeChanged(DbMode.Local);
        }

        void OnModeChanged(DbMode mode)
        {
            if (ModeChanged != null)
            {
                ModeChanged(mode);
            }
        }

        void OnLanguageChanged(string langId)
        {
            if (LanguageChanged != null)
            {
                LanguageChanged(langId);
            }
        }

        public void Exit()
        {
            WrapperMain.ModeChanged -= OnModeChanged;
            National.OnLanguageChanged -= OnLanguageChanged;
        }
    }
}
