using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Fenlato.UI.Framework.Converters
{
    /// <summary>
    /// A SolidColorBrush to its Color, and a Color back to a new SolidColorBrush.
    /// </summary>
    public class BrushToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as SolidColorBrush)?.Color ?? Colors.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Color color ? new SolidColorBrush(color) : null;
        }
    }
}
