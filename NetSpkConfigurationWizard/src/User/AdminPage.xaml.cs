/*
 * A wizard page that sets the administrator password. The user types the password twice, either in
 * masked boxes or, while the show-password box is checked, in plain text boxes. On validation the
 * two entries must match before the password is sent through the ChangeAdminPassword XML function.
 */
using System.Windows;
using System.Windows.Controls;
using CommonUtils;

namespace NetSpk.ConfigurationWizard.User
{
  /// <summary>
  /// Interaction logic for AdminPage.xaml
  /// </summary>
  public partial class AdminPage : WizardPage
  {
    #region -- Constructor ---

    public AdminPage()
    {
      InitializeComponent();

      this.Title = "ADMIN_TITLE";
      this.Description = "ADMIN_DESCRIPTION";
    }

    #endregion


    #region --- Event handling ---

    private void chbShowPassword_Checked(object sender, RoutedEventArgs e)
    {
      UpdatePasswordVisibilityValues(true);
    }

    private void chbShowPassword_Unchecked(object sender, RoutedEventArgs e)
    {
      UpdatePasswordVisibilityValues(false);
    }
    #endregion
    #region --- Methods ---

    /// <summary>
    /// Copying the values when visibility toggles keeps the shown pair current, because
    /// CheckPassword and GetPassword read only the pair that is visible.
    /// </summary>
    private void UpdatePasswordVisibilityValues(bool visible)
    {
      if (visible)
      {
        txtPassword1.Text = pbPassword1.Password;
        txtPassword2.Text = pbPassword2.Password;
      }
      else
      {
        pbPassword1.Password = txtPassword1.Text;
        pbPassword2.Password = txtPassword2.Text;
      }
    }

    private bool CheckPassword()
    {
      // IsChecked is a nullable bool, so an indeterminate check box is treated as unchecked.
      if (chbShowPassword.IsChecked == true)
      {
        return txtPassword1.Text == txtPassword2.Text;
      }
      return pbPassword1.Password == pbPassword2.Password;
    }

    private string GetPassword()
    {
      if (chbShowPassword.IsChecked == true)
      {
        return txtPassword1.Text;
      }
      return pbPassword1.Password;
    }

    public override void ValidateAndDo(WizardPageValidationEventArgs e)
    {
      base.ValidateAndDo(e);
      if (!CheckPassword())
      {
        e.IsValid = false;
        // Setting IsValid to false and returning early skips the password change.
        e.ErrorMessage = National.GetText("ADMIN_INVALID_PASSWORD");
        return;
      }

      // Runs only when the entries match; two empty entries also match, so an empty password is
      // sent as well.
      Wrapper.DbXmlExecutor.Execute(Xml.Functions.ChangeAdminPassword, null, new object[] { GetPassword() });
    }
    #endregion
  }
}
