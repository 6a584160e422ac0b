/*
 * Shows the given DebugOutput control in a non-modal window owned by the caller. Each Show call
 * creates a new window, keeps it in the static field, shows it, sets its owner and hosts the
 * control. When a window closes, its host's child is cleared, which detaches the control from that
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WinForms = System.Windows.Forms;
using Wrapper;

namespace NetSpk.ConfigurationWizard.XmlExecutor
{
    /// <summary>
    /// Interaction logic for XmlExecutorDebugOutput.xaml
    /// </summary>
    public partial class XmlExecutorDebugOutput : Window
    {
        private static XmlExecutorDebugOutput m_DebugOutputWindow;
        public XmlExecutorDebugOutput()
        {
            InitializeComponent();
        }

        public static void Show(Window owner, DebugOutput debugOutput)
        {
            m_DebugOutputWindow = new XmlExecutorDebugOutput();
            m_DebugOutputWindow.Closed += new EventHandler(viewer_Closed);

            if (!m_DebugOutputWindow.IsVisible)
            {
                m_DebugOutputWindow.Show();
                m_DebugOutputWindow.Owner = owner;
                m_DebugOutputWindow.windowsFormsHost1.Child = debugOutput;
            }
        }

        private static void viewer_Closed(object sender, EventArgs e)
        {
            ((XmlExecutorDebugOutput)sender).windowsFormsHost1.Child = null;
        }
    }
}
