/*
 * A wizard page lets the user pick a music directory and, when the page is validated, inserts a
 * generated-playlist root directory under the first free numbered name. It then copies the page's
 * grouping flags and file-type choices into that new row and saves. The page binds to the shared
 * playlist data context, so its settings are the ones held by ApplicationDataContext. Init creates
 * the storage address that the browse dialog is rooted at. The insert runs through DbXmlExecutor,
 * and OnGeneratedViewCreated finishes the work when that task completes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Wrapper;
using NetSpk.ConfigurationWizard.Entities;
using NetSpk.ConfigurationWizard.Tables;
using CommonUtils;
using NetSpk.ConfigurationWizard.Playlist;

namespace NetSpk.ConfigurationWizard.Playlist
{
	public partial class PlaylistConfigurationControl : WizardPage
	{
		#region Fields
		private PlaylistDataContext m_playlistDataContext = new PlaylistDataContext();
		private CdriAddr m_storageAddress;
		private PlaylistSource m_source;
		#endregion

        #region Constructors

        public PlaylistConfigurationControl() : base()
		{
			InitializeComponent();
			// The context from the field initializer is replaced by the shared instance, so this
			// page edits ApplicationDataContext.Instance.Playlist directly.
			DataContext = m_playlistDataContext = ApplicationDataContext.Instance.Playlist;

			Title = "GEN_PLAYLISTS_TITLE";
			Description = "GEN_PLAYLISTS_DESCRIPTION";
		}

		#endregion

		#region Methods
		public override void Init()
		{
			base.Init();

			m_storageAddress = new AdminAPI.Cdri.CdriStorageAddr(String.Empty, 4);

			// Registers the generated-directories table with the base page and hands the result to
			// PlaylistSource.
			var neededPar = base.AddNeededPar(NSPK_SEST_GEN_DIRS.TableName, String.Empty, String.Empty);

			m_source = new PlaylistSource(this);
			m_source.Init(neededPar);
		}

		private void btnBrowse_Click(object sender, RoutedEventArgs e)
		{
			AdminAPI.Cdri.CdriFileDialog fileBrowser = new AdminAPI.Cdri.CdriFileDialog();
			fileBrowser.ShowType = false;
			fileBrowser.ShowFilename = false;
			fileBrowser.AddStorageRoot(m_storageAddress);
			fileBrowser.AcceptDirs = true;
			fileBrowser.DefaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

			DialogResult dialogResult = fileBrowser.ShowOpenFileDialog();

			if (dialogResult == DialogResult.OK)
			{
				// Keeps only the directory part of the selection and adds a trailing backslash, so
				// C:\Music\a.mp3 becomes C:\Music\.
				string tempDir = System.IO.Path.GetDirectoryName(fileBrowser.SelectedFileName) + '\\';
				if (!String.IsNullOrEmpty(tempDir))
				{
					m_playlistDataContext.Directory = tempDir;
				}
			}
		}

		private void btnGenerate_Click(object sender, RoutedEventArgs e)
		{
		}

		private void OnGeneratedViewCreated(DbXmlTask task)
		{
			// A null row means the task produced no new directory, and then nothing is changed or
			// saved.
			DbXmlDataRow newRoot = task.GetVar(Xml.Functions.VariableNewDirectoryRow, true) as DbXmlDataRow;

			if (newRoot != null)
			{
				m_playlistDataContext.NotGenerated = false;

				var ent = new NSPK_SEST_GEN_DIRS_Entity(newRoot.GetRow(0));

				ent.Flags_SUBDIRS = m_playlistDataContext.Subdirectories;
				ent.Flags_GENRE = m_playlistDataContext.ByGenres;
				ent.Flags_DIR = m_playlistDataContext.ByDirectories;
				ent.Flags_ARTIST = m_playlistDataContext.ByArtists;
				ent.Flags_ALBUM = m_playlistDataContext.ByAlbums;

				// The extensions are joined in a fixed order, so MP3 and OGG checked gives
				// "mp3,ogg", and none checked gives an empty string.
				var list = new List<string>();
				if (m_playlistDataContext.UseMP3)
				{
					list.Add("mp3");
				}
				if (m_playlistDataContext.UseWAV)
				{
					list.Add("wav");
				}
				if (m_playlistDataContext.UseWMA)
				{
					list.Add("wma");
				}
				if (m_playlistDataContext.UseOGG)
				{
					list.Add("ogg");
				}
				if (m_playlistDataContext.UseAAC)
				{
					list.Add("aac");
				}
				ent.Extensions = String.Join(",", list);

				DbMain.Save(false);
			}
		}

		#endregion

		#region Overrides

		public override void ValidateAndDo(WizardPageValidationEventArgs e)
		{
			base.ValidateAndDo(e);

			// A blank or whitespace-only directory skips the insert, so no row is created.
			if (!String.IsNullOrWhiteSpace(m_playlistDataContext.Directory))
			{
				// A numbered name is derived from the localized base name and checked for use in
				// the pName column, and the callback inserts the row with that name and directory.
				Utils.GetFirstUsableCounteredName(Accessor,
													National.GetText("GEN_PLAYLISTS_NEW_DIR_NAME"),
													NSPK_SEST_GEN_DIRS.TableName,
													NSPK_SEST_GEN_DIRS.pName.ColumnName,
													(newSrcName) =>
													{
														DbXmlExecutor.Execute(Xml.Functions.InsertGenPlayListRootDir,
																			   new DbXmlTaskDone(OnGeneratedViewCreated),
																			   new object[] { newSrcName, m_playlistDataContext.Directory });
													}
				);
			}
		}

		#endregion
	}
}
