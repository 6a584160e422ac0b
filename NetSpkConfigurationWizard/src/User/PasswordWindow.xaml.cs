/*
 * A dialog that shows a user name and lets the user enter a password twice. The entries go in
 * masked boxes or, while the show-password box is checked, in plain text boxes. Initialize fills
 * the visible pair, the check-box handlers copy values between the pairs, and Password1 and
 * Password2 read whichever pair is visible. OK and Cancel set DialogResult directly.
 * AcceptPasswordCommand closes the dialog with true only when both entries match; otherwise it
 * shows a message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonUtils;

namespace NetSpk.ConfigurationWizard.User
{
  /// <summary>
  /// Interaction logic for PasswordWindow.xaml
  /// </summary>
  public partial class PasswordWindow : Window
  {
    #region --- Constructor --- 

    public PasswordWindow()
    {
      InitializeComponent();
    }

    #endregion

    #region --- Commands ---

    /// <summary>
    /// Static, so every window shares this one command instance; the handlers below always allow it
    /// and check the match.
    /// </summary>
    public static RoutedCommand AcceptPasswordCommand = new RoutedCommand();

    #endregion
    #region --- Methods ---

    /// <summary>
    /// Call this after construction. The same password goes into both entries, so they start out
    /// matching.
    /// </summary>
    public void Initialize(string username, string password)
    {
      WpfNational.SetTexts(this);
      lblUsernameValue.Content = username;
      if (chbShowPassword.IsChecked == true)
      {
        txtPassword1.Text = txtPassword2.Text = password;
      }
      else
      {
        pbPassword1.Password = pbPassword2.Password = password;
      }
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      // Unlike the command, OK does not compare the two entries.
      this.DialogResult = true;
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
    }
    #endregion

    #region --- Properties ---

    public String Password1
    {
      get
      {
        if (chbShowPassword.IsChecked == true)
        {
          return txtPassword1.Text;
        }
        return pbPassword1.Password;
      }
    }

    public String Password2
    {
      get
      {
        if (chbShowPassword.IsChecked == true)
        {
          return txtPassword2.Text;
        }
        return pbPassword2.Password;
      }
    }

    #endregion

    #region --- Event handling --- 

    private void chbShowPassword_Checked(object sender, RoutedEventArgs e)
    {
      txtPassword1.Text = pbPassword1.Password;
      txtPassword2.Text = pbPassword2.Password;
    }

    private void chbShowPassword_Unchecked(object sender, RoutedEventArgs e)
    {
      pbPassword1.Password = txtPassword1.Text;
      pbPassword2.Password = txtPassword2.Text;
    }

    private void AcceptPasswordBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
      // Marking the event handled stops it from routing any further.
      e.Handled = true;
    }

    private void AcceptPasswordBinding_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Compares the visible pair only, because both properties pick their source from the check
      // box.
      if(Password1 == Password2)
      {
        this.DialogResult = true;
      }
      else
      {
        MessageBox.Show(National.GetText("USER_INCORRECT_PASSWORD_MESSAGE"), National.GetText("USER_PASSWORD_SETTTING"));
      }
    }

    #endregion
  }
}
