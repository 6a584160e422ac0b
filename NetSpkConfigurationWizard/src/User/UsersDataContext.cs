/*
 * Binding state for the users page. It holds the collection of per-user data contexts, the
 * selected user, a flag for whether users were created, and the visibility of the main add-user
 * button. Every property except Users raises a property-change notification when set.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommonUtils;

namespace NetSpk.ConfigurationWizard.User
{
  #region --- UsersDataContext ---
  public class UsersDataContext : ANotifyPropertyChanged
  {
    private bool m_usersCreated;
    /// <summary>
    /// Holds Visibility.Visible, the enum's zero value, until it is set.
    /// </summary>
    private Visibility m_mainAddUserButtonVisibility;
    private UserDataContext m_selectedUser;

    public UsersDataContext()
    {
      // The collection starts out empty. Replacing it through the setter raises no change
      // notification, unlike the other properties.
      Users = new ObservableCollection<UserDataContext>();
    }

    public ObservableCollection<UserDataContext> Users { get; set; }

    public UserDataContext SelectedUser
    {
      get { return m_selectedUser; }
      set 
      {
        m_selectedUser = value; 
        OnPropertyChanged("SelectedUser");
      }
    }

    public bool UsersCreated
    {
      get { return m_usersCreated; }
      set { m_usersCreated = value; OnPropertyChanged("UsersCreated"); }
    }

    public Visibility MainAddUserButtonVisibility
    {
      get { return m_mainAddUserButtonVisibility; }
      set
      {
        m_mainAddUserButtonVisibility = value;
        OnPropertyChanged("MainAddUserButtonVisibility");
      }
    }
  }
  #endregion
}
