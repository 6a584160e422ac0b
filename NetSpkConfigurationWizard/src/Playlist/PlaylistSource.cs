/*
 * Sets up a data source for the directories that playlists are generated from. After the source is
 * built around a view, Init resets the base source and registers one data view under the parameter
 * name GeneratedDirectories. That view maps eleven columns of the generator-directory table: id,
 * name, directory, extensions, six flag columns and state. The data-change and exit overrides are
 * empty, so this class adds nothing beyond the column layout.
 */
using Wrapper;

namespace NetSpk.ConfigurationWizard.Playlist
{
  /// <summary>
  /// Source for Generators of Playlist.
  /// </summary>
  public class PlaylistSource : DbWpfCommonSource
  {
    #region --- Methods ---

    public PlaylistSource(DbWpfView view)
      : base(view)
    {
    }

    #endregion

    #region --- DataBase ---

    public const string ParameterGeneratedDirectories = "GeneratedDirectories";

    #endregion

    public void Init(int genDirsPar)
    {
      // The base Init runs before the view is added, so the registration below begins from a
      // freshly initialised source.
      Init();

      // Each column is registered with the name and type declared in the table definition.
      // Changing that definition therefore changes this view's layout without any edit here.
      AddDataView(genDirsPar, ParameterGeneratedDirectories, true,
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.GenDirId.ColumnName, Tables.NSPK_SEST_GEN_DIRS.GenDirId.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.pName.ColumnName, Tables.NSPK_SEST_GEN_DIRS.pName.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.pDirectory.ColumnName, Tables.NSPK_SEST_GEN_DIRS.pDirectory.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.pExtensions.ColumnName, Tables.NSPK_SEST_GEN_DIRS.pExtensions.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.Flags_SUBDIRS.ColumnName, Tables.NSPK_SEST_GEN_DIRS.Flags_SUBDIRS.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.Flags_DELETE.ColumnName, Tables.NSPK_SEST_GEN_DIRS.Flags_DELETE.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.Flags_GENRE.ColumnName, Tables.NSPK_SEST_GEN_DIRS.Flags_GENRE.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.Flags_ARTIST.ColumnName, Tables.NSPK_SEST_GEN_DIRS.Flags_ARTIST.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.Flags_DIR.ColumnName, Tables.NSPK_SEST_GEN_DIRS.Flags_DIR.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.Flags_ALBUM.ColumnName, Tables.NSPK_SEST_GEN_DIRS.Flags_ALBUM.ColumnType),
        new DbAssignColumn(Tables.NSPK_SEST_GEN_DIRS.State.ColumnName, Tables.NSPK_SEST_GEN_DIRS.State.ColumnType)
      );

    }

    public override void DbDataChanged(SetDataEvent e)
    {
    }

    protected override void Exit()
    {
    }
  }
}
