/*
 * Wizard-wide state shared through one lazily created instance. It holds the step text and the
 * flags that enable moving to the next page, finishing and choosing a language, plus the user and
 * playlist sub-contexts. Each setter stores the value and then raises PropertyChanged with the
 * property's name, so bound controls refresh. A setter notifies even when the new value equals the
 * old one.
 */
using NetSpk.ConfigurationWizard.Playlist;
using NetSpk.ConfigurationWizard.User;

namespace NetSpk.ConfigurationWizard
{
    public class ApplicationDataContext : ANotifyPropertyChanged
    {
        /// <summary>
        /// Created on first access and returned on every later access, so all callers share the
        /// same state.
        /// </summary>
        public static ApplicationDataContext Instance
        {
            get
            {
                if (s_applicationDataContext == null)
                {
                    s_applicationDataContext = new ApplicationDataContext();
                }
                return s_applicationDataContext;
            }
        }

        public string StepText
        {
            get
            {
                return m_stepText;
            }
            set
            {
                m_stepText = value;
                // The name passed here must match the property name exactly, or bindings to
                // StepText will not refresh.
                OnPropertyChanged("StepText");
            }
        }

        public bool CanMoveNext
        {
            get
            {
                return m_canMoveNext;
            }
            set
            {
                m_canMoveNext = value;
                OnPropertyChanged("CanMoveNext");
            }
        }

        public bool CanFinish
        {
            get
            {
                return m_canFinish;
            }
            set
            {
                m_canFinish = value;
                OnPropertyChanged("CanFinish");
            }
        }

        public bool CanSelectLanguage
        {
            get
            {
                return m_canSelectLanguage;
            }
            set
            {
                m_canSelectLanguage = value;
                OnPropertyChanged("CanSelectLanguage");
            }
        }

        /// <summary>
        /// Set only in the constructor, so the same sub-context object lives as long as the shared
        /// instance.
        /// </summary>
        public UsersDataContext Users
        {
            get;
            private set;
        }

        public PlaylistDataContext Playlist
        {
            get;
            private set;
        }

        /// <summary>
        /// Private, so Instance is the only way to get an object; both sub-contexts exist before
        /// any caller sees it.
        /// </summary>
        private ApplicationDataContext()
        {
            Users = new UsersDataContext();
            Playlist = new PlaylistDataContext();
        }

        private static ApplicationDataContext s_applicationDataContext;

        private bool m_canMoveNext;
        private bool m_canFinish;
        /// <summary>
        /// Language selection starts enabled, while moving next and finishing start disabled until
        /// a page turns them on.
        /// </summary>
        private bool m_canSelectLanguage = true;
        private string m_stepText = string.Empty;
    }
}
