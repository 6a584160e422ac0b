/*
 * Message dialog whose Text property writes a string into its label's content and reads it back
 * through ToString on that content.
 */
namespace NetSpk.ConfigurationWizard
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml
    /// </summary>
    public partial class CustomMessageBox
    {
        public CustomMessageBox()
        {
            InitializeComponent();
        }

        public string Text
        {
            get
            {
                return lblText.Content.ToString();
            }
            set
            {
                lblText.Content = value;
            }
        }
    }
}
