/*
 * Last wizard page, titled with the FINISH keys. Its command plays an applause file through a
 * database function and blocks program exit. The returned session id is kept and the data is
 * saved. When the page is disposed, playback is stopped with that session id. The following save's
 * callback allows exit again, so exit stays blocked from the first play until the stop has been
 * saved.
 */
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using NetSpk.ConfigurationWizard.Langs;
using Wrapper;

namespace NetSpk.ConfigurationWizard.Finish
{
    /// <summary>
    /// Interaction logic for FinishConfigurationControl.xaml
    /// </summary>
    public partial class FinishConfigurationControl : WizardPage
    {
        public FinishConfigurationControl()
        {
            InitializeComponent();

            Title = LocalizationKeys.FINISH_TITLE;
            Description = LocalizationKeys.FINISH_DESCRIPTION;

            // Stopping is tied to disposal so the sound does not outlive the page.
            this.BeforeDispose += FinishConfigurationControl_BeforeDispose;
        }

        void FinishConfigurationControl_BeforeDispose()
        {
            StopAplause();
        }

        /// <summary>
        /// The test command is always enabled, and marking the event handled stops WPF from asking
        /// further up the tree.
        /// </summary>
        private void cbTestNetSpeakers_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = true;
        }

        private void cbTestNetSpeakers_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PlayAplause();
        }

        private void PlayAplause()
        {
            // Set before the guard, so every invocation blocks exit, even one that does not start
            // playback again.
            Program.CanExit = false;
            // Plays at most once until StopAplause clears the flag.
            if (!m_aplausePlayed)
            {
                m_aplausePlayed = true;

                string assemblyPrefix = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Resolves the sound file in a Files folder next to the executing assembly, for
                // example C:\App\Files\aplause.wav.
                string pathSoundFile = string.Format(@"{0}\Files\aplause.wav", assemblyPrefix);

                DbXmlExecutor.Execute(Xml.Functions.PlayAplause, InsertSessionDone, pathSoundFile);
            }
        }

        private void StopAplause()
        {
            if (m_aplausePlayed)
            {
                m_aplausePlayed = false;

                // Passes the session id recorded by InsertSessionDone, which is 0 if none was
                // returned.
                DbXmlExecutor.Execute(Xml.Functions.StopAplause, delegate(DbXmlTask task)
                {
                    DbMain.Save( false ,
                        false  ,
                        delegate(bool flag)
                        {
                            // Runs only after the save completes, so exit is blocked until the
                            // stop has been stored.
                            Program.CanExit = true;
                        });
                }, m_sessionId);
            }
        }

        private void InsertSessionDone(DbXmlTask task)
        {
            if (task != null)
            {
                // Reads the variable InsertSessionRetID from the finished task. For example, "42"
                // parses to 42 and a save follows. A value that does not parse makes TryParse
                // write 0, and no save is done.
                object objSessionId = task.GetVar("InsertSessionRetID", false);
                if (
                    objSessionId != null &&
                    decimal.TryParse(objSessionId.ToString(), out m_sessionId)
                   )
                {
                    DbMain.Save(false);
                }
            }
        }

        private bool m_aplausePlayed = false;
        private decimal m_sessionId = 0;
    }
}
