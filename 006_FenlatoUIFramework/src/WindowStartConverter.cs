/*
 * Converts four bound values into the pixel length of the space before the window. values[0] is
 * WindowStart, values[1] plays the role ActualWidth has in RangeSlider.calculateSizes, values[2]
 * is SizeGripWidth and values[3] is PointCount.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Fenlato.UI.Framework
{
    public class WindowStartConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {


            double windowStart = (double)values[0];
            double windowWidth = (double)values[1];
            double sizeGripWidth = (double)values[2];
            double pointCount = (double)values[3];

            // Uses the same pixels-per-point ratio as the slider. With start 10, values[1] 434,
            // grip 15 and count 100, the result is 10 × 400 / 100 = 40 px.
            double newWindowLength = windowStart * (windowWidth - (2 * sizeGripWidth) - 4) / pointCount;
            newWindowLength = (newWindowLength < 0) ? 0 : newWindowLength;
            return new GridLength(newWindowLength);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding can only run one way.
            throw new NotSupportedException();
        }
    }
}
