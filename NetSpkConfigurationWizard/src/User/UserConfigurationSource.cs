/*
 * A DbWpfCommonSource subclass that only passes its view to the base constructor.
 */
using System.Windows;
using Wrapper;

namespace NetSpk.ConfigurationWizard.User
{
    public class UserConfigurationSource : DbWpfCommonSource
    {
        public UserConfigurationSource (DbWpfView view)
            : base (view)
        {
        }
    }
}
