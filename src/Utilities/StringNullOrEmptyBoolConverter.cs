using System;
using System.Globalization;
using Xamarin.Forms;

namespace VallaRel.Utilities
{
    /// <summary>
    /// True when the bound string is neither null nor empty, e.g. to hide a label without text.
    /// </summary>
    public class StringNullOrEmptyBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
