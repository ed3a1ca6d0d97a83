/*
 * Converts the window's width in points into pixels for its Grid column. The same ratio as in
 * RangeSlider.calculateSizes is used, plus room for both size grips. Each value must arrive as a
 * boxed double, or the casts throw.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Fenlato.UI.Framework
{
    public class WindowWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double windowWidth = (double)values[0];
            double totalWidth = (double)values[1];
            double sizeGripWidth = (double)values[2];
            double pointCount = (double)values[3];
            // With width 30, total 434, grip 15 and count 100, the result is 30 × 400 / 100 + 30 =
            // 150 px.
            windowWidth = windowWidth * (totalWidth - 4 - (2 * sizeGripWidth)) / pointCount + 2 * sizeGripWidth;
            windowWidth = (windowWidth < 0) ? 0 : windowWidth;
            return new GridLength(windowWidth);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
