using System.Windows;
using Wrapper;
using CommonUtils;
using NetSpk.ConfigurationWizard.Xml;

namespace NetSpk.ConfigurationWizard
{
    //////////////////////////////////////////////////////////////////////
    public partial class App : Application
    {
    }
}
