/*
 * Holds the two password entry fields for the administrator page as bindable strings, both
 * starting empty, and raises a change notification on each set.
 */
using CommonUtils;
namespace NetSpk.ConfigurationWizard.User
{
    public class AdminDataContext : ANotifyPropertyChanged
    {
        string m_password1 = string.Empty;
        public string Password1
        {
            get { return m_password1; }
            set
            {
                m_password1 = value;
                OnPropertyChanged("Password1");
            }
        }

        string m_password2 = string.Empty;
        public string Password2
        {
            get { return m_password2; }
            set
            {
                m_password2 = value;
                OnPropertyChanged("Password2");
            }
        }
    }
}
