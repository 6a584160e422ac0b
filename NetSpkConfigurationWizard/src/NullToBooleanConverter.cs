/*
 * Binding converter that turns any non-null value into true and null into false; ConvertBack
 * returns the incoming value unchanged, not a reconstructed object.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace NetSpk.ConfigurationWizard
{
    public class NullToBooleanConverter : IValueConverter
    {        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null;
        }

        /// <summary>
        /// Does not turn a bool back into an object; the value passed in is simply handed back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
