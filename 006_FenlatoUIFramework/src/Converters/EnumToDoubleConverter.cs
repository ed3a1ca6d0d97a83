/*
 * Converts an enum value to a double and back, with the converter parameter carrying the enum Type
 * that both directions check.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    public class EnumToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // The value's runtime type must equal the parameter exactly, so a null parameter or a
            // different enum type gives null.
            if (value.GetType() != (Type)parameter)
            {
                return null;
            }

            // Converted through the enum's underlying value, whatever its integral type.
            return System.Convert.ToDouble(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Invalid input, meaning a missing or non-enum parameter or a null or non-double
            // value, returns the int 0 rather than an enum member.
            if (parameter == null)
                return 0;

            if (!((Type)parameter).IsEnum)
                return 0;

            if (value == null)
                return 0;

            if (!(value is double))
                return 0;

            // The cast truncates toward zero, so 2.9 selects the member whose value is 2, and -0.5
            // selects the member whose value is 0.
            int number = (int)(double)value;

            var values = Enum.GetValues((Type)parameter).Cast<object>().Select(v => System.Convert.ToInt32(v)).ToList();
            var names = Enum.GetNames((Type)parameter).ToList();

            // Values and names are paired by position; a number matching no member leaves the
            // source as it is.
            int index = values.IndexOf(number);
            if (index < 0)
                return Binding.DoNothing;

            object enumObject = Enum.Parse((Type)parameter, names[index]);

            return enumObject;
        }
    }
}
