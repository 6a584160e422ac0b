// Stand-in for the maker's common utilities (CommonUtils): localized texts from the application's language file, argument checks, exception reporting and the style interface.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace CommonUtils
{
    public interface IApplicationStyle
    {
        string CompanyName { get; }

        string ProductName { get; }

        string ApplicationDirectory { get; }
    }

    public class NationalItem
    {
        internal Dictionary<string, string> m_texts = new Dictionary<string, string>();

        public string Id { get; internal set; }

        public string Name { get; internal set; }
    }

    /// <summary>
    /// The language file holds &lt;Lang Id Name&gt; elements of &lt;Text Key&gt; texts.
    /// </summary>
    public static class National
    {
        public delegate void LanguageChanged(string langId);

        public static event LanguageChanged OnLanguageChanged;

        public static List<NationalItem> m_Langs = new List<NationalItem>();

        static Dictionary<string, string> s_texts = new Dictionary<string, string>();

        internal static void Load(string path)
        {
            m_Langs = XDocument.Load(path).Root.Elements("Lang").Select(lang => new NationalItem
            {
                Id = (string)lang.Attribute("Id"),
                Name = (string)lang.Attribute("Name"),
                m_texts = lang.Elements("Text").ToDictionary(t => (string)t.Attribute("Key"), t => t.Value)
            }).ToList();
            s_texts = m_Langs.Count > 0 ? m_Langs[0].m_texts : new Dictionary<string, string>();
        }

        /// <summary>
        /// The key itself when the current language has no text for it.
        /// </summary>
        public static string GetText(string key)
        {
            string text;
            return key != null && s_texts.TryGetValue(key, out text) ? text : key;
        }

        public static void SwitchLanguage(string id)
        {
            s_texts = m_Langs.First(l => l.Id == id).m_texts;
            if (OnLanguageChanged != null)
            {
                OnLanguageChanged(id);
            }
        }
    }

    public static class WpfNational
    {
        /// <summary>
        /// Walks the logical tree. An element's key is its string Tag, else its Content, Text or
        /// Title when that is a key of the language file (kept in Tag then); the element shows the
        /// key's text. Bound values are left alone.
        /// </summary>
        public static void SetTexts(DependencyObject root)
        {
            FrameworkElement element = root as FrameworkElement;
            DependencyProperty property = root is Window ? Window.TitleProperty
                : root is ContentControl ? ContentControl.ContentProperty
                : root is TextBlock ? TextBlock.TextProperty
                : null;
            if (element != null && property != null && !BindingOperations.IsDataBound(element, property))
            {
                string key = element.Tag as string;
                if (key == null)
                {
                    key = element.GetValue(property) as string;
                    if (key != null && element.Tag == null && National.GetText(key) != key)
                    {
                        element.Tag = key;
                    }
                }
                if (!string.IsNullOrEmpty(key))
                {
                    element.SetValue(property, National.GetText(key));
                }
            }
            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                DependencyObject dependencyChild = child as DependencyObject;
                if (dependencyChild != null)
                {
                    SetTexts(dependencyChild);
                }
            }
        }
    }

    public static class UnhandledException
    {
        public static void SetUnhandledException()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                System.Windows.Forms.MessageBox.Show(e.ExceptionObject.ToString(), "Unhandled exception");
        }
    }

    public class Utils
    {
        public class ParamDef
        {
            public ParamDef(string name, object value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }

            public object Value { get; private set; }
        }

        public static void CheckNullParameters(params ParamDef[] parameters)
        {
            foreach (ParamDef parameter in parameters)
            {
                if (parameter.Value == null)
                {
                    throw new ArgumentNullException(parameter.Name);
                }
            }
        }
    }
}
