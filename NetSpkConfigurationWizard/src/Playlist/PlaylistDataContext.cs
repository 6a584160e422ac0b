/*
 * Bindable options for playlist generation. It holds the source directory, a not-yet-generated
 * flag, a subdirectory flag, four grouping flags and five file-type flags. The directory starts
 * empty, and every boolean starts true, so a new context has everything selected. Each setter
 * stores the value and then raises PropertyChanged with a name that must match the property
 * exactly. A setter notifies even when the value has not changed. This class does no validation.
 * An empty directory, or every file type turned off, is accepted as given.
 */
namespace NetSpk.ConfigurationWizard.Playlist
{
    public class PlaylistDataContext : ANotifyPropertyChanged
    {
        /// <summary>
        /// Empty, not null, so bindings and string checks see a usable value before the user picks
        /// a folder.
        /// </summary>
        private string m_directory = string.Empty;

        public string Directory
        {
            get
            {
                return m_directory;
            }
            set
            {
                m_directory = value;
                OnPropertyChanged("Directory");
            }
        }

        /// <summary>
        /// Starts true; nothing in this class sets it to false, so callers decide when generation
        /// counts as done.
        /// </summary>
        private bool m_notGenerated = true;

        public bool NotGenerated
        {
            get
            {
                return m_notGenerated;
            }
            set
            {
                m_notGenerated = value;
                OnPropertyChanged("NotGenerated");
            }
        }

        /// <summary>
        /// When true, the chosen directory's subfolders are meant to be included as well.
        /// </summary>
        private bool m_subdirectories = true;

        public bool Subdirectories
        {
            get
            {
                return m_subdirectories;
            }
            set
            {
                m_subdirectories = value;
                OnPropertyChanged("Subdirectories");
            }
        }

        /// <summary>
        /// The four By* flags select how playlists are grouped: by genre, artist, directory or
        /// album. Each is independent, so any combination, including none, is allowed.
        /// </summary>
        private bool m_byGenres = true;

        public bool ByGenres
        {
            get
            {
                return m_byGenres;
            }
            set
            {
                m_byGenres = value;
                OnPropertyChanged("ByGenres");
            }
        }

        private bool m_byArtists = true;

        public bool ByArtists
        {
            get
            {
                return m_byArtists;
            }
            set
            {
                m_byArtists = value;
                OnPropertyChanged("ByArtists");
            }
        }

        private bool m_byDirectories = true;

        public bool ByDirectories
        {
            get
            {
                return m_byDirectories;
            }
            set
            {
                m_byDirectories = value;
                OnPropertyChanged("ByDirectories");
            }
        }

        private bool m_byAlbums = true;

        public bool ByAlbums
        {
            get
            {
                return m_byAlbums;
            }
            set
            {
                m_byAlbums = value;
                OnPropertyChanged("ByAlbums");
            }
        }

        /// <summary>
        /// The five Use* flags select which file types count: MP3, WMA, WAV, OGG and AAC. They
        /// start all on, and each can be turned off on its own.
        /// </summary>
        private bool m_useMP3 = true;

        public bool UseMP3
        {
            get
            {
                return m_useMP3;
            }
            set
            {
                m_useMP3 = value;
                OnPropertyChanged("UseMP3");
            }
        }

        private bool m_useWMA = true;

        public bool UseWMA
        {
            get
            {
                return m_useWMA;
            }
            set
            {
                m_useWMA = value;
                OnPropertyChanged("UseWMA");
            }
        }

        private bool m_useWAV = true;

        public bool UseWAV
        {
            get
            {
                return m_useWAV;
            }
            set
            {
                m_useWAV = value;
                OnPropertyChanged("UseWAV");
            }
        }

        private bool m_useOGG = true;

        public bool UseOGG
        {
            get
            {
                return m_useOGG;
            }
            set
            {
                m_useOGG = value;
                OnPropertyChanged("UseOGG");
            }
        }

        /// <summary>
        /// Same pattern as the other file-type flags: a plain store followed by a notification with
        /// the matching name.
        /// </summary>
        private bool m_useAAC = true;

        public bool UseAAC
        {
            get
            {
                return m_useAAC;
            }
            set
            {
                m_useAAC = value;
                OnPropertyChanged("UseAAC");
            }
        }
    }
}
