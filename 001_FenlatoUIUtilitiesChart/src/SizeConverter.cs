/*
 * Multi-value converter that parses the first two bound values as doubles and returns the first
 * minus the second.
 */
using System.Windows;
using System.Windows.Data;

namespace Fenlato.UIUtilities.Chart
{
    class SizeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return double.Parse(values[0].ToString()) - double.Parse(values[1].ToString());
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way.
            throw new System.NotSupportedException();
        }
    }
}
