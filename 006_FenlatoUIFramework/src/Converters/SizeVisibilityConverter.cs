/*
 * Shows or collapses an element by comparing a container's actual size with its minimum or
 * maximum. It reads five bound values: [0] actual size, [1] minimum, [2] maximum, [3] orientation
 * and [4] a bool. A null array gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    public class SizeVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return Visibility.Collapsed;

            double containerSize = (double)values[0]; //ActualWidth or ActualHeight
            // An unset limit is written back into the values array as 0.0 so the double casts
            // succeed. An unset vertical maximum then counts as beyond only at a size of 0 or
            // less.
            if (values[1] == DependencyProperty.UnsetValue)
            {
                values[1] = 0.0;
            }
            if (values[2] == DependencyProperty.UnsetValue)
            {
                values[2] = 0.0;
            }
            double minContainerSize = (double)values[1]; //MinWidth or MinHeight
            double maxContainerSize = (double)values[2]; //MaxWidth or MaxHeight
            Orientation orientation = (Orientation)values[3];
            // When beyond, the element shows only if values[4] is false, and otherwise only if
            // values[4] is true. For example, horizontal with an actual size of 120, a minimum of
            // 200 and values[4] true gives Collapsed.
            bool invert = !(bool)values[4];

            bool isBeyondWidth = orientation == Orientation.Horizontal ? containerSize <= minContainerSize : containerSize <= maxContainerSize;

            if (isBeyondWidth)
                return invert ? Visibility.Visible : Visibility.Collapsed;
            return !invert ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
