/*
 * Draws horizontal tick labels into a private grid wrapped in a border. SetBounds stores the
 * visible range in _minimum and _maximum. drawLabels reads that range whenever Refresh is called
 * or the control is resized, so bounds must be set before refreshing. drawLabels picks a round
 * step from the range and the width, lists the tick values in range, formats them through the axis
 * model's LabelProvider when it has one, and places each label by its margins.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenlato.UIUtilities.Chart
{
    internal class XAxisControl: ContentControl
    {
        private Grid _grid = new Grid();
        public string AxisName;
        /// <summary>
        /// This is the visible range read by drawLabels, set through SetBounds; no tick labels are
        /// drawn unless _maximum is above _minimum.
        /// </summary>
        public double _minimum = 0;
        public double _maximum = 0;

        public XAxisControl(Axis axisBase)
        {
            Border border = new Border { Margin = new Thickness(0) };
            border.Child = _grid;
            AxisModel = axisBase;

            SizeChanged += XAxes_SizeChanged;

            AddChild(border);
        }

        public Axis AxisModel { get; set; }

        public void SetBounds(double min, double max)
        {
            _minimum = min;
            _maximum = max;
        }

        /// <summary>
        /// Only widens the model's MinValue and MaxValue; it never narrows them and leaves the
        /// drawn range unchanged.
        /// </summary>
        public void SetMinMax(double XMin, double XMax)
        {
            AxisModel.MinValue = Math.Min(XMin, AxisModel.MinValue);
            AxisModel.MaxValue = Math.Max(XMax, AxisModel.MaxValue);
        }

        public void Refresh()
        {
            drawLabels();
        }

        /// <summary>
        /// Every size change redraws, since the step and the label positions depend on ActualWidth.
        /// </summary>
        private void XAxes_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            drawLabels();
        }

        private void drawLabels()
        {
            _grid.Children.Clear();
            _grid.RowDefinitions.Clear();

            int braceRow = 0;

            if (AxisModel.ShowUnitBar)
            {
                _grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
                _grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });

                // With the unit bar shown, at the Bottom location the unit label goes in row 1;
                // tick labels get no row and stay in row 0.
                if (AxisModel.Location == AxisLocation.Bottom)
                    braceRow = 1;

                Label label1 = new Label()
                {
                    Content = AxisModel.Unit,
                    VerticalAlignment = AxisModel.UnitVerticalAlignment,
                    HorizontalAlignment = AxisModel.UnitHorizontalAlignment,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0, 0, 5, 0),
                    FontSize = AxisModel.FontSize,
                    FontStyle = AxisModel.FontStyle,
                    FontWeight = AxisModel.FontWeight,
                    Foreground = AxisModel.Color,
                };
                Grid.SetRow(label1, braceRow);
                _grid.Children.Add(label1);
            }

            List<KeyValuePair<string, double>> _labels = new List<KeyValuePair<string, double>>();

            // This is the count of 60-pixel slots; the step search ends with more than half this
            // many steps in delta.
            double width = ActualWidth / 60;

            double delta = _maximum - _minimum;
            if (delta <= 0) return;
            decimal axisStep = new decimal();
            // The start step is a power of ten; the cast truncates toward zero, so for delta below
            // 0.1 one extra decade is taken. Example: delta 250 gives step 100, and delta 0.05
            // gives 0.01.
            int exp = (int)Math.Log10(delta);
            axisStep = (decimal)(1 * Math.Pow(10, exp + (exp < 0 ? -1 : 0)));

            if (delta == 0 || axisStep == 0) return;
            int n = (int)((decimal)delta / axisStep);

            // Doubles the step while too many steps fit.
            while (n > width / 2)
            {
                axisStep = axisStep * 2;
                n = (int)((decimal)delta / axisStep);
            }
            // Shrinks the step until more than half the slots fit: it halves even steps and steps
            // up to 1, rounds other odd steps above 9 down to tens, and sets the rest to 2.
            // Example: width 10 and delta 250 go from 100 (n 2) to 50 (n 5) to 25 (n 10).
            while (n <= width / 2)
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
                // Repeated halving can underflow to zero, and dividing by it would throw.
                if (axisStep == 0)
                    return;
                n = (int)((decimal)delta / axisStep);
            }

            decimal label = new decimal();
            // For step 5 the first tick is min rounded up to a multiple of 5, then one step back.
            // For 0.5, 0.25 and 0.125 it is the integer part of min plus whole steps. Otherwise it
            // is min truncated by a power of ten taken from the step. Example: step 25 and min 13
            // start at 10.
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

            // Only values in [min, max) are kept. Example: with min 13 and max 263, 10 is skipped
            // and 35 through 260 are kept.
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
                // All labels share one cell; the left margin centers the text on its tick and is
                // clamped at 0.
                double pixels = (_labels[i].Value - _minimum) * ActualWidth / delta - formattedText.Width / 2;
                pixels = pixels < 0 ? 0 : pixels;
                double pixels2 = ActualWidth - pixels - formattedText.Width;
                // On overflow past the right edge, the right margin becomes 0 and the left margin
                // moves back by the overflow plus half the text width. Example: width 600, text 20
                // and left 585 give a right margin of -5, so left becomes 570.
                if (pixels2 < 0)
                {
                    pixels += pixels2 - formattedText.Width / 2;
                    pixels2 = 0;
                }
                label1.Margin = new Thickness(pixels, 0, pixels2, 0);
                _grid.Children.Add(label1);
            }
            this.EndInit();
        }
    }
}
