/*
 * Holds the wizard page where the user edits the stored list of radio stations and adds more from
 * a TuneIn keyword search. Init loads saved radios through an asynchronous DbXmlExecutor call. The
 * callbacks GetRadiosDone, InsertRadioDone and DeleteRadioDone keep the bound
 * RadiosDataContext.Radios collection in step with the database, and each one calls
 * UpdateAddRadioVisibility to move the add buttons. Names are edited only in memory. ValidateAndDo
 * checks names and then URLs, and copies names into the entities only after both checks pass. Url
 * and Delay edits are written to the entity at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Win32;
using Microsoft.Windows.Controls;
using CommonUtils;
using Wrapper;

using NetSpk.ConfigurationWizard.Entities;
using NetSpk.ConfigurationWizard.Tables;
using CommonUtils.Radio;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
namespace NetSpk.ConfigurationWizard.Radio
{
    /// <summary>
    /// Binding wrapper for one NET_MEDIA_RADIO row. It snapshots the entity's name, URL and delay
    /// so the grid can edit them with change notification.
    /// </summary>
    public class RadioDataContextItem : ANotifyPropertyChanged
    {
        NET_MEDIA_RADIO_Entity m_radioEntity;
        public RadioDataContextItem(NET_MEDIA_RADIO_Entity radioEntity)
        {
            // The wrapped entity is kept so that Id and Row can identify this item later in
            // deletes and validation.
            m_radioEntity = radioEntity;
            m_radioName = m_radioEntity.KeyName;
            m_url = m_radioEntity.Url;
            m_delay = (int)m_radioEntity.Delay;
        }

        /// <summary>
        /// Rejects an empty name, or one already used by another row in the NET_MEDIA_RADIO table.
        /// The filter excludes this item's own Id, so keeping the current name passes. Single
        /// quotes are doubled for the DataTable filter syntax, so O'Brien is searched as O''Brien.
        /// </summary>
        void ValidateName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new Exception(National.GetText("RADIO_EMPTY_NAME"));
            }
            DbAccessor dba = new DbAccessor();
            DbDataTable tbl = dba.GetTable(NET_MEDIA_RADIO.TableName);
            string select = string.Format("{0} = '{1}' AND {2} <> {3}", 
                                            NET_MEDIA_RADIO.Key_Name.ColumnName, name.Replace("'", "''"),
                                            NET_MEDIA_RADIO.Id.ColumnName, this.RadioEntity.Id);
            DataRow[] existingName = tbl.Select(select);
            if (existingName.Length > 0)
            {

                throw new Exception(string.Format(National.GetText("RADIO_NAME_ALREADY_EXISTS"), name));
            }
        }

        public NET_MEDIA_RADIO_Entity RadioEntity 
        { 
            get 
            {
                return m_radioEntity; 
            } 
        }

        string m_radioName = string.Empty;
        /// <summary>
        /// Unlike Url and Delay, the setter does not touch the entity. The edited name reaches
        /// RadioEntity.KeyName only through UpdateRadioNames after validation succeeds.
        /// </summary>
        public string RadioName
        {
            get { return m_radioName;}
            set
            {
                m_radioName = value; 
                OnPropertyChanged("RadioName");
            }
        }

        string m_url = string.Empty;
        public string Url
        {
            get { return m_url; }
            set
            {
                // Assigns the backing field and the entity URL in one chained assignment, so the
                // entity sees the edit before any validation runs.
                m_radioEntity.Url = m_url = value;
                OnPropertyChanged("Url");
            }
        }
        int m_delay;
        public int Delay
        {
            get { return m_delay; }
            set
            {
                m_radioEntity.Delay = m_delay = value;
                OnPropertyChanged("Delay");
            }
        }
        /// <summary>
        /// Starts collapsed. UpdateAddRadioVisibility shows it only on whichever item is currently
        /// last in the list.
        /// </summary>
        Visibility m_addRadioButtonVisibility = Visibility.Collapsed;
        public Visibility AddRadioButtonVisibility
        {
            get { return m_addRadioButtonVisibility; }
            set
            {
                m_addRadioButtonVisibility = value;
                OnPropertyChanged("AddRadioButtonVisibility");
            }
        }
    }

    /// <summary>
    /// Page-level view model: the radio list, the current selection, the search keyword and
    /// results, and the visibility of the standalone add button.
    /// </summary>
    public class RadiosDataContext : ANotifyPropertyChanged
    {
        public RadiosDataContext()
        {
            this.Radios = new ObservableCollection<RadioDataContextItem>();
        }


        public ObservableCollection<RadioDataContextItem> Radios { get; set; }

        RadioDataContextItem m_selectedRadio;
        public RadioDataContextItem SelectedRadio
        {
            get { return m_selectedRadio; }
            set 
            { 
                m_selectedRadio = value;
                OnPropertyChanged("SelectedRadio");
            }
        }

        Visibility m_mainAddRadioButtonVisibility = Visibility.Collapsed;
        public Visibility MainAddRadioButtonVisibility
        {
            get { return m_mainAddRadioButtonVisibility; }
            set 
            { 
                m_mainAddRadioButtonVisibility = value;
                OnPropertyChanged("MainAddRadioButtonVisibility");
            }
        }

        string m_keyWord = string.Empty;
        public string KeyWord
        {
            get { return m_keyWord; }
            set 
            {
                m_keyWord = value;
                OnPropertyChanged("KeyWord");
            }
        }

        /// <summary>
        /// Set once from the searcher's Data object, so search results written there become visible
        /// through this property.
        /// </summary>
        TuneInData m_searchRadiosData;
        public TuneInData SearchRadiosData
        {
            get { return m_searchRadiosData; }
            set 
            {
                m_searchRadiosData = value;
            }
        }

        /// <summary>
        /// The English default holds only until Localize replaces it with the RADIO_WATERMARK text,
        /// which the page constructor does immediately.
        /// </summary>
        string m_watermark = "Search for radio by key words";
        public string Watermark
        {
            get { return m_watermark; }
            set
            {
                m_watermark = value;
                OnPropertyChanged("Watermark");
            }
        }

    }


    public partial class RadioConfigurationControl : WizardPage
    {
        /// <summary>
        /// URL given to the radio that GetRadiosDone inserts when the database returns no radios.
        /// </summary>
        public const string DefaultURL = "http://opml.radiotime.com/Tune.ashx?id=s55028";


        public static RoutedCommand AddRadioCommand = new RoutedCommand();
        public static RoutedCommand DeleteRadiosCommand = new RoutedCommand();
        public static RoutedCommand RenameRadioCommand = new RoutedCommand();
        RadiosDataContext m_radiosDataContext = new RadiosDataContext();
        TuneInApiHandler m_radioSearcher = new TuneInApiHandler();
        public RadioConfigurationControl()
        {
            InitializeComponent();
            this.Title = "RADIO_TITLE";
            this.Description = "RADIO_DESCRIPTION";
            National.OnLanguageChanged += new National.LanguageChanged(National_OnLanguageChanged);
            BeforeDispose += DbWpfView_BeforeDispose;
            Localize();
            // The search helper starts loading local radios before DataContext is assigned.
            // SearchRadiosData already refers to the same Data object at that point.
            InitializeRadiosSearch();
            
            this.DataContext = m_radiosDataContext;
        }

        void InitializeRadiosSearch()
        {
            
            m_radiosDataContext.SearchRadiosData = m_radioSearcher.Data;
            m_radioSearcher.GetLocalRadios();
            
        }

        /// <summary>
        /// Removes the language handler added in the constructor. Delegate equality lets a newly
        /// built delegate to the same method match the one that was added.
        /// </summary>
        private void DbWpfView_BeforeDispose()
        {
            National.OnLanguageChanged -= new National.LanguageChanged(National_OnLanguageChanged);
        }

        private void National_OnLanguageChanged(string lang_id)
        {
            this.Localize();
        }

        void Localize()
        {
            m_radiosDataContext.Watermark = National.GetText("RADIO_WATERMARK");
        }

        /// <summary>
        /// Loading is asynchronous: GetRadiosDone fills the list once the GetRadios function
        /// returns.
        /// </summary>
        public override void Init()
        {
            base.Init();
            DbXmlExecutor.Execute(Xml.Functions.GetRadios, new DbXmlTaskDone(GetRadiosDone));
        }

        /// <summary>
        /// Wraps each returned row as an entity and a list item. Visibility is recomputed after
        /// every add, so the add button ends on the last item.
        /// </summary>
        void GetRadiosDone(DbXmlTask task)
        {
            if (task != null)
            {
                DbXmlDataRow radios  = task.GetVar("radios", false) as DbXmlDataRow;
                if (radios != null)
                {
                    for (int i = 0; i < radios.Length; i++)
                    {
                        var newRadio = new NET_MEDIA_RADIO_Entity(radios.GetRow(i));
                        m_radiosDataContext.Radios.Add(new RadioDataContextItem(newRadio));
                        this.UpdateAddRadioVisibility();
                    }
                }
            }
            // A null task or an empty result leaves the list empty, and one radio with DefaultURL
            // is then inserted so the page never starts blank.
            if (m_radiosDataContext.Radios.Count == 0)
            {
                this.AddRadio(DefaultURL);
            }
            
        }


        #region Add Radio Command
        void cmdAddRadio_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        void cmdAddRadio_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.AddRadio();
        }

        /// <summary>
        /// Called with no URL from the add command and with DefaultURL from GetRadiosDone. The new
        /// row appears only after InsertRadioDone runs.
        /// </summary>
        void AddRadio(string url = "")
        {
            // The callback receives a name that the helper derives from the localized NEW_RADIO
            // text, checked against the Key_Name column of the radio table. The callback then
            // sends that name with the URL to InsertRadio.
            Utils.GetFirstUsableCounteredName(this.Accessor,
                National.GetText("NEW_RADIO"),
                NET_MEDIA_RADIO.TableName, 
                NET_MEDIA_RADIO.Key_Name.ColumnName,
                (string newSrcName) =>
                {
                    DbXmlExecutor.Execute(Xml.Functions.InsertRadio, new DbXmlTaskDone(InsertRadioDone), new object[] { newSrcName, url });
                });

        }
        /// <summary>
        /// Reads the rows that the delete function reports back under zombieRadio. A null task or a
        /// missing variable removes nothing.
        /// </summary>
        void DeleteRadioDone(DbXmlTask task)
        {
            DbXmlDataRow deletedRadios = task != null ? task.GetVar("zombieRadio", false) as DbXmlDataRow : null;
            for (int i = 0; deletedRadios != null && i < deletedRadios.Length; i++)
            {
                var deletedRadioRow = deletedRadios.GetRow(i);
                // Rows are matched to list items by comparing each item's entity Row with the
                // returned row.
                RadioDataContextItem deletedContextRadio = m_radiosDataContext.Radios.FirstOrDefault(radioItem => radioItem.RadioEntity.Row == deletedRadioRow);
                if (deletedContextRadio != null)
                {
                    m_radiosDataContext.Radios.Remove(deletedContextRadio);
                    this.UpdateAddRadioVisibility();
                }
            }
        }

        /// <summary>
        /// Keeps the per-item add button on the last item only. For example, when a third radio is
        /// appended, the item at index 1 is collapsed and the item at index 2 is shown.
        /// </summary>
        void UpdateAddRadioVisibility()
        {
            // Only the second-to-last item needs hiding, because each earlier call already hid
            // every item before it.
            if (m_radiosDataContext.Radios.Count > 1)
            {
                var prevRadioItem = m_radiosDataContext.Radios[m_radiosDataContext.Radios.Count - 2];
                prevRadioItem.AddRadioButtonVisibility = Visibility.Collapsed;
            }

            if (m_radiosDataContext.Radios.Count > 0)
            {
                var lastRadioItem = m_radiosDataContext.Radios.Last();
                lastRadioItem.AddRadioButtonVisibility = Visibility.Visible;
            }

            // With an empty list there is no last item to carry the button, so the main add button
            // is shown instead.
            m_radiosDataContext.MainAddRadioButtonVisibility = m_radiosDataContext.Radios.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Shared completion for both the add command and adding search results. Only the first row
        /// of newRadioRow is used.
        /// </summary>
        void InsertRadioDone(DbXmlTask task)
        {
            if (task != null)
            {
                DbXmlDataRow newRadioRow = task.GetVar("newRadioRow", false) as DbXmlDataRow;
                if (newRadioRow != null)
                {
                    NET_MEDIA_RADIO_Entity newRadio = new NET_MEDIA_RADIO_Entity(newRadioRow.GetRow(0));
                    var newRadioItem = new RadioDataContextItem(newRadio);
                    m_radiosDataContext.Radios.Add(newRadioItem);
                    this.UpdateAddRadioVisibility();
                    listBox1.ScrollIntoView(newRadioItem);
                }
            }
        }

        void cmdRenameRadio_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.m_radiosDataContext.SelectedRadio != null;
            e.Handled = true;
        }

        void cmdRenameRadio_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        void cmdDeleteRadios_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Deletes only the single selected radio, sent as a one-element id array. The list changes
        /// only when DeleteRadioDone runs.
        /// </summary>
        void cmdDeleteRadios_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.m_radiosDataContext.SelectedRadio != null)
            {
                DbXmlArray deleteRadioIdArray = new DbXmlArray();
                var selectedRadio = this.m_radiosDataContext.SelectedRadio;
                deleteRadioIdArray.Add(selectedRadio.RadioEntity.Id);
                DbXmlExecutor.Execute(Xml.Functions.DeleteNetSpkRadiosArray, new DbXmlTaskDone(DeleteRadioDone), deleteRadioIdArray);
            }
        }
        #endregion


        /// <summary>
        /// Sets e invalid for any name that another radio with a different Id also uses. The
        /// comparison is exact and case-sensitive, so "Jazz" and "jazz" both pass.
        /// </summary>
        WizardPageValidationEventArgs CheckRadioNames(WizardPageValidationEventArgs e)
        {
            foreach (var radioData in m_radiosDataContext.Radios)
            {
                // Each duplicate overwrites ErrorMessage, so the message names the last duplicate
                // in list order.
                if (m_radiosDataContext.Radios.Count(r => r.RadioName == radioData.RadioName && r.RadioEntity.Id != radioData.RadioEntity.Id) > 0)
                {
                    e.IsValid = false;
                    e.ErrorMessage = string.Format(National.GetText("RADIO_NAME_ALREADY_EXISTS"), radioData.RadioName);
                }

            }
            // Runs after the duplicate loop, so an empty or whitespace-only name replaces any
            // duplicate message. Names are trimmed only here: "Jazz " and "Jazz" count as
            // different in the duplicate check.
            if (m_radiosDataContext.Radios.Count(r => r.RadioName.Trim() == "") > 0)
            {
                e.IsValid = false;
                e.ErrorMessage = National.GetText("RADIO_NAME_EMPTY");
            }
            return e;
        }

        /// <summary>
        /// Skipped when name checks already failed. Otherwise every radio whose URL is empty after
        /// trimming is listed in the message.
        /// </summary>
        WizardPageValidationEventArgs CheckRadiosURLs(WizardPageValidationEventArgs e)
        {
            if (e.IsValid)
            {
                var emptyUrlRadios = from r in m_radiosDataContext.Radios
                                              where r.Url.Trim() == ""
                                              select r.RadioName;
                if (emptyUrlRadios.Count() > 0)
                {
                    // For radios A and B with blank URLs, the message is the RADIO_URL_EMPTY text,
                    // then \n, then A, a newline, and B.
                    string emptyUrlRadioNames = String.Join(Environment.NewLine, emptyUrlRadios);
                    e.IsValid = false;
                    e.ValidationRequired = false;
                    e.ErrorMessage = string.Format("{0}\n{1}", National.GetText("RADIO_URL_EMPTY"), emptyUrlRadioNames);
                }
            }


            return e;
        }


        /// <summary>
        /// Copies edited names into the entities. It must run only after validation, because
        /// RadioName edits are not otherwise written back.
        /// </summary>
        void UpdateRadioNames()
        {
            foreach (var radioData in m_radiosDataContext.Radios)
            {
                radioData.RadioEntity.KeyName = radioData.RadioName;
            }
        }

        /// <summary>
        /// Order matters: names first, then URLs, and only then are names written to the entities.
        /// An early return leaves every entity KeyName unchanged.
        /// </summary>
        public override void ValidateAndDo(WizardPageValidationEventArgs e)
        {
            base.ValidateAndDo(e);
            if ( ! CheckRadioNames(e).IsValid )
            {
                return;
            }
            if (! CheckRadiosURLs(e).IsValid )
            {
                return;
            }
            UpdateRadioNames();
            

        }

        /// <summary>
        /// Per-row delete button. It deletes the radio of the grid row that contains the clicked
        /// button, whatever the current selection is.
        /// </summary>
        private void btnDeleteRadio_Click(object sender, RoutedEventArgs e)
        {
            RadButton sender_btn = sender as RadButton;
            // The Telerik ParentOfType helper walks up from the button to its enclosing
            // GridViewRow.
            GridViewRow row = sender_btn.ParentOfType<GridViewRow>();
            if (row != null)
            {
                var radio_row_item = row.Item as RadioDataContextItem;
                DbXmlArray deleteRadioIdArray = new DbXmlArray();
                deleteRadioIdArray.Add(radio_row_item.RadioEntity.Id);
                DbXmlExecutor.Execute(Xml.Functions.DeleteNetSpkRadiosArray, new DbXmlTaskDone(DeleteRadioDone), deleteRadioIdArray);
            }
        }

        private void cbSearchRadios_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = !String.IsNullOrEmpty(m_radiosDataContext.KeyWord);
        }

        /// <summary>
        /// Puts the bound keyword into the searcher's filter before searching. The results land in
        /// the searcher's Data, which is the same object as SearchRadiosData.
        /// </summary>
        private void cbSearchRadios_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            m_radioSearcher.Filter.KeyWordValue = m_radiosDataContext.KeyWord;
            m_radioSearcher.SearchByKeyword();
        }

        private void cbAddRadios_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = this.lbRadios.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Adds the search results flagged IsSelected, not the list box's SelectedItems that the
        /// CanExecute handler counts.
        /// </summary>
        private void cbAddRadios_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var selectedRadios = from radio in m_radiosDataContext.SearchRadiosData.RadioList
                                    where radio.IsSelected == true
                                    select radio;
            // Each result is inserted by its own call, using its own name and URL, and each
            // completion appends one item through InsertRadioDone. Duplicate names are left for
            // CheckRadioNames to report.
            foreach (var radio in selectedRadios)
            {
                DbXmlExecutor.Execute(Xml.Functions.InsertRadio, new DbXmlTaskDone(InsertRadioDone), new object[] { radio.Name, radio.Url });
            }
            
            
        }

       
    }
}
