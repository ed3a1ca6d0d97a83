/*
 * Shows a collection of double ValueWrapper items as one comma-separated string. Null or any other
 * type gives an empty string, and converting back is not supported.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    public class ValueWrapperCollectionToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "";

            // An ObservableCollection<ValueWrapper<double>> or a subclass of it, such as the
            // AsyncObservableCollection of NumericCollectionEditorCB; anything else gives "".
            if (!(value is ObservableCollection<ValueWrapper<double>>))
                return "";

            // Each wrapped Value is formatted by its default ToString in the current culture and
            // joined with ", ", so 1.5 and 2 give "1.5, 2", and an empty collection gives "".
            var stringable = ((ObservableCollection<ValueWrapper<double>>)value).Cast<ValueWrapper<double>>().Select(valueWrapper => valueWrapper.Value);
            return String.Join(", ", stringable.ToArray());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
