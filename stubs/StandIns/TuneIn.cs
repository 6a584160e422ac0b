// Stand-in for the maker's radio directory client (CommonUtils.Radio): the directory service cannot be reached, so stations come from Radios.opml beside this assembly.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace CommonUtils.Radio
{
    public class TuneInRadio
    {
        public string Name { get; set; }

        public string Url { get; set; }

        public bool IsSelected { get; set; }
    }

    public class TuneInData
    {
        public ObservableCollection<TuneInRadio> RadioList { get; private set; } = new ObservableCollection<TuneInRadio>();
    }

    public class TuneInFilter
    {
        public string KeyWordValue { get; set; }
    }

    public class TuneInApiHandler
    {
        public const string FileName = "Radios.opml";

        public TuneInData Data { get; private set; } = new TuneInData();

        public TuneInFilter Filter { get; private set; } = new TuneInFilter();

        List<TuneInRadio> m_stations;

        public void GetLocalRadios()
        {
            Show(string.Empty);
        }

        /// <summary>
        /// The stations whose name holds the key word, in any case.
        /// </summary>
        public void SearchByKeyword()
        {
            Show(Filter.KeyWordValue ?? string.Empty);
        }

        /// <summary>
        /// The stations are read from the file once; each search shows new items for the matches.
        /// </summary>
        void Show(string keyWord)
        {
            if (m_stations == null)
            {
                m_stations = XDocument.Load(Wrapper.Database.Beside(FileName)).Descendants("outline").Where(o => (string)o.Attribute("type") == "audio")
                    .Select(o => new TuneInRadio { Name = (string)o.Attribute("text"), Url = (string)o.Attribute("URL") }).ToList();
            }
            Data.RadioList.Clear();
            foreach (TuneInRadio station in m_stations.Where(s => s.Name.IndexOf(keyWord, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                Data.RadioList.Add(new TuneInRadio { Name = station.Name, Url = station.Url });
            }
        }
    }
}
