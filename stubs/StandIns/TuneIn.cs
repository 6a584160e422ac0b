// Stand-in for the maker's radio directory client (CommonUtils.Radio): the directory service cannot be reached, so stations come from Radios.opml beside this assembly.
using System;
using System.Collections.ObjectModel;
using System.IO;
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

        void Show(string keyWord)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(TuneInApiHandler).Assembly.Location), FileName);
            Data.RadioList.Clear();
            foreach (XElement station in XDocument.Load(path).Descendants("outline").Where(o => (string)o.Attribute("type") == "audio"))
            {
                string name = (string)station.Attribute("text");
                if (name.IndexOf(keyWord, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Data.RadioList.Add(new TuneInRadio { Name = name, Url = (string)station.Attribute("URL") });
                }
            }
        }
    }
}
