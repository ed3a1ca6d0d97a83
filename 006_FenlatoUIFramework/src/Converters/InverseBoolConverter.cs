/*
 * Inverts a bool in both directions; anything that is not the bool true, null or another type
 * included, gives true, so null converts to true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    /// <summary>
    /// A bool to its opposite, both ways.
    /// </summary>
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
