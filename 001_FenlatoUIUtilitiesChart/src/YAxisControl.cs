/*
 * Draws vertical tick labels into a private grid wrapped in a border, with an optional rotated
 * unit label in its own column. SetBounds stores the range, and drawLabels reads it on Refresh or
 * when the height changes. The step search and the first-tick rules match XAxisControl.drawLabels
 * but use ActualHeight. Labels are placed by top and bottom margins measured from the bottom edge.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenlato.UIUtilities.Chart
{
    internal class YAxisControl : ContentControl
    {
        public string AxisName;
        private Grid _grid = new Grid();

        /// <summary>
        /// This is the visible range used for drawing; if _maximum is not above _minimum, the grid
        /// stays empty.
        /// </summary>
        public double _minimum = 0;
        public double _maximum = 0;

        public YAxisControl(Axis axisBase)
        {
            Border border = new Border { Margin = new Thickness(0) };
            border.Child = _grid;
            AxisModel = axisBase;

            SizeChanged += YAxes_SizeChanged;

            AddChild(border);
        }

        public Axis AxisModel { get; set; }

        public void SetBounds(double min, double max)
        {
            _minimum = min;
            _maximum = max;
        }

        /// <summary>
        /// Only widens the model's MinValue and MaxValue; the drawn range is whatever SetBounds
        /// last stored.
        /// </summary>
        public void SetMinMax(double YMin, double YMax)
        {
            AxisModel.MinValue = Math.Min(YMin, AxisModel.MinValue);
            AxisModel.MaxValue = Math.Max(YMax, AxisModel.MaxValue);
        }

        public void Refresh()
        {
            drawLabels();
        }

        private void YAxes_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Label positions depend only on ActualHeight, so a change in width alone is ignored.
            if (e.NewSize.Height == e.PreviousSize.Height)//no need to change
                return;
            drawLabels();
        }

        private void drawLabels()
        {
            _grid.Children.Clear();
            _grid.ColumnDefinitions.Clear();
            // This is the count of 60-pixel slots along the axis. Example: 300 pixels gives 5, so
            // the search ends with at least 3 steps.
            double height = ActualHeight / 60;
            double delta = _maximum - _minimum;
            // This return comes before the unit label is added, so a zero or reversed range also
            // clears the unit.
            if (delta <= 0) return;

            int braceColumn = 0;
            int axisColumn = 0;
            if (AxisModel.ShowUnitBar)
            {
                _grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
                _grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });

                // At the Left location the unit goes in column 0 and the ticks in column 1; at any
                // other location the columns swap.
                if (AxisModel.Location == AxisLocation.Left)
                    braceColumn = 1;
                else
                    axisColumn = 1;

                Label label1 = new Label()
                {
                    Content = AxisModel.Unit,
                    LayoutTransform = new RotateTransform(270),
                    VerticalAlignment = AxisModel.UnitVerticalAlignment,
                    HorizontalAlignment = AxisModel.UnitHorizontalAlignment,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0, 0, 5, 0),
                    FontSize = AxisModel.FontSize,
                    FontStyle = AxisModel.FontStyle,
                    FontWeight = AxisModel.FontWeight,
                    Foreground = AxisModel.Color
                };
                Grid.SetColumn(label1, axisColumn);
                _grid.Children.Add(label1);
            }
            List<KeyValuePair<string, double>> _labels = new List<KeyValuePair<string, double>>();

            decimal axisStep = new decimal();
            int exp = (int)Math.Log10(delta);
            // Example: delta 40 gives exp 1 and step 10; delta 0.004 gives exp -2 and step 0.001.
            axisStep = (decimal)(1 * Math.Pow(10, exp + (exp < 0 ? -1 : 0)));

            if (delta == 0 || axisStep == 0) return;
            int n = (int)((decimal)delta / axisStep);

            //Calculating distance between two neighboring values on axis! 
            if (axisStep < 0.00000000009m) return;
            // Very small steps stop drawing before the search starts. After that, the step doubles
            // while more than half the slots' worth of steps fit.
            while (n > height / 2)
            {
                axisStep = axisStep * 2;
                n = (int)((decimal)delta / axisStep);
            }
            // Example: with height 300 and delta 40, step 10 gives n 4 and doubles to 20 (n 2).
            // Since 2 does not exceed 2.5, 20 is even and halves back to 10, which ends the
            // search.
            while (n <= height / 2)
            {
                if (axisStep <= 1)
                    axisStep = axisStep / 2;
                else
                {
                    if (axisStep % 2 == 0)
                        axisStep = axisStep / 2;
                    else
                    {
                        if (axisStep > 9)
                            axisStep = (((long)axisStep) / 10) * 10;
                        else
                            axisStep = 2;
                    }
                }
                n = (int)((decimal)delta / axisStep);
            }

            // This is checked again because halving steps of 1 or less can make them very small.
            if (axisStep < 0.00000000009m) return;
            decimal label = new decimal();
            // Example: for step 10 the exponent is (int)log10(10) - 1 + 1 = 1, so a min of 3
            // starts at 0.
            if (axisStep == 5)
            {
                label = (decimal)((((long)_minimum + 4) / 5) * 5);
                label -= 5;
            }
            else if (axisStep == 0.5m ||
                axisStep == 0.25m ||
                axisStep == 0.125m)
            {
                int i = (int)((_minimum - (long)_minimum) / (double)axisStep);
                label = (long)_minimum + (decimal)i * axisStep;
            }
            else
                label = (long)(_minimum / Math.Pow(10, ((int)Math.Log10((double)axisStep) - 1 + (axisStep >= 1 ? 1 : 0)))) * (decimal)Math.Pow(10, ((int)Math.Log10((double)axisStep) - 1 + (axisStep >= 1 ? 1 : 0)));

            // Keeps the values from min up to, but not including, max. Example: with min 3 and max
            // 43 the kept values are 10, 20, 30 and 40.
            while (label < (decimal)_maximum)
            {
                if (label >= (decimal)_minimum)
                {
                    string l = AxisModel.LabelProvider != null ? AxisModel.LabelProvider.GetLabel((double)label) : label.ToString();
                    _labels.Add(new KeyValuePair<string, double>(l, (double)label));
                }
                label += axisStep;
            }

            this.BeginInit();
            for (int i = 0; i < _labels.Count; i++)
            {
                Label label1 = new Label();
                label1.Style = null;
                if (AxisModel.FontFamily != null)
                    label1.FontFamily = AxisModel.FontFamily;
                label1.FontSize = AxisModel.FontSize;
                label1.FontWeight = AxisModel.FontWeight;
                label1.FontStretch = FontStretch;
                label1.FontStyle = AxisModel.FontStyle;
                label1.Foreground = AxisModel.Color;
                label1.Content = _labels[i].Key;
                label1.Padding = new Thickness(0);

                var typeface = new Typeface(label1.FontFamily, label1.FontStyle, label1.FontWeight, FontStretch);
                var formattedText = new FormattedText(_labels[i].Key, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, AxisModel.FontSize, AxisModel.Color);
                // This is the tick's distance from the bottom edge, clamped to 0 and kept at least
                // half a text height below the top.
                double pixels = (_labels[i].Value - _minimum) * ActualHeight / delta;
                pixels = pixels < 0 ? 0 : pixels;
                if (pixels + formattedText.Height / 2 > ActualHeight)
                {
                    pixels = ActualHeight - formattedText.Height / 2;
                }
                // The margins center the text on that distance: the top margin is the height minus
                // the distance minus half the text height, and the bottom margin is the distance
                // minus half the text height.
                label1.Margin = new Thickness(0, ActualHeight - pixels - formattedText.Height / 2, 5, pixels - formattedText.Height / 2);
                Grid.SetColumn(label1, braceColumn);
                _grid.Children.Add(label1);
            }
            this.EndInit();
        }
    }
}
