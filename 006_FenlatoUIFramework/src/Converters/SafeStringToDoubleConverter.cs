using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    public class SafeStringToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert the double value to a string for edit state
            return value?.ToString() ?? "0";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert the string back to a double for binding back to the source
            string strValue = value as string;
            double result;

            // Parsing uses the current culture, not the binding culture; null, non-strings and
            // unparsable text all become 0.0 rather than a binding error.
            if (strValue != null && double.TryParse(strValue, out result))
            {
                return result;
            }
            else
            {
                // Returning 0 as a fallback
                return 0.0;
            }
        }
    }
}
