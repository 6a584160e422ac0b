using System.Windows;
using NetSpk.Shared;
using Wrapper;
using CommonUtils;
using NetSpk.Shared.Constants;

namespace NetSpk.ConfigurationWizard
{
    /// <summary>
    /// MainWindow.xaml.cs
    /// </summary>
    public partial class MainWindow : WizardWindow
    {
        /// <summary>
        /// Page logic and navigation come from the WizardWindow base; this class only loads its
        /// XAML.
        /// </summary>
        public MainWindow() : base()
        {
            InitializeComponent();
        }
    }
}
