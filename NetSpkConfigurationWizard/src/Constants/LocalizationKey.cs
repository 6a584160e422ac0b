/*
 * Holds the localization key used to look up the application name text.
 */
namespace NetSpk.ConfigurationWizard.Constants
{
    public class LocalizationKey
    {
        public const string COMMON_APP_NAME = "COMMON_APP_NAME";
    }
}
