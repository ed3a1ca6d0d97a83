/*
 * Displays any bound value through its ToString, with null shown as an empty string. ConvertBack
 * parses the edited text into the Type passed as the converter parameter: string, int, double,
 * Color or SolidColorBrush. Any other type, a null parameter or value, or a non-string value
 * returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Fenlato.UI.Framework.Converters
{
    public class PropertyValueToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "";

            return (string)value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
                return null;
            if (value == null)
                return null;
            if (!(value is string))
                return null;

            if ((Type)parameter == typeof(string))
            {
                return (string)value;
            }

            else if ((Type)parameter == typeof(int))
            {
                // Int32.Parse and Double.Parse throw on text they cannot read, such as "abc", or
                // "1.5" for int, and they use the current culture rather than the culture
                // argument.
                return Int32.Parse((string)value);
            }

            else if ((Type)parameter == typeof(double))
            {
                return Double.Parse((string)value);
            }

            else if ((Type)parameter == typeof(Color) || (Type)parameter == typeof(SolidColorBrush))
            {
                byte R, G, B;

                string hex = (string)value;
                // Convert hex to color
                if (hex.Length == 9) // If ARGB
                {
                    R = System.Convert.ToByte(hex.Substring(3, 2), 16);
                    G = System.Convert.ToByte(hex.Substring(5, 2), 16);
                    B = System.Convert.ToByte(hex.Substring(7, 2), 16);
                }
                else if (hex.Length == 7) // if RGB
                {
                    R = System.Convert.ToByte(hex.Substring(1, 2), 16);
                    G = System.Convert.ToByte(hex.Substring(3, 2), 16);
                    B = System.Convert.ToByte(hex.Substring(5, 2), 16);
                }
                else
                {
                    return null;
                }

                if ((Type)parameter == typeof(Color))
                    return Color.FromArgb(255, R, G, B);
                else
                    return new SolidColorBrush(Color.FromArgb(255, R, G, B));
            }

            return null;
        }
    }
}
