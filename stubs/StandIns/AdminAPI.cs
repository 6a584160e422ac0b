// Stand-in for the maker's administration library (AdminAPI): its start-up calls and a folder chooser on the local disk.
using System.Windows.Forms;
using NetSpkUtils.Storage;
using Wrapper;

namespace AdminAPI
{
    public static class AdminMain
    {
        /// <summary>
        /// The wizard uses nothing of the administration library that needs setting up.
        /// </summary>
        public static void Init(AppStorage storage, object parameter)
        {
        }

        public static void SetAdminApiResources()
        {
        }
    }
}

namespace AdminAPI.Cdri
{
    public class CdriStorageAddr : CdriAddr
    {
        public CdriStorageAddr(string address, int storage)
        {
        }
    }

    /// <summary>
    /// Chooses a folder of the local disk; the chosen name ends with a separator, as a path inside
    /// the folder.
    /// </summary>
    public class CdriFileDialog
    {
        public bool ShowType;
        public bool ShowFilename;
        public bool AcceptDirs;
        public string DefaultPath;

        public string SelectedFileName { get; private set; }

        public void AddStorageRoot(CdriAddr root)
        {
        }

        public DialogResult ShowOpenFileDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = DefaultPath })
            {
                DialogResult result = dialog.ShowDialog();
                SelectedFileName = dialog.SelectedPath + System.IO.Path.DirectorySeparatorChar;
                return result;
            }
        }
    }
}
