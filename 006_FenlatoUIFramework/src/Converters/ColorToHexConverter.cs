/*
 * Shows a Color or SolidColorBrush as a "#RRGGBB" string and parses such strings back into
 * whichever of the two types the target type asks for. Alpha is dropped both ways: Convert writes
 * only red, green and blue, and ConvertBack always builds a fully opaque color.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Fenlato.UI.Framework.Converters
{
    public class ColorToHexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "#000000";

            // Each channel becomes two uppercase hex digits, so R=255, G=128, B=0 gives "#FF8000".
            if (value is Color)
            {
                // Convert color to hex string
                return "#" + ((Color)value).R.ToString("X2") + ((Color)value).G.ToString("X2") + ((Color)value).B.ToString("X2");
            }
            else if (value is SolidColorBrush)
            {
                Color color = ((SolidColorBrush)value).Color;
                return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
            }
            else
                return "#000000";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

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

            // Any other length, or a target type other than Color or SolidColorBrush, returns
            // null.
            if (targetType == typeof(Color))
            {
                return Color.FromArgb(255, R, G, B);
            }
            else if (targetType == typeof(SolidColorBrush))
            {
                return new SolidColorBrush(Color.FromArgb(255, R, G, B));
            }
            else
                return null;
        }
    }
}
