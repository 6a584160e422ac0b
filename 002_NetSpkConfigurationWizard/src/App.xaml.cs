using System.Windows;
using Wrapper;
using CommonUtils;
using NetSpk.ConfigurationWizard.Xml;
using NetSpk.Shared.Constants;

namespace NetSpk.ConfigurationWizard
{
    //////////////////////////////////////////////////////////////////////
    public partial class App : Application
    {
    }
}
