/*
 * Error display whose MessageTag reads and writes the Tag of its message text block, so callers
 * can attach any object to the message.
 */
using Wrapper;

namespace NetSpk.ConfigurationWizard
{
    /// <summary>
    /// Interaction logic for ErrorControl.xaml
    /// </summary>
    public partial class ErrorControl
    {
        public ErrorControl()
        {
            InitializeComponent();
        }

        public object MessageTag
        {
            get
            {
                return tbMessage.Tag;
            }
            set
            {
                tbMessage.Tag = value;
            }
        }
    }
}
