using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    /// <summary>
    /// An integer property to a double, and back rounded to the property's type, given as the parameter.
    /// </summary>
    public class IntToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type type = parameter as Type ?? targetType;
            return System.Convert.ChangeType(Math.Round(System.Convert.ToDouble(value, culture)), type, culture);
        }
    }
}
