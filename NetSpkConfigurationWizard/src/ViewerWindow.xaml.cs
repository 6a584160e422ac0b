/*
 * Shows the wrapper's database viewer, a Windows Forms control, inside windowsFormsHost1 of a WPF
 * window that MainWindow opens modally.
 */
using System.Windows;
using NetSpk.ConfigurationWizard.Constants;
using CommonUtils;
using Wrapper;

namespace NetSpk.ConfigurationWizard
{
    public partial class ViewerWindow : Window
    {
        //////////////////////////////////////////////////////////////////////////////////////////////////
        public ViewerWindow()
        {
            InitializeComponent();
            windowsFormsHost1.Child = WrapperMain.DbViewer as System.Windows.Forms.Control;
        }
    }
}
