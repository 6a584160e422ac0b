/*
 * Runs the configuration wizard's main window. It sets up the shared application object,
 * languages, XML scripts and two local Admin connections, then logs in on a one-second timer that
 * tries one stored password and then falls back to the other. When the wrapper switches to
 * Internet mode, the users table is cached and the first of six pages is shown. Back and Next move
 * m_viewIndex through m_views, and each page validates itself before the index advances.
 * Connection timeouts and failed logins replace the page with an error control, and closing waits
 * in a modal box until Program reports that it can exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using CommonAppAPI.WPF;
using Wrapper;
using CommonUtils;
using AdminAPI;
using NetSpk.ConfigurationWizard.Speakers;
using NetSpk.ConfigurationWizard.User;
using System.Windows.Input;
using NetSpk.ConfigurationWizard.Radio;
using NetSpk.ConfigurationWizard.Finish;
using NetSpk.ConfigurationWizard.Playlist;
using NetSpkUtils;
using System.Windows.Controls.Primitives;
using NnlibVersionsNs;
using NetSpkSharedResources;
using NetSpk.ConfigurationWizard.Xml;

namespace NetSpk.ConfigurationWizard
{
    /// <summary>
    /// MainWindow.xaml.cs
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Number of ticks that call WrapperMain.Login before the next tick reports a timeout. The
        /// counter starts at 0, so ticks one to four log in and the fifth, finding the count equal
        /// to 4, shows APPLICATION_CONNECTION_TIMEOUT.
        /// </summary>
        const int ConnectionAttemptMaxCount = 4;

        #region Fields

        /// <summary>
        /// The encrypted passwords given to m_connection1 and m_connection2; the timer tries the
        /// first one and falls back to the second after an authentication failure.
        /// </summary>
        static string DefaultPassword1 = DeviceStorage.EncryptString("DEFAULT_PASSWORD_PLACEHOLDER");
        static string DefaultPassword2 = DeviceStorage.EncryptString(string.Empty);

        /// <summary>
        /// The page now in grid1. It is null before the first page loads, after CloseCurrentView
        /// and while the error control is shown; Next, Exit and a language change test it before
        /// using it.
        /// </summary>
        WizardPage m_currentPage;
        /// <summary>
        /// Index into m_views of the page being shown. Back and Next change it before calling
        /// ShowView, and the step text and the CanFinish, CanMoveNext and CanSelectLanguage flags
        /// are derived from it.
        /// </summary>
        int m_viewIndex;
        /// <summary>
        /// Login object handed to WrapperMain.ILogin. Its chosen connection and its
        /// UserAuthenticationFailed flag drive the password fallback in the timer.
        /// </summary>
        Login m_login = new Login();
        /// <summary>
        /// Counts timer ticks and is never reset, so the limit covers every login attempt made in
        /// the session.
        /// </summary>
        int m_connectionAttemptCount;

        /// <summary>
        /// One definition per wizard page; the order in which the constructor adds them to m_views
        /// is the order the wizard steps through.
        /// </summary>
        DbWpfViewDef m_dbWpfViewDefAdmin = new DbWpfViewDef("ADMINR_CONFIGURATION", "ADMIN_CONFIGURATION", 0, typeof(AdminPage), null);
        DbWpfViewDef m_dbWpfViewDefUser = new DbWpfViewDef("USER_CONFIGURATION", "USER_CONFIGURATION", 0, typeof(UserConfigurationControl), null);
        DbWpfViewDef m_dbWpfViewDefSpeakers = new DbWpfViewDef("SPEAKERS_CONFIGURATION", "SPEAKERS_CONFIGURATION", 0, typeof(SpeakersConfigurationControl), null);
        DbWpfViewDef m_dbWpfViewDefRadios = new DbWpfViewDef("RADIO_CONFIGURATION", "RADIO_CONFIGURATION", 0, typeof(RadioConfigurationControl), null);
        DbWpfViewDef m_dbWpfViewDefPlaylist = new DbWpfViewDef("PLAYLIST_CONFIGURATION", "PLAYLIST_CONFIGURATION", 0, typeof(PlaylistConfigurationControl), null);
        DbWpfViewDef m_dbWpfViewDefFinish = new DbWpfViewDef("FINISH_CONFIGURATION", "FINISH_CONFIGURATION", 0, typeof(FinishConfigurationControl), null);
        List<DbWpfViewDef> m_views = new List<DbWpfViewDef>();

        DeviceConnection m_connection1 = new DeviceConnection();
        DeviceConnection m_connection2 = new DeviceConnection();
        /// <summary>
        /// Sets the delay before each login attempt. It is stopped on every tick and started only
        /// in CheckAndLogin.
        /// </summary>
        System.Windows.Forms.Timer m_connectionTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Guards m_canLogIn, which records that one of the two CheckAndLogin calls has already
        /// happened.
        /// </summary>
        object m_syncObject = new object();
        bool m_canLogIn;

        /// <summary>
        /// True while the first password is being tried; it is cleared once, when an authentication
        /// failure switches to m_connection2.
        /// </summary>
        bool m_tryFirstPassword = true;
        #endregion

        #region Commands
        public static RoutedCommand BackCommand = new RoutedCommand();
        public static RoutedCommand NextCommand = new RoutedCommand();
        public static RoutedCommand ExitCommand = new RoutedCommand();
        #endregion

        #region Constructors

        public MainWindow()
        {
            InitializeComponent();

            // Lets the waiting box shown by Window_Closing close itself once Program allows exit.
            Program.CanExitChanged += new Action(Program_CanExitChanged);

            lblTitle.Content = string.Empty;
            lblDescription.Text = string.Empty;

            // The shared context carries StepText and the CanFinish, CanMoveNext and
            // CanSelectLanguage flags that ShowView sets.
            DataContext = ApplicationDataContext.Instance;

            // Each tick makes one login attempt, so attempts come at least one second after each
            // Start.
            m_connectionTimer.Interval = 1000;
            m_connectionTimer.Tick += new System.EventHandler(this.m_connectionTimer_Tick);

            Title = CommonUtils.National.GetText("COMMON_APP_NAME") + " " + NnlibVersions.RelVersion;

            AppConsts.DbCacheDir = "DatabaseCache";

            Main.Init();

            // The order added here is the page order: index 0 is the admin page and index 5, the
            // last, is the finish page.
            m_views.Add(m_dbWpfViewDefAdmin);
            m_views.Add(m_dbWpfViewDefUser);
            m_views.Add(m_dbWpfViewDefSpeakers);
            m_views.Add(m_dbWpfViewDefRadios);
            m_views.Add(m_dbWpfViewDefPlaylist);
            m_views.Add(m_dbWpfViewDefFinish);

            // Registers the mode-change handler before any login starts, so a later switch to
            // Internet mode reaches CacheTables.
            InitializeMainApplicationObject();

            // If the system is already configured the user is asked first, and a false dialog
            // result closes the window.
            if (Program.IsAlreadyConfigured())
            {
                var alreadyConfiguredWindow = new AlreadyConfiguredWindow();

                if (alreadyConfiguredWindow.ShowDialog() == false)
                {
                    Close();
                }
            }

            // Subscribed before login, so every data set created afterwards gets the auto-update
            // column.
            DbMain.OnDataSetCreated += new DbMain.DataSetCreatedHandler(DbMain_OnDataSetCreated);
            AdminMain.Init(Program.m_AppStorage, null);
            AdminMain.SetAdminApiResources();
            CommonAppAPI.AppPref.m_InitialSizeX = (int)Width;
            CommonAppAPI.AppPref.m_InitialSizeY = (int)Height;

            WrapperMain.DebugOutput = new DebugOutput();
            Program.AppMainWindow.ShowDebugOutput += new WrapperVoidDel(m_AppMainWindow_ShowDebugOutput);

            var show_debug_output = false;
            DbXmlExecutor.SetDebug(show_debug_output, false, CommonAppAPI.AppMain.m_AppPref.m_XmlDebugTab, false);

            // Works online and keeps the wrapper from showing its own authentication dialogs; the
            // timer checks failures through m_login.UserAuthenticationFailed instead.
            WrapperMain.m_ActOnline = true;
            WrapperMain.ShowAuthenticationErrorDialog = false;
            WrapperMain.ShowAuthenticationDialog = false;
            WrapperMain.ConnectionAutoCancel = true;

            WrapperMain.ILogin = m_login;

            // Replaces both field-initialized connections with configured ones; this must happen
            // before the device below is given them.
            CreateConnection();

            // Both connections go on one default device, and login begins with the connection that
            // carries the first password.
            var device = DeviceStorage.GetDefaultDevice("Default", DeviceStorage.GetFirstPossibleDeviceStorage(WrapperMain.m_AppStorage.GetDataPath(), "Device"));
            device.m_Connections.Add(m_connection1);
            device.m_Connections.Add(m_connection2);
            m_login.ChosenDevice = device;
            m_login.ChosenDeviceConnection = m_connection1;
            m_login.ChosenIsOnline = true;

            XmlFunctionsManager.Initialize();

            // Registers the XML script resources by name with DbXmlExecutor before any page runs a
            // function named in Xml.Functions.
            DbXmlExecutor.AddResource("Users", Properties.Resources.Users);
            DbXmlExecutor.AddResource("Playlist", Properties.Resources.Playlist);
            DbXmlExecutor.AddResource("Speakers", Properties.Resources.Speakers);
            DbXmlExecutor.AddResource("Radios", Properties.Resources.Radios);
            DbXmlExecutor.AddResource("Admin", Properties.Resources.Admin);
            DbXmlExecutor.AddResource("Tasks", Properties.Resources.Tasks);

            Program.AppMainWindow.LanguageChanged += new CommonUtils.National.LanguageChanged(m_AppMainWindow_LanguageChanged);

            // Selecting the stored language item here raises languageItem_Selected, which calls
            // SwitchLanguage.
            InitializeLanguages();

            // First of the two CheckAndLogin calls. It only sets m_canLogIn, unless the Local mode
            // change already arrived, in which case it starts the timer.
            CheckAndLogin();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Runs for each data set created, local or not, and marks the speakers' blink-request
        /// column for automatic update.
        /// </summary>
        void DbMain_OnDataSetCreated(DbDataSet data_set, bool local_db, DbDataSetType type)
        {
            DbMain.SetAutoUpdateColumn(data_set, Tables.NSPK_SRVT_SPEAKERS.TableName, Tables.NSPK_SRVT_SPEAKERS.Flags_BLINK_REQ.ColumnName, true);
        }

        /// <summary>
        /// The first call only marks readiness and the second starts the login timer, whichever of
        /// the constructor and ModeChanged(Local) comes first. Any later call starts the stopped
        /// timer again.
        /// </summary>
        void CheckAndLogin()
        {
            lock(m_syncObject)
            {
                if(m_canLogIn)
                {
                    m_connectionTimer.Start();
                }
                else
                {
                    m_canLogIn = true;
                }
            }
        }

        /// <summary>
        /// Reads the users table in one DbAccessor batch, with CacheLoaded passed as the batch
        /// callback that shows the first page.
        /// </summary>
        void CacheTables()
        {
            var accessor = new DbAccessor();

            accessor.Begin(new WrapperVoidDel(this.CacheLoaded));

            accessor.ReadRows(Tables.NSPK_SRVT_USERS.TableName, string.Empty);

            accessor.End();
        }

        /// <summary>
        /// Always restarts at page 0, so a repeated Internet mode change returns the wizard to the
        /// first page.
        /// </summary>
        void CacheLoaded()
        {
            m_viewIndex = 0;
            ShowView(m_views[m_viewIndex]);
        }

        void m_AppMainWindow_ShowDebugOutput()
        {
            NetSpk.ConfigurationWizard.XmlExecutor.XmlExecutorDebugOutput.Show(this, CommonAppAPI.WPF.AppMainWindow.DebugOutput);
        }

        /// <summary>
        /// Re-reads every localized text and stores lang_id as the preferred language. The current
        /// page's title and description are rebuilt the same way InitializeCurrentView builds them.
        /// </summary>
        void m_AppMainWindow_LanguageChanged(string lang_id)
        {
            Title = CommonUtils.National.GetText("COMMON_APP_NAME") + " " + NnlibVersions.RelVersion;
            ApplicationDataContext.Instance.StepText = CreateStepText();
            CommonUtils.WpfNational.SetTexts(this);
            CommonAppAPI.AppMain.m_AppPref.m_Language = lang_id;

            if(m_currentPage != null)
            {
                if (m_currentPage.SubDescription != string.Empty)
                {
                    lblDescription.Text = string.Format("{0}\n\n{1}", CommonUtils.National.GetText(m_currentPage.Description), CommonUtils.National.GetText(m_currentPage.SubDescription));
                }
                else
                {
                    lblDescription.Text = CommonUtils.National.GetText(m_currentPage.Description);
                }

                lblTitle.Content = CommonUtils.National.GetText(m_currentPage.Title);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the language combo and selects the item whose lowercased id equals the saved
        /// preference, or the first item if none matches. With no languages the combo stays empty
        /// and nothing is selected.
        /// </summary>
        void InitializeLanguages()
        {
            ComboBoxItem currentLanguageItem = null;
            cmbLanguages.Items.Clear();

            foreach (NationalItem nItem in CommonUtils.National.m_Langs)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = nItem.Name;
                item.Tag = nItem;
                item.Selected += new RoutedEventHandler(languageItem_Selected);

                if (nItem.Id.ToLower() == CommonAppAPI.AppMain.m_AppPref.m_Language)
                {
                    currentLanguageItem = item;
                }

                cmbLanguages.Items.Add(item);
            }

            if (currentLanguageItem == null)
            {
                if (cmbLanguages.Items.Count > 0)
                {
                    currentLanguageItem = cmbLanguages.Items[0] as ComboBoxItem;
                }
            }

            if (currentLanguageItem != null)
            {
                currentLanguageItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Ignores senders that are not combo items or that carry no NationalItem tag.
        /// </summary>
        void languageItem_Selected(object sender, RoutedEventArgs e)
        {
            ComboBoxItem item = sender as ComboBoxItem;

            if (item == null)
            {
                return;
            }

            NationalItem nItem = item.Tag as NationalItem;

            if (nItem == null)
            {
                return;
            }

            CommonUtils.National.SwitchLanguage(nItem.Id);
        }

        /// <summary>
        /// Connection 1 carries the first password and connection 2 the fallback.
        /// </summary>
        void CreateConnection()
        {
            m_connection1 = CreateConnection(DefaultPassword1);
            m_connection2 = CreateConnection(DefaultPassword2);
        }

        /// <summary>
        /// Builds a local Admin connection on port 6992 in Internet mode with password use on; the
        /// two connections differ only in password.
        /// </summary>
        DeviceConnection CreateConnection(string password)
        {
            DeviceConnection connection = new DeviceConnection();

            connection.m_Address = "localhost";
            connection.m_Port = 6992;
            connection.m_Username = "Admin";
            connection.m_Password = password;
            connection.m_Mode = DbMode.Internet;
            connection.m_UsePassw = true;

            return connection;
        }

        private void InitializeMainApplicationObject()
        {
            // Sets the help, index, settings and language file names from Program.ApplicationName.
            // For example, a name X gives XHelp{0}.chm (the doubled braces keep a literal {0}),
            // XHix.xml, X.xml and XLangs.xml.
            CommonAppAPI.AppPref.m_InitialSizeX = (int)Width;
            CommonAppAPI.AppPref.m_InitialSizeY = (int)Height;

            Program.AppMainWindow.HelpFileName = string.Format(@"{0}Help{{0}}.chm", Program.ApplicationName);
            Program.AppMainWindow.HixFileName = string.Format(@"{0}Hix.xml", Program.ApplicationName);
            Program.AppMainWindow.IniFileName = string.Format(@"{0}.xml", Program.ApplicationName);
            Program.AppMainWindow.LangFileName = string.Format(@"{0}Langs.xml", Program.ApplicationName);

            Program.AppMainWindow.ModeChanged += new CommonAppAPI.WPF.AppMainWindow.ModeChangedDel(m_AppMainWindow_ModeChanged);

            Program.AppMainWindow.WrapperComponents = WrapperComponent.ConfigurationWizard;
            Program.AppMainWindow.ShowAuthenticationDialog = false;

            var processName = System.AppDomain.CurrentDomain.FriendlyName;
            // Strips the extension from the app domain's friendly name (for example name.exe
            // becomes name) to look up processes by that name. The first match's handle, followed
            // by ",ADMIN", is passed to Init.
            Process[] processes = Process.GetProcessesByName(processName.Substring(0, processName.LastIndexOf('.')));

            Program.AppMainWindow.Init(Program.m_AppStorage, null, this, null, processes[0].Handle.ToInt32() + ",ADMIN");
        }

        /// <summary>
        /// Removes the handler that InitializeMainApplicationObject added.
        /// </summary>
        private void FinalizeMainApplicationObject()
        {
            Program.AppMainWindow.ModeChanged -= new CommonAppAPI.WPF.AppMainWindow.ModeChangedDel(m_AppMainWindow_ModeChanged);
        }

        /// <summary>
        /// Local mode counts as one of the two CheckAndLogin calls or restarts the timer; Internet
        /// mode caches the tables and shows the first page. Other modes are ignored.
        /// </summary>
        void m_AppMainWindow_ModeChanged(DbMode mode)
        {
            switch (mode)
            {
                case DbMode.Local:
                    CheckAndLogin();
                    break;
                case DbMode.Internet:
                    CacheTables();
                    break;
            }
        }

        /// <summary>
        /// Example with the first password rejected: tick 1 logs in with m_connection1; after the
        /// failure flag is set, tick 2 clears it, switches to m_connection2 and logs in; if that is
        /// rejected too, tick 3 shows APPLICATION_CONNECTION_ERROR.
        /// </summary>
        void m_connectionTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first means one attempt runs per Start, and CheckAndLogin must start the
            // timer again.
            m_connectionTimer.Stop();

            if(m_connectionAttemptCount++ == ConnectionAttemptMaxCount)
            {
                DisableUserInteraction("APPLICATION_CONNECTION_TIMEOUT");
            }
            else
            {
                if(m_tryFirstPassword)
                {
                    if(m_login.UserAuthenticationFailed)
                    {
                        m_tryFirstPassword = false;
                        // The flag is cleared before retrying, so the next tick judges only the
                        // second password's result.
                        m_login.UserAuthenticationFailed = false;
                        m_login.ChosenDeviceConnection = m_connection2;
                        WrapperMain.Login();
                    }
                    else
                    {
                        WrapperMain.Login();
                    }
                }
                else
                {
                    if(m_login.UserAuthenticationFailed)
                    {
                        m_login.UserAuthenticationFailed = false;
                        DisableUserInteraction("APPLICATION_CONNECTION_ERROR");
                    }
                    else
                    {
                        WrapperMain.Login();
                    }
                }
            }
        }

        /// <summary>
        /// Hides Back and Next, removes the current page after its ExitView, and adds a localized
        /// ErrorControl showing messageKey to grid1. m_currentPage stays null afterwards, which
        /// disables Next and skips validation on Exit.
        /// </summary>
        public void DisableUserInteraction(string messageKey)
        {
            btnBack.Visibility = Visibility.Hidden;
            btnNext.Visibility = Visibility.Hidden;

            CloseCurrentView();

            ErrorControl errorControl = new ErrorControl();
            errorControl.MessageTag = messageKey;

            CommonUtils.WpfNational.SetTexts(errorControl);

            grid1.Children.Add(errorControl);
        }

        /// <summary>
        /// ExitView runs before the page is removed, and the reset to null is what Next, Exit and a
        /// language change test for.
        /// </summary>
        private void CloseCurrentView()
        {
            if (m_currentPage != null)
            {
                m_currentPage.ExitView();
                grid1.Children.Remove(m_currentPage);
                m_currentPage = null;
            }
        }

        /// <summary>
        /// Creates the page through DbWpfView, records it in viewDef.m_Instance, initializes it and
        /// adds it to grid1. The description joins Description and SubDescription with a blank line
        /// when SubDescription is not empty.
        /// </summary>
        private void InitializeCurrentView(DbWpfViewDef viewDef)
        {
            m_currentPage = DbWpfView.CreateView(viewDef.m_Type) as WizardPage;
            viewDef.m_Instance = m_currentPage;
            DbWpfView.InitView(m_currentPage, null);

            this.grid1.Children.Add(m_currentPage);

            ApplicationDataContext.Instance.StepText = CreateStepText();
            lblTitle.Content = CommonUtils.National.GetText(m_currentPage.Title);

            if(m_currentPage.SubDescription != string.Empty)
            {
                lblDescription.Text = string.Format("{0}\n\n{1}", CommonUtils.National.GetText(m_currentPage.Description), CommonUtils.National.GetText(m_currentPage.SubDescription));
            }
            else
            {
                lblDescription.Text = CommonUtils.National.GetText(m_currentPage.Description);
            }
        }

        private void ShowView(DbWpfViewDef viewDef)
        {
            CloseCurrentView();
            InitializeCurrentView(viewDef);

            // With six pages, index 5 sets CanFinish, indexes 0 to 4 set CanMoveNext, and only
            // index 0 allows changing the language.
            ApplicationDataContext.Instance.CanFinish = m_viewIndex == m_views.Count - 1;
            ApplicationDataContext.Instance.CanMoveNext = m_viewIndex < m_views.Count - 1;
            ApplicationDataContext.Instance.CanSelectLanguage = m_viewIndex == 0;
        }

        private string CreateStepText()
        {
            // For example, index 2 with six views gives the localized step label followed by
            // "3/6".
            return string.Format("{0} {1}/{2}", CommonUtils.National.GetText("APPLICATION_CURRENT_STEP"), m_viewIndex + 1, m_views.Count);
        }

        private void cbBack_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Back is enabled from index 1 upwards.
            e.CanExecute = m_viewIndex > 0;
            e.Handled = true;
        }

        private void cbBack_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Decrements first, then shows the previous page without validating the current one.
            ShowView(m_views[--m_viewIndex]);
        }

        private void cbNext_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // No page is shown while login is pending or after the error view replaced it.
            e.CanExecute = m_currentPage != null && m_viewIndex < m_views.Count - 1;
            e.Handled = true;
        }

        private void cbNext_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A valid page gets Validated and the wizard advances. An invalid page with
            // ValidationRequired only shows the message; otherwise a Yes answer advances without
            // calling Validated.
            var args = new WizardPageValidationEventArgs();

            m_currentPage.ValidateAndDo(args);

            if (args.IsValid)
            {
                m_currentPage.Validated();
                ShowView(m_views[++m_viewIndex]);
            }
            else
            {
                if (args.ValidationRequired)
                {
                    MessageBox.Show(args.ErrorMessage);
                }
                else
                {
                    if (MessageBox.Show(args.ErrorMessage, string.Empty, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        ShowView(m_views[++m_viewIndex]);
                    }
                }
            }
        }

        private void cbExit_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Exit is always available, also while the error control replaces the page.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void cbExit_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the same validation as Next before closing. A required failure cancels the
            // exit, and an optional one asks Yes/No, where No cancels it; with no page shown the
            // window closes at once.
            if (m_currentPage != null)
            {
                var args = new WizardPageValidationEventArgs();

                m_currentPage.ValidateAndDo(args);

                if (args.IsValid)
                {
                    m_currentPage.Validated();
                }
                else
                {
                    if (args.ValidationRequired)
                    {
                        MessageBox.Show(args.ErrorMessage);
                        return;
                    }
                    else
                    {
                        if (MessageBox.Show(args.ErrorMessage, string.Empty, MessageBoxButton.YesNo) == MessageBoxResult.No)
                        {
                            return;
                        }
                    }
                }
            }

            Close();
        }

        private void btnShowViewer_Click(object sender, RoutedEventArgs e)
        {
            var viewer = new ViewerWindow();

            viewer.ShowDialog();
        }

        #endregion

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closes the page and removes the mode handler, then blocks in a modal box while
            // Program.CanExit is false; Program_CanExitChanged closes that box.
            CloseCurrentView();
            FinalizeMainApplicationObject();

            if (!Program.CanExit)
            {
                m_exitMessageBox.Title = CommonUtils.National.GetText("COMMON_APP_NAME") + " " + NnlibVersions.RelVersion;
                m_exitMessageBox.Text = CommonUtils.National.GetText("APPLICATION_WAITING_TO_EXIT");
                m_exitMessageBox.ShowDialog();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The shared application object exits only after the window has closed.
            Program.AppMainWindow.Exit();
        }

        private void Program_CanExitChanged()
        {
            // Closes the waiting box only if it is showing, so CanExit changes at other times have
            // no effect here.
            if (m_exitMessageBox.Visibility == System.Windows.Visibility.Visible)
            {
                m_exitMessageBox.Close();
            }
        }

        private CustomMessageBox m_exitMessageBox;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Created here with this window as its owner; Window_Closing and
            // Program_CanExitChanged use it.
            m_exitMessageBox = new CustomMessageBox();
            m_exitMessageBox.Owner = this;
        }
    }
}
