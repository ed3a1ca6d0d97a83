/*
 * Selects a sub-range, the "window", out of PointCount points. OnApplyTemplate wires
 * PART_WholeRange for dragging the window and the two size grips for resizing it. Mouse-down
 * records the start X and captures the mouse. Mouse-move turns the pixel offset into points
 * through _pointSize and clamps WindowStart and WindowWidth. Mouse-up releases capture and raises
 * WindowUserChanged. When PointCount changes, PointCountChanged uses the IsMaximized and
 * IsAnchored flags to refit or pin the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Fenlato.UI.Framework
{
    public class RangeSlider : System.Windows.Controls.Control
    {

        /// <summary>
        /// X position, relative to the pressed element, at the moment of mouse-down. Every move
        /// measures its offset from this value for the whole drag.
        /// </summary>
        private double _initialMoveX;
        private double _initialSizeX;
        /// <summary>
        /// Shared by both size grips. It is set on mouse-down over either grip and cleared on
        /// mouse-up.
        /// </summary>
        private bool _isResizing;

        #region Dependency Properties

        public static readonly DependencyProperty PointCountProperty;
        public static readonly DependencyProperty WindowStartProperty;
        public static readonly DependencyProperty WindowWidthProperty;
        public static readonly DependencyProperty MaxWindowWidthProperty;
        public static readonly DependencyProperty MinWindowWidthProperty;
        public static readonly DependencyProperty WindowBackgroundProperty;
        public static readonly DependencyProperty WindowCursorProperty;
        public static readonly DependencyProperty SizeGripWidthProperty;
        public static readonly DependencyProperty SizeGripBackgroundProperty;
        public static readonly DependencyProperty SizeGripCursorProperty;
        public static readonly DependencyProperty IsAnchoredProperty;
        public static readonly DependencyProperty IsMaximizedProperty;

        #endregion

        static RangeSlider()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RangeSlider), new FrameworkPropertyMetadata(typeof(RangeSlider)));

            // Defaults to 100 points. Values are coerced up to MinWindowWidth, and each change
            // refits the window.
            PointCountProperty = DependencyProperty.Register("PointCount", typeof(double), typeof(RangeSlider),
                new FrameworkPropertyMetadata(100.0, new PropertyChangedCallback(PointCountChanged), new CoerceValueCallback(PointCountCoerce)));

            WindowStartProperty = DependencyProperty.Register("WindowStart", typeof(double), typeof(RangeSlider),
                new PropertyMetadata(0.0, new PropertyChangedCallback(WindowStartChanged)));


            // The coerce callback returns the value unchanged. Width limits are applied only by
            // the grip handlers, so code that sets WindowWidth directly can go outside
            // MinWindowWidth and MaxWindowWidth.
            WindowWidthProperty = DependencyProperty.Register("WindowWidth", typeof(double), typeof(RangeSlider),
                new FrameworkPropertyMetadata(30.0, new PropertyChangedCallback(WindowWidthChanged), new CoerceValueCallback(WindowWidthCoerce)));

            // The change callback is empty, so lowering MaxWindowWidth does not shrink a window
            // that is already wider.
            MaxWindowWidthProperty = DependencyProperty.Register("MaxWindowWidth", typeof(double), typeof(RangeSlider),
                new PropertyMetadata(50.0, new PropertyChangedCallback(MaxWindowWidthChanged)));

            MinWindowWidthProperty = DependencyProperty.Register("MinWindowWidth", typeof(double), typeof(RangeSlider),
                new PropertyMetadata(20.0, new PropertyChangedCallback(MinWindowWidthChanged)));

            WindowBackgroundProperty = DependencyProperty.Register("WindowBackground", typeof(Brush), typeof(RangeSlider));

            WindowCursorProperty = DependencyProperty.Register("WindowCursor", typeof(Cursor), typeof(RangeSlider), new PropertyMetadata(Cursors.Hand));

            SizeGripWidthProperty = DependencyProperty.Register("SizeGripWidth", typeof(double), typeof(RangeSlider), new PropertyMetadata(15.0));

            SizeGripBackgroundProperty = DependencyProperty.Register("SizeGripBackground", typeof(Brush), typeof(RangeSlider));

            SizeGripCursorProperty = DependencyProperty.Register("SizeGripCursor", typeof(Cursor), typeof(RangeSlider), new PropertyMetadata(Cursors.SizeWE));

            // Starts true, so the window keeps to the end of the range as PointCount grows until
            // the user drags it away.
            IsAnchoredProperty = DependencyProperty.Register("IsAnchored", typeof(bool), typeof(RangeSlider), new PropertyMetadata(true));

            // Starts true, so the first PointCount change fits the window to the whole range or to
            // MaxWindowWidth.
            IsMaximizedProperty = DependencyProperty.Register("IsMaximized", typeof(bool), typeof(RangeSlider), new PropertyMetadata(true));
        }
           









        public double PointCount
        {
            get { return (double)GetValue(PointCountProperty); }
            set { SetValue(PointCountProperty, value); }
        }

        public double WindowStart
        {
            get { return (double)GetValue(WindowStartProperty); }
            set { SetValue(WindowStartProperty, value); }
        }

        public double WindowWidth
        {
            get { return (double)GetValue(WindowWidthProperty); }
            set { SetValue(WindowWidthProperty, value); }
        }

        public double MaxWindowWidth
        {
            get { return (double)GetValue(MaxWindowWidthProperty); }
            set { SetValue(MaxWindowWidthProperty, value); }
        }

        public double MinWindowWidth
        {
            get { return (double)GetValue(MinWindowWidthProperty); }
            set { SetValue(MinWindowWidthProperty, value); }
        }

        public Brush WindowBackground
        {
            get { return (Brush)GetValue(WindowBackgroundProperty); }
            set { SetValue(WindowBackgroundProperty, value); }
        }

        public Cursor WindowCursor
        {
            get { return (Cursor)GetValue(WindowCursorProperty); }
            set { SetValue(WindowCursorProperty, value); }
        }

        public double SizeGripWidth
        {
            get { return (double)GetValue(SizeGripWidthProperty); }
            set { SetValue(SizeGripWidthProperty, value); }
        }


        public Brush SizeGripBackground
        {
            get { return (Brush)GetValue(SizeGripBackgroundProperty); }
            set { SetValue(SizeGripBackgroundProperty, value); }
        }

        public Cursor SizeGripCursor
        {
            get { return (Cursor)GetValue(SizeGripCursorProperty); }
            set { SetValue(SizeGripCursorProperty, value); }
        }

        public bool IsAnchored
        {
            get { return (bool)GetValue(IsAnchoredProperty); }
            set { SetValue(IsAnchoredProperty, value); }
        }

        public bool IsMaximized
        {
            get { return (bool)GetValue(IsMaximizedProperty); }
            set { SetValue(IsMaximizedProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Direct casts: each part must be a Border with this name. Another element type throws
            // an InvalidCastException, and a missing part gives null.
            _wholeRange = (Border)GetTemplateChild("PART_WholeRange");
            _wholeRange.MouseDown += _wholeRange_MouseDown;
            _wholeRange.MouseMove += _wholeRange_MouseMove;
            _wholeRange.MouseUp += _wholeRange_MouseUp;

            _leftSizeGrip = (Border)GetTemplateChild("PART_LeftSizeGrip");
            // Both grips share the down and up handlers; only their move handlers differ.
            _leftSizeGrip.MouseDown += _sizeGrip_MouseDown;
            _leftSizeGrip.MouseMove += _leftSizeGrip_MouseMove;
            _leftSizeGrip.MouseUp += _sizeGrip_MouseUp;

            _rightSizeGrip = (Border)GetTemplateChild("PART_RightSizeGrip");
            _rightSizeGrip.MouseDown += _sizeGrip_MouseDown;
            _rightSizeGrip.MouseMove += _rightSizeGrip_MouseMove;
            _rightSizeGrip.MouseUp += _sizeGrip_MouseUp;
        }

        #region Window It's the affordance in the middle of the range slider

        /// <summary>
        /// Starts as false, so only a move after a mouse-down here shifts the window.
        /// </summary>
        private bool  _isMoving =false;

        private void _wholeRange_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button press starts a drag.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            _initialMoveX = e.GetPosition(sender as IInputElement).X;
            // Capturing keeps move and up events coming to this border even after the pointer
            // leaves it.
            Mouse.Capture(sender as IInputElement);
            _isMoving = true;
        }

        private void _wholeRange_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isMoving && e.LeftButton == MouseButtonState.Pressed)
            {
                var relativeMovement = e.GetPosition(sender as IInputElement).X - _initialMoveX;
                // Converts pixels to points. With _pointSize at 4 px per point, a 20 px drag moves
                // the window 5 points.
                var movement = relativeMovement / _pointSize;

                // Clamps the start at 0 and leaves IsAnchored unchanged.
                if (WindowStart + movement < 0)
                    WindowStart = 0;
                else if (WindowStart + WindowWidth + movement > PointCount)
                {
                    // Pins the window's end to PointCount and marks it anchored, so
                    // PointCountChanged keeps it at the end later.
                    WindowStart = PointCount - WindowWidth;
                    IsAnchored = true;
                }
                else
                {
                    IsAnchored = false;
                    WindowStart += movement;
                }
            }
        }

        /// <summary>
        /// Lost capture
        /// </summary>
        /// <param name="sender">The object raising the event source</param>
        /// <param name="e">Contains event data</param>
        private void _wholeRange_MouseUp(object sender, MouseButtonEventArgs e)
        {
            
            // Nothing checks _isMoving here, so WindowUserChanged is raised on every mouse-up over
            // this border, even without a drag.
            _isMoving = false;
            Mouse.Capture(null);

            raiseWindowUserChanged();
        }
        #endregion

        #region  start and end

        private void _sizeGrip_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            _initialSizeX = e.GetPosition(sender as IInputElement).X;
            Mouse.Capture(sender as IInputElement);
            _isResizing = true;
        }

        private void _sizeGrip_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _isResizing = false;
            Mouse.Capture(null);
            raiseWindowUserChanged();

        }
        private void _leftSizeGrip_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isResizing && e.LeftButton == MouseButtonState.Pressed)
            {
                // A positive movement moves the start right and shrinks the width by the same
                // amount, so the right edge stays where it is.
                var relativeMovement = e.GetPosition(sender as IInputElement).X - _initialSizeX;
                var movement = relativeMovement / _pointSize;

                // Limits the movement so that WindowStart lands exactly on 0.
                if (WindowStart + movement <= 0)
                    movement = -WindowStart;
                // Keeps the width at least MinWindowWidth. With width 30, minimum 20 and movement
                // 15, the movement becomes 10, giving width 20 and a start 10 points further
                // right.
                if (WindowWidth - movement <= MinWindowWidth)
                    movement = WindowWidth - MinWindowWidth;
                // Keeps the width at most MaxWindowWidth. With width 30, maximum 50 and movement
                // -25, the movement becomes -20, giving width 50. The checks run in order, so
                // these width limits win over the zero-start adjustment when both apply.
                if (WindowWidth - movement >= MaxWindowWidth)
                {
                    movement = -MaxWindowWidth + WindowWidth; 
                }
                    

                WindowStart += movement;
                WindowWidth -= movement;

                // A manual resize clears IsMaximized, so later PointCount changes no longer refit
                // the window.
                IsMaximized = false;
            }
        }

        private void _rightSizeGrip_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isResizing && e.LeftButton == MouseButtonState.Pressed)
            {
                // The right grip changes only the width; WindowStart stays fixed.
                var relativeMovement = e.GetPosition(sender as IInputElement).X - _initialSizeX;
                var movement = relativeMovement / _pointSize;

                if (WindowStart + WindowWidth + movement >= PointCount)
                    movement = movement - ((WindowStart + WindowWidth + movement) - PointCount);
                // Width limits are checked after the end trim, so they take priority over it.
                if (WindowWidth + movement <= MinWindowWidth)
                    movement = MinWindowWidth - WindowWidth;
                if (WindowWidth + movement >= MaxWindowWidth)
                    movement = MaxWindowWidth - WindowWidth;
                WindowWidth += movement;

                // Both flags are cleared even when the right edge reaches the end.
                IsAnchored = false;
                IsMaximized = false;
            }
        }
        #endregion

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // The pixels-per-point ratio depends on ActualWidth, so it is recomputed on every size
            // change.
            calculateSizes();
        }






        private static void MinWindowWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static object WindowWidthCoerce(DependencyObject d, object baseValue)
        {
            return baseValue;
        }

        private static void MaxWindowWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void WindowWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        private static void WindowStartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void PointCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RangeSlider RangeSliderParamStart = d as RangeSlider;

            // Recomputes _pointSize first so it matches the new point count.
            RangeSliderParamStart.calculateSizes();
            // A maximized window that fits covers every point. With MaxWindowWidth 50 and
            // PointCount 40, this gives start 0 and width 40.
            if (RangeSliderParamStart.IsMaximized && RangeSliderParamStart.PointCount <= RangeSliderParamStart.MaxWindowWidth)
            {
                RangeSliderParamStart.WindowStart = 0;
                RangeSliderParamStart.WindowWidth = RangeSliderParamStart.PointCount;
            }
            else
            {
                // A maximized window that does not fit is set to MaxWindowWidth and stops being
                // maximized.
                if (RangeSliderParamStart.IsMaximized)
                {
                    RangeSliderParamStart.WindowWidth = RangeSliderParamStart.MaxWindowWidth;
                    RangeSliderParamStart.IsMaximized = false;
                }


                // If the window now ends past the range, it is either cut to the whole range or
                // moved left so its end equals the new count.
                if (RangeSliderParamStart.WindowStart + RangeSliderParamStart.WindowWidth > (double)e.NewValue)
                {
                    if (RangeSliderParamStart.WindowWidth > (double)e.NewValue)
                    {
                        RangeSliderParamStart.WindowStart = 0;
                        RangeSliderParamStart.WindowWidth = (double)e.NewValue;
                    }
                    else
                    {
                        RangeSliderParamStart.WindowStart = (double)e.NewValue - RangeSliderParamStart.WindowWidth;
                    }
                }
                else if (RangeSliderParamStart.IsAnchored)
                    RangeSliderParamStart.WindowStart = (double)e.NewValue - RangeSliderParamStart.WindowWidth;
            }
        }

        private static object PointCountCoerce(DependencyObject d, object baseValue)
        {
            double result = (double)baseValue;
            RangeSlider RangeSliderParamStart = d as RangeSlider;
            // Raises small counts to MinWindowWidth. With the default minimum of 20, setting
            // PointCount to 10 stores 20.
            if (result < (RangeSliderParamStart.MinWindowWidth ))
                result = (RangeSliderParamStart.MinWindowWidth );
            return result;
        }

        /// <summary>
        /// Wraps the routed event so handlers can attach with ordinary += syntax.
        /// </summary>
        public event WindowUserChangedHandler WindowUserChanged
        {
            add { AddHandler(WindowUserChangedEvent, value); }
            remove { RemoveHandler(WindowUserChangedEvent, value); }
        }

        void raiseWindowUserChanged()
        {
            // Carries the window's final start and width.
            RoutedEventArgs newEventArgs = new WindowUserChangedEventArgs(RangeSlider.WindowUserChangedEvent,WindowStart,WindowWidth);
            RaiseEvent(newEventArgs);

        }

        /// <summary>
        /// Bubble routing lets containers handle the event from any RangeSlider inside them.
        /// </summary>
        public static readonly RoutedEvent WindowUserChangedEvent = EventManager.RegisterRoutedEvent("WindowUserChanged", RoutingStrategy.Bubble, typeof(WindowUserChangedHandler), typeof(RangeSlider));


        /// <summary>
        /// Pixels per point, used to turn mouse offsets into point movements.
        /// </summary>
        private double _pointSize;

        private Border _wholeRange;
        private Border _leftSizeGrip;
        private Border _rightSizeGrip;

        /// <summary>
        /// Calculate dynamic sizes
        /// </summary>
        private void calculateSizes()
        {
            // The 4 px and two size grips are taken off the usable width. With ActualWidth 434,
            // SizeGripWidth 15 and PointCount 100, the result is (434 − 4 − 30) / 100 = 4 px per
            // point. With PointCount 0, which coercion allows only when MinWindowWidth is 0 or
            // less, the full width is used.
            if (this.PointCount == 0)
                _pointSize = this.ActualWidth;
            else
                _pointSize = (this.ActualWidth - 4 - 2 * SizeGripWidth) / this.PointCount;
        }

    }
}
