/*
 * Carries one wizard page's validation result. It starts valid and required with no message;
 * MainWindow blocks on required failures and asks Yes/No on the others.
 */
using System;

namespace NetSpk.ConfigurationWizard
{
    //////////////////////////////////////////////////////////////////////////////////////////////////
    public class WizardPageValidationEventArgs : EventArgs
    {
        public WizardPageValidationEventArgs()
        {
            IsValid = true;
            ValidationRequired = true;
            ErrorMessage = string.Empty;
        }

        public bool IsValid { get; set; }

        public bool ValidationRequired { get; set; }

        public string ErrorMessage { get; set; }
    }
}
