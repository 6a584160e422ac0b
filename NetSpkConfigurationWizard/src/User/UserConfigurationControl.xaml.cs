/*
 * Wizard page for managing users. Init creates a UserSource for this page, and the add, delete and
 * validate paths all call it, so they depend on Init having run first. The password command works
 * on the selected user in ApplicationDataContext through a modal PasswordWindow and stores the
 * result as a DbSecuredColumn. Language changes refresh the set-password caption on every user
 * shown in lbUsers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wrapper;
using NetSpk.ConfigurationWizard.Entities;
using CommonUtils;

namespace NetSpk.ConfigurationWizard.User
{
    public partial class UserConfigurationControl : WizardPage
    {
        public static RoutedCommand AddUserCommand = new RoutedCommand();
        public static RoutedCommand DeleteUserCommand = new RoutedCommand();
        public static RoutedCommand SetPasswordCommand = new RoutedCommand();

        private UserSource m_source;

        public UserConfigurationControl()
        {
            InitializeComponent();

            this.Title = "USER_TITLE";
            this.Description = "USER_DESCRIPTION";
            this.SubDescription = "USER_DESCRIPTION2";

            National.OnLanguageChanged += new National.LanguageChanged(National_OnLanguageChanged);
        }

        void National_OnLanguageChanged(string lang_id)
        {
            // Each item in lbUsers is cast to UserDataContext, so the list must hold only that
            // type.
            foreach (UserDataContext user in this.lbUsers.Items)
            {
                user.SetPasswordText = National.GetText("USER_SET_PASSWORD");
            }
        }

        public override void Init()
        {
            base.Init();
            // m_source is null until this runs, and ValidateAndDo and the add and delete handlers
            // all call through it.
            m_source = new UserSource(this);
        }

        private void btnCreateUser_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnSetPassword_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnRenameUser_Click(object sender, RoutedEventArgs e)
        {

        }

        public override void ValidateAndDo(WizardPageValidationEventArgs e)
        {
            // Validation is left entirely to UserSource, and base.ValidateAndDo is not called.
            m_source.Validate(e);
        }

        private void btnAddUser_Click(object sender, RoutedEventArgs e)
        {
           m_source.CreateUser();
        }

        private void cmdAddUser_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // All three commands are always enabled. Whether they are enabled never depends on a
            // selection.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void cmdAddUser_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            m_source.CreateUser();
        }

        private void cmdDeleteUser_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void cmdDeleteUser_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            m_source.DeleteUser();
        }

        private void cmdSetPassword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void cmdSetPassword_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                UserDataContext dataContext = ApplicationDataContext.Instance.Users.SelectedUser;
                PasswordWindow window = new PasswordWindow();

                window.Owner = Application.Current.MainWindow;
                // Throws if there is no selected user or password entity. The catch below turns
                // that into the password error message.
                window.Initialize(dataContext.Username, dataContext.PasswordEntity.Text.ToString());
                bool? ret = window.ShowDialog();

                // ShowDialog returns true only when the dialog sets DialogResult to true. A false
                // or null result leaves the stored password unchanged.
                if (ret == true)
                {
                    // Password1 is wrapped in a new DbSecuredColumn, which replaces the entity's
                    // Text.
                    dataContext.PasswordEntity.Text = new DbSecuredColumn(window.Password1);
                }
            }
            catch(Exception)
            {
                MessageBox.Show(National.GetText("USER_ERROR_PASSWORD"));
            }
        }
    }
}
