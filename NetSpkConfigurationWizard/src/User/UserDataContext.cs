/*
 * Bindable state for one user in the wizard. It holds the user, password and login entities and
 * the edit fields. It raises change notifications for the creation state, the add-button
 * visibility and the set-password caption, so bound controls update when any of these change.
 */
using Wrapper;
using System.Windows;
using CommonUtils;
using NetSpk.ConfigurationWizard.Entities;
using NetSpk.ConfigurationWizard.Tables;

namespace NetSpk.ConfigurationWizard.User
{
    public class UserDataContext : ANotifyPropertyChanged
    {
        private string m_setPasswordText;
        private bool m_userNotCreated = true;
        /// <summary>
        /// Collapsed until something sets the property.
        /// </summary>
        private Visibility m_addUserButtonVisibility = Visibility.Collapsed;

        public NSPK_SRVT_USERS_Entity UserEntity { get; set;}
        public SEC_PASSWORDS_Entity PasswordEntity { get; set; }
        public SEC_LOGINS_Entity LoginEntity { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public decimal UserId { get; set; }
        public bool UserNotCreated
        {
            get { return m_userNotCreated; }
            // UserCreated is computed from this field, so both property names are notified on
            // every set.
            set { m_userNotCreated = value; OnPropertyChanged("UserNotCreated"); OnPropertyChanged("UserCreated"); }
        }
        public bool UserCreated
        {
            get { return !m_userNotCreated; }
        }
        public Visibility AddUserButtonVisibility
        {
            get { return m_addUserButtonVisibility; }
            set { m_addUserButtonVisibility = value; OnPropertyChanged("AddUserButtonVisibility"); }
        }
        public string SetPasswordText
        {
            get { return m_setPasswordText; }
            set { m_setPasswordText = value; OnPropertyChanged("SetPasswordText"); }
        }

        public UserDataContext ()
        {
            // Starts at InvalidValue (-1), with the caption in the current language. The entity
            // properties stay null until they are assigned.
            UserId = NSPK_SRVT_USERS.UserId.InvalidValue;
            m_setPasswordText = National.GetText("USER_SET_PASSWORD");
        }
    }
}
