/*
 * Returns the Effect passed to the constructor when the bound value is true, and null for false,
 * null or any non-bool value, so every element bound through one converter shares the same Effect
 * instance; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Effects;

namespace Fenlato.UI.Framework.Converters
{
    public class BoolToEffectConverter : IValueConverter
    {
        private readonly Effect _effect;

        public BoolToEffectConverter(Effect effect)
        {
            _effect = effect;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? _effect : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
