/*
 * A templated busy indicator that draws a sine wave and moves a dot along it. The template
 * supplies PART_SineGeometry, which receives the wave, and PART_DotTransform, which the animation
 * drives. Each resize rebuilds the wave to fit ActualWidth and ActualHeight, and so does each
 * PiCount change once the template is applied. Each rebuild also restarts the dot's looping
 * animation, which runs over a copy of the curve shifted 4 units left and up. PiCount sets how
 * many multiples of π the wave spans, so 2 gives one full period.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Fenlato.UI.Framework
{
    public class LoadingPanel : Control
    {
        public static DependencyProperty ParentElementProperty = DependencyProperty.Register(
            "ParentElement",
            typeof(UIElement),
            typeof(LoadingPanel),
            new PropertyMetadata(null, OnParentElementChanged)
        );
        public UIElement ParentElement
        {
            get
            {
                return (UIElement)GetValue(ParentElementProperty);
            }
            set
            {
                SetValue(ParentElementProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 2.0, one full sine period across the width. Changes call OnPiCountChanged.
        /// </summary>
        public static DependencyProperty PiCountProperty = DependencyProperty.Register("PiCount", typeof(double), typeof(LoadingPanel), new PropertyMetadata(2.0, OnPiCountChanged));

        public double PiCount
        {
            get
            {
                return (double)GetValue(PiCountProperty);
            }
            set
            {
                SetValue(PiCountProperty, value);
            }
        }

        /// <summary>
        /// Template parts found in OnApplyTemplate. Both are null until the template is applied.
        /// </summary>
        private PathGeometry _sineGeometry;
        private TranslateTransform _dotTransform;

        /// <summary>
        /// Before the template is applied, _sineGeometry is null, so the new value is only stored
        /// and used at the next size change.
        /// </summary>
        private static void OnPiCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
            {
                return;
            }
            if (!(d is LoadingPanel))
            {
                return;
            }

            var loadingPanel = (LoadingPanel)d;
            if (loadingPanel._sineGeometry == null)
                return;

            loadingPanel.BuildSineWave();
            loadingPanel.StartSignalAnimation();
        }

        static LoadingPanel()
        {
            // Makes WPF look up the default style, and with it the template parts, keyed by
            // LoadingPanel.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LoadingPanel), new FrameworkPropertyMetadata(typeof(LoadingPanel)));
        }

        private static void OnParentElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue as UIElement;

            // Accepts null, a Decorator or a Grid. Any other element throws.
            if (newValue != null && !(newValue is Decorator) && !(newValue is Grid))
            {
                throw new InvalidOperationException(
                    "ParentElement must be either a Decorator or a ContentControl."
                );
            }

            var loadingPanel = (LoadingPanel)d;
            loadingPanel.OnParentElementChanged((UIElement)e.OldValue, newValue);
        }

        protected virtual void OnParentElementChanged(UIElement oldElement, UIElement newElement)
        {
            if (newElement != null)
                return;

            if (newElement is Decorator)
            {
                var decorator = newElement as Decorator;
                var childElement = decorator.Child;

                var grid = new Grid();
                grid.Children.Add(newElement);
                grid.Children.Add(this);

                this.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Kept across rebuilds as the dot's path. BuildSineWave clears and refills its segments
        /// each time, so it always holds only the newest curve.
        /// </summary>
        private System.Windows.Media.PathFigure _pathFigureA = new System.Windows.Media.PathFigure();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Hard casts: the parts must be a PathGeometry and a TranslateTransform, and a part of
            // another type throws here.
            _sineGeometry = (PathGeometry)GetTemplateChild("PART_SineGeometry");
            _dotTransform = (TranslateTransform)GetTemplateChild("PART_DotTransform");
        }

        /// <summary>
        /// Maps angle i in radians to x = i × ActualWidth / (PiCount × π) and y = sin(i) ×
        /// ActualHeight / 2, sampling every 0.05 rad. For example, with width 200, height 40 and
        /// PiCount 2, one radian covers about 31.8 units and y runs from -20 to 20. The loop adds
        /// about 126 points, for i from 0 to about 6.25.
        /// </summary>
        private void BuildSineWave()
        {
            var figure = new PathFigure();
            var resolution = 1.0;
            var amplitude = 1.0;
            resolution = (ActualWidth / (PiCount * Math.PI));
            amplitude = (ActualHeight / 2 * 1.0);

            var polylineSegment = new PolyLineSegment();
            var polylineSegmentA = new PolyLineSegment();

            // Use ActualWidth and ActualHeight to make it resolution independent
            for (double i = 0; i <= PiCount * Math.PI; i += 0.05)
            {
                double y = Math.Sin(i);
                polylineSegment.Points.Add(new Point(i * resolution, y * amplitude));
                // This second curve, shifted 4 left and 4 up, is the path the dot follows.
                polylineSegmentA.Points.Add(new Point((i * resolution) - 4, (y * amplitude) - 4));
            }

            figure.StartPoint = polylineSegment.Points[0];
            figure.Segments.Add(polylineSegment);
            _pathFigureA.Segments.Clear();
            _pathFigureA.StartPoint = polylineSegmentA.Points[0];
            _pathFigureA.Segments.Add(polylineSegmentA);

            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            // Clearing first keeps only the newest wave in the template's geometry.
            _sineGeometry.Figures.Clear();
            _sineGeometry.Figures.Add(figure);
        }

        /// <summary>
        /// Two animations read the X and the Y of the same path over 0.7 s and repeat forever, so
        /// the dot's TranslateTransform traces the shifted curve. BeginAnimation replaces any
        /// animation already running on each property, so restarting after a rebuild does not stack
        /// animations.
        /// </summary>
        private void StartSignalAnimation()
        {
            var geometry = new PathGeometry(new PathFigure[] { _pathFigureA });

            var anim = new DoubleAnimationUsingPath()
            {
                PathGeometry = geometry,
                Duration = TimeSpan.FromSeconds(0.7),
                RepeatBehavior = RepeatBehavior.Forever,
                Source = PathAnimationSource.X
            };

            var anim1 = new DoubleAnimationUsingPath()
            {
                PathGeometry = geometry,
                Duration = TimeSpan.FromSeconds(0.7),
                RepeatBehavior = RepeatBehavior.Forever,
                Source = PathAnimationSource.Y
            };

            // Animate translate transform instead of path
            _dotTransform.BeginAnimation(TranslateTransform.XProperty, anim);
            _dotTransform.BeginAnimation(TranslateTransform.YProperty, anim1);
        }

        /// <summary>
        /// Every size change rebuilds the wave and restarts the dot so both match the new
        /// ActualWidth and ActualHeight.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Handle resizing
            BuildSineWave();
            StartSignalAnimation();
        }
    }
}
