/*
 * Decides an element's visibility from up to seven bound values: [0] IsContainer, [1]
 * IsArgsNormal, [2] orientation, [3] minimum size, [4] maximum size, [5] actual size and [6]
 * isInArgsMax. A slot holding the wrong type keeps its default instead of throwing, and converting
 * back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Fenlato.UI.Framework.Converters
{
    public class ContainerVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0)
                return Visibility.Visible;

            bool IsContainer = false;
            if (values[0] is bool)
                IsContainer = (bool)values[0];

            bool IsArgsNormal = false;
            if (values.Length > 1)
                if (values[1] is bool)
                    IsArgsNormal = (bool)values[1];

            // Outside a container, or with fewer than seven values, only IsArgsNormal counts: true
            // collapses the element and false shows it.
            if (!IsContainer)
            {
                return IsArgsNormal ? Visibility.Collapsed : Visibility.Visible;
            }

            if (values.Length < 7)
            {
                return IsArgsNormal ? Visibility.Collapsed : Visibility.Visible;
            }

            Orientation containerOrientation = Orientation.Horizontal;
            if (values[2] is Orientation)
                containerOrientation = (Orientation)values[2];

            // Missing limits default to double.MaxValue, so the size test below is true for any
            // actual size up to that limit.
            double containerMinSize = double.MaxValue;
            if (values[3] is double)
                containerMinSize = (double)values[3];

            double containerMaxSize = double.MaxValue;
            if (values[4] is double)
                containerMaxSize = (double)values[4];

            double containerActualSize = 0.0;
            if (values[5] is double)
                containerActualSize = (double)values[5];

            bool isInArgsMax = false;
            if (values[6] is bool)
                isInArgsMax = (bool)values[6];

            // Horizontal compares the actual size with the minimum, and vertical compares it with
            // the maximum. For example, horizontal with a minimum of 300 and an actual size of 250
            // counts as beyond.
            bool isBeyondWidth = containerOrientation == Orientation.Horizontal ? containerActualSize <= containerMinSize : containerActualSize <= containerMaxSize;

            // When beyond, the element shows only if IsArgsNormal and isInArgsMax are both false.
            // Otherwise it shows only if IsArgsNormal is true and isInArgsMax is false, so
            // isInArgsMax true always collapses it here.
            if (isBeyondWidth)
                return !(IsArgsNormal || isInArgsMax) ? Visibility.Visible : Visibility.Collapsed;
            return !(!IsArgsNormal || isInArgsMax) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
