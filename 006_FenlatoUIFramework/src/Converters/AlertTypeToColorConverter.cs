/*
 * Maps an AlertType to a SolidColorBrush for alert styling, and the TargetProperty setting chooses
 * between a background fill and a text color. Convert builds a new brush on every call. Null, a
 * non-AlertType value, or a member without its own case gives a transparent brush, and ConvertBack
 * is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Fenlato.UI.Framework.Converters
{
    public class AlertTypeToColorConverter : IValueConverter
    {
        /// <summary>
        /// Defaults to Background. Any other value switches every case to the text color, which is
        /// black for info and warning and white for error.
        /// </summary>
        public AlertColorTargetProperty TargetProperty { get => _targetProperty; set => _targetProperty = value; }
        private AlertColorTargetProperty _targetProperty = AlertColorTargetProperty.Background;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return new SolidColorBrush(Colors.Transparent);

            if (!(value is AlertType))
                return new SolidColorBrush(Colors.Transparent);

            switch ((AlertType)value)
            {
                case AlertType.info:
                    if (_targetProperty == AlertColorTargetProperty.Background)
                        return new SolidColorBrush(Color.FromRgb(150, 170, 255));
                    else
                        return new SolidColorBrush(Color.FromRgb(0, 0, 0));
                
                case AlertType.warning:
                    if (_targetProperty == AlertColorTargetProperty.Background)
                        return new SolidColorBrush(Color.FromRgb(255, 190, 155));
                    else
                        return new SolidColorBrush(Color.FromRgb(0, 0, 0));
                
                case AlertType.error:
                    if (_targetProperty == AlertColorTargetProperty.Background)
                        return new SolidColorBrush(Color.FromRgb(255, 50, 50));
                    else
                        return new SolidColorBrush(Color.FromRgb(255, 255, 255));
                
                // Both branches return transparent, so an AlertType member without its own case
                // draws nothing, whichever property is targeted.
                default:
                    if (_targetProperty == AlertColorTargetProperty.Background)
                        return new SolidColorBrush(Colors.Transparent);
                    else
                        return new SolidColorBrush(Colors.Transparent);
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
