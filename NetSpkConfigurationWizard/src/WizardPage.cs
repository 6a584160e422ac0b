/*
 * Base for wizard pages: it holds title, description and sub-description texts, all starting
 * empty. ValidateAndDo is a no-op that pages may override, and Validated saves through DbMain.
 */
using Wrapper;

namespace NetSpk.ConfigurationWizard
{
    public class WizardPage : DbWpfView
    {
        public string Title { get; set; }
        
        public string Description { get; set; }

        public string SubDescription { get; set; }

        public WizardPage()
        {
            Title = string.Empty;
            Description = string.Empty;
            SubDescription = string.Empty;
        }

        /// <summary>
        /// Does nothing here; a page without an override adds no checks of its own.
        /// </summary>
        public virtual void ValidateAndDo(WizardPageValidationEventArgs e)
        {
        }
        
        /// <summary>
        /// Saves through DbMain with the same false argument that FinishConfigurationControl uses.
        /// </summary>
        public void Validated()
        {
            DbMain.Save(false);
        }
    }
}
