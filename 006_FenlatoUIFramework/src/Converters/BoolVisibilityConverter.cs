/*
 * Turns a bool into a Visibility, where the converter parameter is the visibility used for true
 * and also decides the result for false; converting back always yields null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    public class BoolVisibilityConverter : IValueConverter
    {
        private Visibility _nonVisibleType = Visibility.Hidden;
        public Visibility NonVisibleType
        {
            get => _nonVisibleType;
            set => _nonVisibleType = value;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
                parameter = Visibility.Visible;

            Visibility param = (Visibility)parameter;

            // Visibility.Visible has value 0, so with the default parameter a false or null value
            // gives NonVisibleType, which is Hidden unless set. With Collapsed as the parameter
            // the mapping flips: true gives Collapsed, and false or null gives Visible.
            Visibility nonVisibleObjectVisibility = (byte)(param) == 0 ? NonVisibleType : Visibility.Visible;

            if (value == null)
                return nonVisibleObjectVisibility;

            if (((bool)value))
                return param;

            return nonVisibleObjectVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
