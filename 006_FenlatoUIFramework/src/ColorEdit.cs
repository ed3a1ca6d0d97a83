/*
 * Lets the user pick a colour with a vertical hue bar and a square palette, and keeps
 * SelectedColor and its R, G and B byte properties in step. OnApplyTemplate finds the named
 * template parts, builds the hue gradient and wires the mouse handlers. A press or drag on the bar
 * sets _selectedSpectrumColor. A press or drag on the palette blends that hue with white across X
 * and with black down Y to set SelectedColor. Going the other way, a SelectedColor set from
 * outside, or a size change, runs placeMarkers, which converts the colour to HSV and moves both
 * markers. The flags _isSelecting and _movingOnSpectrum, shared by the handlers, stop these two
 * directions from feeding back into each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Fenlato.UI.Framework
{
    public class ColorEdit : Control, INotifyPropertyChanged
    {
        public static DependencyProperty SelectedColorProperty;
        public static DependencyProperty SelectedColorRProperty;
        public static DependencyProperty SelectedColorGProperty;
        public static DependencyProperty SelectedColorBProperty;
        public static DependencyProperty ColorEditForeBrushProperty;
        public static DependencyProperty ColorEditBackgroundBrushProperty;

        /// <summary>
        /// Template parts looked up by name in OnApplyTemplate; they stay null until a template has
        /// been applied.
        /// </summary>
        private Rectangle _spectrumDisplay = null;
        private Border _paletteColor = null;
        private Border _palette = null;
        private System.Windows.Shapes.Path _spectrumSelector = null;
        private Border _colorSelectorBlack = null;
        private Border _colorSelectorWhite = null;

        /// <summary>
        /// True while a palette press or drag is choosing the colour; while it is set,
        /// selectedColorChannelChanged ignores channel changes and selectedColorChanged skips
        /// placeMarkers.
        /// </summary>
        private bool _isSelecting = false;
        /// <summary>
        /// True between a press and a release on the hue bar; while it is set, placeMarkers does
        /// nothing and SelectSpectrumColor re-picks the colour under the palette marker.
        /// </summary>
        private bool _movingOnSpectrum = false;
        /// <summary>
        /// The full-saturation, full-brightness hue last picked on the bar; getColorFromPoint uses
        /// it as the palette's top-right colour.
        /// </summary>
        private Color _selectedSpectrumColor = new Color();
        /// <summary>
        /// The seven gradient colours from GenerateHsvSpectrum, filled by CreateSpectrum;
        /// SelectSpectrumColor indexes into it, so CreateSpectrum has to run first.
        /// </summary>
        private List<System.Windows.Media.Color> colorsList;

        ////PropertyChangedのイベント
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Points the default style key at this type, so the theme style supplies the template with
        /// the named parts. SelectedColor and the three channels get change callbacks; the two
        /// brushes get none.
        /// </summary>
        static ColorEdit()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorEdit),
                new FrameworkPropertyMetadata(typeof(ColorEdit)));

            SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorEdit),
                new PropertyMetadata(selectedColorChanged));
            SelectedColorRProperty = DependencyProperty.Register("SelectedColorR", typeof(byte), typeof(ColorEdit),
                new PropertyMetadata(selectedColorChannelChanged));
            // All three channel properties share selectedColorChannelChanged, which rebuilds
            // SelectedColor from R, G and B together.
            SelectedColorGProperty = DependencyProperty.Register("SelectedColorG", typeof(byte), typeof(ColorEdit),
                new PropertyMetadata(selectedColorChannelChanged));
            SelectedColorBProperty = DependencyProperty.Register("SelectedColorB", typeof(byte), typeof(ColorEdit),
                new PropertyMetadata(selectedColorChannelChanged));

            ColorEditForeBrushProperty = DependencyProperty.Register("ColorEditForeBrush", typeof(Brush),
                typeof(ColorEdit));
            ColorEditBackgroundBrushProperty = DependencyProperty.Register("ColorEditBackgroundBrush", typeof(Brush),
                typeof(ColorEdit));
        }

        private SolidColorBrush _colorSelectorBackground = new SolidColorBrush(Colors.Transparent);

        public ColorEdit()
        {
            // Removing before adding keeps the handler attached only once.
            SizeChanged -= ColorEdit_SizeChanged;
            SizeChanged += ColorEdit_SizeChanged;
        }

        private void ColorEdit_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Marker positions are pixels scaled from ActualWidth and ActualHeight, so they are
            // recomputed from the current colour whenever the size changes.
            placeMarkers();
        }

    
        private static void selectedColorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var colorEdit = sender as ColorEdit;
            // Each channel write goes back through selectedColorChannelChanged. That callback does
            // nothing while _isSelecting is set, which it is for these writes, so the colour is
            // not rebuilt from half-updated channels.
            bool selecting = colorEdit._isSelecting;
            colorEdit._isSelecting = true;
            colorEdit.SetValue(SelectedColorRProperty, ((Color)e.NewValue).R);
            colorEdit.SetValue(SelectedColorGProperty, ((Color)e.NewValue).G);
            colorEdit.SetValue(SelectedColorBProperty, ((Color)e.NewValue).B);
            colorEdit._isSelecting = selecting;

            // Only a palette press or drag leaves _isSelecting true here, and it returns before
            // placeMarkers so the markers stay where the mouse put them instead of being rebuilt
            // from the colour.
            if (colorEdit._isSelecting)
            {
                colorEdit.SetValue(SelectedColorRProperty, ((Color)e.NewValue).R);
                colorEdit.SetValue(SelectedColorGProperty, ((Color)e.NewValue).G);
                colorEdit.SetValue(SelectedColorBProperty, ((Color)e.NewValue).B);
                return;
            }

            // A SelectedColor set from code or a binding moves both markers to match it.
            colorEdit.placeMarkers();
        }
        
        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// Builds the colour from the current three channels. Color.FromRgb gives alpha 255, so
        /// editing G to 128 on (10,20,30) yields an opaque (10,128,30).
        /// </summary>
        private static void selectedColorChannelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender as ColorEdit)._isSelecting)
                (sender as ColorEdit).SetValue(SelectedColorProperty,
                    Color.FromRgb((sender as ColorEdit).SelectedColorR, (sender as ColorEdit).SelectedColorG, (sender as ColorEdit).SelectedColorB));
        }

        public byte SelectedColorR
        {
            get { return (byte)GetValue(SelectedColorRProperty); }
            set { SetValue(SelectedColorRProperty, value); }
        }

        public byte SelectedColorG
        {
            get { return (byte)GetValue(SelectedColorGProperty); }
            set { SetValue(SelectedColorGProperty, value); }
        }

        public byte SelectedColorB
        {
            get { return (byte)GetValue(SelectedColorBProperty); }
            set { SetValue(SelectedColorBProperty, value); }
        }

        public Brush ColorEditForeBrush
        {
            get { return (Brush)GetValue(ColorEditForeBrushProperty); }
            set { SetValue(ColorEditForeBrushProperty, value); }
        }

        public Brush ColorEditBackgroundBrush
        {
            get { return (Brush)GetValue(ColorEditBackgroundBrushProperty); }
            set { SetValue(ColorEditBackgroundBrushProperty, value); }
        }

        /// <summary>
        /// Unhooks the handlers from the previous template's parts before looking up the new ones,
        /// so a re-applied template leaves nothing wired to discarded elements.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (_spectrumDisplay != null)
            {
                _spectrumDisplay.MouseLeftButtonDown -= _spectrumDisplay_MouseLeftButtonDown;
                _spectrumDisplay.MouseMove -= _spectrumDisplay_MouseMove;
                _spectrumDisplay.MouseLeftButtonUp -= _spectrumDisplay_MouseLeftButtonUp;
            }

            if (_palette != null)
            {
                _palette.MouseLeftButtonDown -= _palette_MouseLeftButtonDown;
                _palette.MouseMove -= _palette_MouseMove;
                _palette.MouseLeftButtonUp -= _palette_MouseLeftButtonUp;
            }


            base.OnApplyTemplate();

            // The template must supply _spectrumDisplay and _palette with these types, since both
            // are dereferenced at once.
            _spectrumDisplay = GetTemplateChild("_spectrumDisplay") as Rectangle;
            _spectrumDisplay.MouseLeftButtonDown -= _spectrumDisplay_MouseLeftButtonDown;
            _spectrumDisplay.MouseLeftButtonDown += _spectrumDisplay_MouseLeftButtonDown;
            _spectrumDisplay.MouseMove -= _spectrumDisplay_MouseMove;
            _spectrumDisplay.MouseMove += _spectrumDisplay_MouseMove;
            _spectrumDisplay.MouseLeftButtonUp -= _spectrumDisplay_MouseLeftButtonUp;
            _spectrumDisplay.MouseLeftButtonUp += _spectrumDisplay_MouseLeftButtonUp;
            _spectrumSelector = GetTemplateChild("_spectrumSelector") as System.Windows.Shapes.Path;
            // Runs after _spectrumDisplay is found so the gradient can become its Fill; it also
            // fills colorsList.
            CreateSpectrum();

            _paletteColor = GetTemplateChild("_paletteColor") as Border;
            _palette = GetTemplateChild("_palette") as Border;
            _palette.MouseLeftButtonDown -= _palette_MouseLeftButtonDown;
            _palette.MouseLeftButtonDown += _palette_MouseLeftButtonDown;
            _palette.MouseMove -= _palette_MouseMove;
            _palette.MouseMove += _palette_MouseMove;
            _palette.MouseLeftButtonUp -= _palette_MouseLeftButtonUp;
            _palette.MouseLeftButtonUp += _palette_MouseLeftButtonUp;

            _colorSelectorBlack = GetTemplateChild("_colorSelectorBlack") as Border;
            _colorSelectorWhite = GetTemplateChild("_colorSelectorWhite") as Border;
        }

        /// <summary>
        /// Releasing capture ends the drag; a release point outside the palette is clamped by
        /// getColorFromPoint and moveColorSelector.
        /// </summary>
        private void _palette_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as FrameworkElement).ReleaseMouseCapture();

            var p = e.GetPosition(_palette);
            // Cleared after the final set, so the markers stay at the release point.
            setSelectedColor(p);
            _isSelecting = false;
        }

        private void _palette_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a drag that began on the palette, which then holds the capture, selects.
            if (e.LeftButton == MouseButtonState.Pressed && _palette.IsMouseCaptured)
            {
                _isSelecting = true;
                var p = e.GetPosition(_palette);
                setSelectedColor(p);
            }
        }

        private void _palette_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (sender as FrameworkElement).CaptureMouse();
            _isSelecting = true;
            var p = e.GetPosition(_palette);
            setSelectedColor(p);
        }

        /// <summary>
        /// Clamps the point to the palette, then sets the top-left corners of the two marker
        /// borders 5 and 4 pixels up and left of it. SelectSpectrumColor adds 5 back to the black
        /// marker's Margin to recover this point.
        /// </summary>
        private void moveColorSelector(Point p)
        {
            if (_palette != null)
            {
                if (p.X > _palette.ActualWidth)
                    p.X = _palette.ActualWidth;
                if (p.X < 0)
                    p.X = 0;
                if (p.Y > _palette.ActualHeight)
                    p.Y = _palette.ActualHeight;
                if (p.Y < 0)
                    p.Y = 0;
            }

            if (_colorSelectorBlack != null
                && _colorSelectorWhite != null)
            {
                _colorSelectorBlack.Margin = new Thickness(p.X - 5, p.Y - 5, 0, 0);
                _colorSelectorWhite.Margin = new Thickness(p.X - 4, p.Y - 4, 0, 0);
            }
        }

        /// <summary>
        /// Treats the palette as white at the top left, the chosen hue at the top right and black
        /// along the bottom. X moves each channel from 255 toward the hue, then Y scales that down
        /// to 0. For hue (255,0,0) on a 100 by 100 palette at (50,50), G and B become 0 + 50 × 2.55
        /// = 127.5, cast to 127; then R = 255 − 127.5 → 127 and G = B = 127 − 50 × 1.27 → 63,
        /// giving (127,63,63).
        /// </summary>
        private Color getColorFromPoint(Point p)
        {
            if (p.X > _palette.ActualWidth)
                p.X = _palette.ActualWidth;
            if (p.X < 0)
                p.X = 0;
            if (p.Y > _palette.ActualHeight)
                p.Y = _palette.ActualHeight;
            if (p.Y < 0)
                p.Y = 0;

            byte r = _selectedSpectrumColor.R;
            byte g = _selectedSpectrumColor.G;
            byte b = _selectedSpectrumColor.B;

            double w = _palette.ActualWidth;
            double h = _palette.ActualHeight;

            double dr = (255 - r) / w;
            double dg = (255 - g) / w;
            double db = (255 - b) / w;

            r = (byte)(r + (w - p.X) * dr);
            g = (byte)(g + (w - p.X) * dg);
            b = (byte)(b + (w - p.X) * db);

            // The step uses the already whitened value, so each channel falls linearly to exactly
            // 0 at the bottom edge.
            double hr = r / h;
            double hg = g / h;
            double hb = b / h;

            var R = (byte)(r - p.Y * hr);
            var G = (byte)(g - p.Y * hg);
            var B = (byte)(b - p.Y * hb);

            return Color.FromRgb(R, G, B);
        }

        private void setSelectedColor(Point p)
        {
            // Forces alpha to 255 and sets SelectedColor, which runs selectedColorChanged, then
            // moves the palette marker to the point.
            Color c = getColorFromPoint(p);

            SetValue(SelectedColorProperty, Color.FromArgb(255, c.R, c.G, c.B));
            moveColorSelector(p);
        }

        private void _spectrumDisplay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (sender as FrameworkElement).CaptureMouse();
            // Set before picking, so SelectSpectrumColor also updates SelectedColor and
            // placeMarkers stays out of the way for the whole drag.
            _movingOnSpectrum = true;
            var p = e.GetPosition((System.Windows.IInputElement)sender);
            SelectSpectrumColor(p);
        }

        private void _spectrumDisplay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _movingOnSpectrum = false;
            (sender as FrameworkElement).ReleaseMouseCapture();
        }

        private void _spectrumDisplay_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var p = e.GetPosition((System.Windows.IInputElement)sender);
                SelectSpectrumColor(p);
            }
        }

        private void CreateSpectrum()
        {
            // Builds a top-to-bottom gradient from the seven colours, spaced 1/6 apart: red at the
            // top, then yellow, green, cyan, blue and magenta, and red again at the bottom.
            LinearGradientBrush linBrush = new LinearGradientBrush();
            linBrush.StartPoint = new Point(0.5, 0);
            linBrush.EndPoint = new Point(0.5, 1);
            linBrush.ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation;

            // Create linear gradient
            colorsList = GenerateHsvSpectrum();
            double stopPad = 1.0 / ((colorsList.Count) - 1);

            int i = 0;
            for (; i < colorsList.Count; i++)
                linBrush.GradientStops.Add(new GradientStop(colorsList[i], i * stopPad));

            // After the loop i equals the count, so i − 1 is the last stop; forcing its offset to
            // 1 makes the gradient end exactly at the bottom, whatever rounding 6 × (1/6) gives.
            linBrush.GradientStops[i - 1].Offset = 1;

            if (_spectrumDisplay != null)
            {
                _spectrumDisplay.Fill = linBrush;
            }
        }

        /// <summary>
        /// Returns hues 0, 60, 120, 180, 240 and 300 at full saturation and value, then red again,
        /// seven colours in all; SelectSpectrumColor depends on that count.
        /// </summary>
        public List<Color> GenerateHsvSpectrum()
        {
            List<Color> colorsList = new List<Color>();
            int distance = 60;
            for (int i = 0; i < 360; i = i + distance)
            {
                colorsList.Add(ConvertHsvToRgb(i, 1, 1));
            }
            // Add additional 360 degree to end of gradient
            // to complete HSV cycle
            colorsList.Add(ConvertHsvToRgb(0, 1, 1));
            return colorsList;
        }

        /// <summary>
        /// Takes h in degrees and s and v from 0 to 1; h / 60 picks one of six sectors and its
        /// fraction ramps the changing channel. For h = 30 and s = v = 1, intH is 0 and z is 0.5,
        /// giving red 255, blue 0 and green Math.Round(127.5), which is 128 because halves round to
        /// even.
        /// </summary>
        public System.Windows.Media.Color ConvertHsvToRgb(double h, double s, double v)
        {
            double r = 0;
            double g = 0;
            double b = 0;

            if (s == 0)
            {
                // With no saturation every channel equals v, a grey.
                r = v;
                g = v;
                b = v;
            }
            else
            {
                if (h == 360)
                    h = 0;
                else
                    h = h / 60;

                // Obtain integer and fractional part
                int intH = (int)Math.Truncate(h);
                double fracH = h - intH;

                double x = v * (1 - s);
                double y = v * (1 - (s * fracH));
                double z = v * (1 - s * (1 - fracH));

                switch (intH)
                {
                    case 0:
                        r = v;
                        g = z;
                        b = x;
                        break;
                    case 1:
                        r = y;
                        g = v;
                        b = x;
                        break;
                    case 2:
                        r = x;
                        g = v;
                        b = z;
                        break;
                    case 3:
                        r = x;
                        g = y;
                        b = v;
                        break;
                    case 4:
                        r = z;
                        g = x;
                        b = v;
                        break;
                    // Covers sector 5, from 300 up to 360 degrees, and any larger intH.
                    default:
                        r = v;
                        g = x;
                        b = y;
                        break;
                }
            }
            return System.Windows.Media.Color.FromArgb(
                (byte)255,
                (byte)Math.Round(r*255),
                (byte)Math.Round(g*255),
                (byte)Math.Round(b*255));
        }

        /// <summary>
        /// Splits the bar's height into six segments between the seven colorsList entries and
        /// interpolates linearly inside one. Capping Y just below the height keeps selectedValue
        /// under 6, so index + 1 is at most 6. On a 120-pixel bar at Y = 50, selectedValue is 2.5,
        /// halfway between green (0,255,0) and cyan (0,255,255), giving (0,255,127) after
        /// truncation.
        /// </summary>
        private void SelectSpectrumColor(Point p)
        {
            double h = _spectrumDisplay.ActualHeight;
            if (p.Y < 0) p.Y = 0;
            if (p.Y >= h) p.Y = h - 0.1;

            double selectedValue = p.Y * 6 / h;
            selectedValue = (selectedValue < 0) ? 0 : selectedValue;
            selectedValue = (selectedValue > 6) ? 6 : selectedValue;

            Color c1 = colorsList[(int)Math.Floor(selectedValue)];
            Color c2 = colorsList[(int)Math.Floor(selectedValue) + 1];


            byte r, g, b;

            double p1 = 1 - (selectedValue - Math.Floor(selectedValue));
            double p2 = selectedValue - Math.Floor(selectedValue);

            r = (byte)(c1.R * p1 + c2.R * p2);
            g = (byte)(c1.G * p1 + c2.G * p2);
            b = (byte)(c1.B * p1 + c2.B * p2);

            _selectedSpectrumColor = System.Windows.Media.Color.FromRgb(r, g, b);
            var newBrush = new SolidColorBrush(Color.FromArgb(255, r, g, b));

            // Shows the picked hue as the palette background and moves and fills the bar marker;
            // the template must provide _paletteColor and _spectrumSelector.
            _paletteColor.Background = newBrush;
            _spectrumSelector.Margin = new Thickness(0, p.Y - 3.5, 0, 0);
            _spectrumSelector.Fill = newBrush;

            // During a bar drag, the palette marker's point is rebuilt from the black marker and
            // the colour under it is picked again with the new hue.
            if (_movingOnSpectrum)
            {
                p.X = _colorSelectorBlack.Margin.Left + 5;
                p.Y = _colorSelectorBlack.Margin.Top + 5;
                setSelectedColor(p);
            }
        }

        /// <summary>
        /// A plain property, not a dependency property, so its setter raises PropertyChanged itself
        /// for bindings to notice.
        /// </summary>
        internal SolidColorBrush ColorSelectorBackground
        {
            get { return _colorSelectorBackground; }
            set
            {
                _colorSelectorBackground = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ColorSelectorBackground"));
            }
        }

        /// <summary>
        /// Does nothing during a bar drag, when the hue comes from the mouse rather than the
        /// colour. Otherwise SelectSpectrumColor runs with _movingOnSpectrum false, so only the hue
        /// and the bar marker change. The palette marker goes to X = S × width and Y = (1 − V) ×
        /// height; S = 1 and V = 0.5 on a 200 by 100 palette gives (200, 50).
        /// </summary>
        private void placeMarkers()
        {
            if (_movingOnSpectrum)
                return;

            var hsv = HsvColor.FromRgb(SelectedColorR, SelectedColorG, SelectedColorB);
            Point p;
            if (_spectrumDisplay != null)
            {
                p = new Point(0, _spectrumDisplay.ActualHeight - _spectrumDisplay.ActualHeight * (hsv.H) / 360);
                SelectSpectrumColor(p);
            }

            p = new Point(hsv.S, (1 - hsv.V));
            if (_palette != null)
            {
                p.X = _palette.ActualWidth * p.X;
                p.Y = _palette.ActualHeight * p.Y;
                moveColorSelector(p);
            }
        }

        /// <summary>
        /// Hue in degrees from 0 up to 360; saturation and value from 0 to 1.
        /// </summary>
        internal struct HsvColor
        {
            public double H;
            public double S;
            public double V;

            public HsvColor(double h, double s, double v)
            {
                this.H = h;
                this.S = s;
                this.V = v;
            }

            /// <summary>
            /// Takes channels from 0 to 255. The largest channel picks the hue sector, spread over
            /// largest gives S, and largest over 255 gives V. For (255,0,0) the spread is 255, S is
            /// 1, H is 0 and V is 1; a grey or all-zero input gets S and H of 0.
            /// </summary>
            public static HsvColor FromRgb(int r, int b, int g)
            {
                double h = 0;
                double _min = Math.Min(Math.Min(r, g), b);
                double _max = Math.Max(Math.Max(r, g), b);
                double _delta = _max - _min;

                double s = _max != 0 ? _delta / _max : 0;

                if (s == 0)
                {
                    h = 0;
                }
                else
                {
                    if (r == _max)
                    {
                        h = (g - b) / _delta;
                    }
                    else if (g == _max)
                    {
                        h = (2d + (b - r) / _delta);
                    }
                    else if (b == _max)
                    {
                        h = (4d + ((r - g) / _delta));
                    }

                    h *= 60d;

                    // A colour whose largest channel is r and whose b exceeds g gives a negative
                    // hue here, such as −60, which wraps to 300.
                    if (h < 0)
                    {
                        h += 360;
                    }
                }

                return new HsvColor() { H = h, S = s, V = _max / 255.0 };
            }

            public override string ToString()
            {
                return this.H + ", " + this.S + ", " + this.V;
            }
        }
    }
}
