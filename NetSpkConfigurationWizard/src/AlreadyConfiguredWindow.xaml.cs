/*
 * Dialog that loads its layout, then applies localized texts to itself; Continue sets DialogResult
 * to true and Exit sets it to false, so the code that opened it can tell which button was chosen.
 */
namespace NetSpk.ConfigurationWizard
{
    /// <summary>
    /// Interaction logic for AlreadyConfiguredWindow.xaml
    /// </summary>
    public partial class AlreadyConfiguredWindow 
    {
        public AlreadyConfiguredWindow()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that the named elements exist when their texts are
            // set.
            CommonUtils.WpfNational.SetTexts(this);
        }

        private void btnContinue_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnExit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
