/*
 * Wizard page that loads speaker rows, lets the user rename them and start a blink test, and saves
 * the names. Init requests the speaker list with a completion callback. GetSpeakersDone wraps each
 * returned row in an entity and a SpeakerDataContext inside m_dataContext, which the page binds
 * to. ValidateAndDo rejects duplicate or blank names, copies the accepted names into the entities
 * and then saves the database. Language changes refresh the blink caption until BeforeDispose
 * removes that handler.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wrapper;
using NetSpk.ConfigurationWizard.Entities;
using System.Linq.Expressions;
using CommonUtils;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace NetSpk.ConfigurationWizard.Speakers
{
    /// <summary>
    /// Interaction logic for SpeakersConfigurationControl.xaml
    /// </summary>
    public partial class SpeakersConfigurationControl : WizardPage
    {
        public static RoutedCommand TestSpeakerCommand = new RoutedCommand();

        private SpeakersDataContext m_dataContext = new SpeakersDataContext();

	    public SpeakersConfigurationControl()
		{
			// Required to initialize variables
			InitializeComponent();

            Title = "SPEAKER_TITLE";
            Description = "SPEAKER_DESCRIPTION";

            National.OnLanguageChanged += National_OnLanguageChanged;
            // Pairs with the subscription above, so the static language event stops referencing
            // this page once it is disposed.
            BeforeDispose += DbWpfView_BeforeDispose;
            Localize();

            DataContext = m_dataContext;
		}

        void National_OnLanguageChanged(string lang_id)
        {
            Localize();
        }

        void DbWpfView_BeforeDispose()
        {
            National.OnLanguageChanged -= National_OnLanguageChanged;
        }

        public override void Init()
        {
            base.Init();

            DbXmlExecutor.Execute(Xml.Functions.GetSpeakers, GetSpeakersDone);
        }

        /// <summary>
        /// Updates only the rows that are already in Speakers at the time of the call.
        /// </summary>
        public void Localize()
        {
            foreach (SpeakerDataContext speaker in m_dataContext.Speakers) 
            {
                speaker.BlinkText = National.GetText("SPEAKER_BLINK");
            }
        }

        /// <summary>
        /// A null task, or a Speakers variable that is missing or is not a DbXmlDataRow, leaves the
        /// list unchanged.
        /// </summary>
        private void GetSpeakersDone(DbXmlTask task)
        {
            if(task != null)
            {
                DbXmlDataRow speakers = task.GetVar(Xml.Functions.VariableSpeakers) as DbXmlDataRow;

                if (speakers != null)
                {
                    // Rows are appended in the order they come back, after any rows already in the
                    // list.
                    for (int i = 0; i < speakers.Length; i++)
                    {
                        NSPK_SRVT_SPEAKERS_Entity entity = new NSPK_SRVT_SPEAKERS_Entity(speakers.GetRow(i));
                        m_dataContext.Speakers.Add(new SpeakerDataContext(entity));
                    }
                }
            }
        }

        /// <summary>
        /// Example: for names A, B, A, the first A gets a count of 2, so the message names A and
        /// the loop stops. The blank-name check runs afterwards and overwrites the message, so when
        /// both problems exist the empty-name error is shown. Names compare exactly, so "A" and "A
        /// " count as different names. The same e is changed and returned.
        /// </summary>
        private WizardPageValidationEventArgs CheckSpeakerNames(WizardPageValidationEventArgs e)
        {
            int count;
            foreach (SpeakerDataContext speakerData in m_dataContext.Speakers)
            {
                count = m_dataContext.Speakers.Count(s => s.Name == speakerData.Name);
                if (count > 1)
                {
                    e.ErrorMessage = String.Format(National.GetText("SPEAKER_NAME_EXISTS"), speakerData.Name);
                    e.IsValid = false;
                    break;
                }
            }

            if(m_dataContext.Speakers.Count(s => s.Name.Trim() == "") > 0)
            {
                e.IsValid = false;
                e.ErrorMessage = National.GetText("SPEAKER_NAME_EMPTY");
            }

            return e;
        }

        private void UpdateSpeakerNames()
        {
            foreach(SpeakerDataContext speaker in m_dataContext.Speakers)
            {
                speaker.SpeakerEntity.Name = speaker.Name;
            }
        }

        public override void ValidateAndDo(WizardPageValidationEventArgs e)
        {
            // The base result is not consulted. Only the name check decides whether the names are
            // copied and DbMain.Save runs.
            base.ValidateAndDo(e);

            if (!CheckSpeakerNames(e).IsValid)
                return;

            // Edits live only on the data contexts until this step. They reach the entities only
            // after validation passes.
            UpdateSpeakerNames();

            Wrapper.DbMain.Save();
        }

        private void btnTestSpeaker_Click(object sender, RoutedEventArgs e)
        {
            RadButton btn = sender as RadButton;
            // Walks up from the clicked button to its grid row to find which speaker the button
            // belongs to.
            GridViewRow row = btn.ParentOfType<GridViewRow>();
            SpeakerDataContext speaker = row.Item as SpeakerDataContext;

            // Setting the entity's blink-request flag is the whole test. Nothing is saved here.
            speaker.SpeakerEntity.Flags_BLINK_REQ = true;
        }

        private void testSpeakerCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            // Always enabled. Executed ignores the command when no speaker is selected.
            e.CanExecute = true;
        }

        private void testSpeakerCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (m_dataContext.SelectedSpeaker != null)
                m_dataContext.SelectedSpeaker.SpeakerEntity.Flags_BLINK_REQ = true;
        }
	}
}
