/*
 * Localization key constants. Each value is the same text as its constant's name. Pages store
 * these keys instead of display text; for example, FinishConfigurationControl sets its Title and
 * Description to FINISH_TITLE and FINISH_DESCRIPTION. A key lookup matches only the exact string,
 * so two spellings such as SPEAKER_EMPTY_NAME and SPEAKER_NAME_EMPTY are separate keys. Changing a
 * value breaks any lookup that uses the old string, even if the constant name stays the same. The
 * constants are grouped by prefix for the application, admin, user, playlist generation, speaker,
 * radio and finish texts.
 */
namespace NetSpk.ConfigurationWizard.Langs
{
    public class LocalizationKeys
    {
        /// <summary>
        /// Application-level texts: ending, continuing, already configured, waiting to exit, and
        /// later the connection errors and step text.
        /// </summary>
        public const string APPLICATION_END = "APPLICATION_END";
        public const string APPLICATION_CONTINUE = "APPLICATION_CONTINUE";
        public const string APPLICATION_CONFIGURED = "APPLICATION_CONFIGURED";
		public const string APPLICATION_WAITING_TO_EXIT = "APPLICATION_WAITING_TO_EXIT";
        public const string COMMON_APP_NAME = "COMMON_APP_NAME";
        /// <summary>
        /// Admin page texts, including the message for a wrong password.
        /// </summary>
        public const string ADMIN_TITLE = "ADMIN_TITLE";
        public const string ADMIN_DESCRIPTION = "ADMIN_DESCRIPTION";
        public const string ADMIN_INVALID_PASSWORD = "ADMIN_INVALID_PASSWORD";
        public const string USER_ALREADY_EXISTS = "USER_ALREADY_EXISTS";
        public const string GEN_PLAYLISTS_NEW_DIR_NAME = "GEN_PLAYLISTS_NEW_DIR_NAME";
        /// <summary>
        /// Speaker page texts: the column captions, the blink action and the name checks.
        /// </summary>
        public const string SPEAKER_NAME = "SPEAKER_NAME";
        public const string SPEAKER_MAC = "SPEAKER_MAC";
        public const string SPEAKER_SERIAL_NUMBER = "SPEAKER_SERIAL_NUMBER";
        public const string SPEAKER_BLINK = "SPEAKER_BLINK";
        public const string NEW_RADIO = "NEW_RADIO";
        public const string USER_CREATE = "USER_CREATE";
        public const string USER_CREATE_ERROR = "USER_CREATE_ERROR";
        public const string USER_UPDATE = "USER_UPDATE";
        public const string SPEAKER_NAME_EXISTS = "SPEAKER_NAME_EXISTS";
        public const string SPEAKER_EMPTY_NAME = "SPEAKER_EMPTY_NAME";
        /// <summary>
        /// Radio page texts: duplicate and empty names, captions, the watermark and the URL checks.
        /// </summary>
        public const string RADIO_NAME_ALREADY_EXISTS = "RADIO_NAME_ALREADY_EXISTS";
        public const string RADIO_NAME = "RADIO_NAME";
        public const string RADIO_URL = "RADIO_URL";
        public const string RADIO_DELAY = "RADIO_DELAY";
        public const string RADIO_WATERMARK = "RADIO_WATERMARK";
        public const string APPLICATION_CONNECTION_ERROR = "APPLICATION_CONNECTION_ERROR";
        public const string APPLICATION_CONNECTION_TIMEOUT = "APPLICATION_CONNECTION_TIMEOUT";
        public const string RADIO_EMPTY_NAME = "RADIO_EMPTY_NAME";
		/// <summary>
		/// Page titles and descriptions; some pages also have a second description or
		/// sub-description key.
		/// </summary>
		public const string USER_TITLE = "USER_TITLE";
		public const string GEN_PLAYLISTS_TITLE = "GEN_PLAYLISTS_TITLE";
		public const string GEN_PLAYLISTS_DESCRIPTION = "GEN_PLAYLISTS_DESCRIPTION";
		public const string USER_DESCRIPTION = "USER_DESCRIPTION";
		public const string USER_DESCRIPTION2 = "USER_DESCRIPTION2";
		public const string SPEAKER_DESCRIPTION = "SPEAKER_DESCRIPTION";
		public const string RADIO_DESCRIPTION = "RADIO_DESCRIPTION";
		public const string RADIO_SUBDESCRIPTION = "RADIO_SUBDESCRIPTION";
		public const string SPEAKER_TITLE = "SPEAKER_TITLE";
		public const string SPEAKER_TITLE_REST = "SPEAKER_TITLE_REST";
		public const string SPEAKER_NAME_EMPTY = "SPEAKER_NAME_EMPTY";
		public const string RADIO_NAME_EMPTY = "RADIO_NAME_EMPTY";
		public const string RADIO_TITLE = "RADIO_TITLE";
		public const string RADIO_URL_EMPTY = "RADIO_URL_EMPTY";
		public const string APPLICATION_CURRENT_STEP = "APPLICATION_CURRENT_STEP";
		/// <summary>
		/// User page checks and password-setting texts.
		/// </summary>
		public const string USER_EMPTY_NAME = "USER_EMPTY_NAME";
		public const string USER_INCORRECT_PASSWORD_MESSAGE = "USER_INCORRECT_PASSWORD_MESSAGE";
		public const string USER_PASSWORD_SETTTING = "USER_PASSWORD_SETTTING";
		public const string USER_SET_PASSWORD = "USER_SET_PASSWORD";
		public const string USER_ERROR_PASSWORD = "USER_ERROR_PASSWORD";
		/// <summary>
		/// Finish page title and description, assigned in the FinishConfigurationControl
		/// constructor.
		/// </summary>
		public const string FINISH_TITLE = "FINISH_TITLE";
		public const string FINISH_DESCRIPTION = "FINISH_DESCRIPTION";
    }
}
