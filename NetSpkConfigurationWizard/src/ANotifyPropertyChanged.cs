/*
 * Base class for bindable objects: OnPropertyChanged raises PropertyChanged with the given
 * property name, and does nothing while no handler is attached.
 */
using System.ComponentModel;

namespace NetSpk.ConfigurationWizard
{
    public class ANotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
