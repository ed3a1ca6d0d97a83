/*
 * Hosts one piece of content in a templated control that can show it in three places: docked in
 * its own template, in a pop-up opened from the header, or in a separate floating window. A single
 * ContentPresenter taken from the template is moved between these three hosts by the event
 * handlers. The visibility handlers keep IsContentVisibleInHost, IsContentHidden and PopupVisible
 * in step for the template to bind to. Dragging a header past a small distance, or clicking a pin,
 * shows the floating window, and that visibility change is what moves the content. OnApplyTemplate
 * must run before any handler, since it creates the window and wires the template parts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Because of the ContentProperty attribute, child content written inside the element in XAML
    /// is assigned to the Content property.
    /// </summary>
    [ContentProperty("Content")]
    public class ContentContainer : Control
    {
        private Point _startLocationScreen;
        /// <summary>
        /// Press point relative to the header element that was pressed. MouseMove uses it as the
        /// origin for the drag distance and as the grab offset when placing the floating window.
        /// </summary>
        private Point _startLocation;
        /// <summary>
        /// The ContentPresenter found inside _dockedContentBorder. It is moved among
        /// _dockedContentBorder, _dockedPoppedContentBorder and the floating window's PopupContent,
        /// and the moves below clear the host it leaves before attaching it to another.
        /// </summary>
        private ContentPresenter _theContent;
        /// <summary>
        /// Floating window, created anew on every template application and on a reload after it was
        /// closed.
        /// </summary>
        private PopupWindow _popupW;
        private Label _headerDocked;
        private Border _dockedPin;
        private TextBlock _header;
        private Border _pin;
        private Popup _dockedPopup;
        private Border _dockedContentBorder;
        private Border _dockedPoppedContentBorder;
        /// <summary>
        /// True between a header press that started a drag (CanFloat set and docked popup closed)
        /// and the next mouse-up; MouseMove ignores movement otherwise.
        /// </summary>
        private bool _startedDragging = false;

        public static readonly DependencyProperty AddApplyCancelProperty;
        public static readonly DependencyProperty IsApplyCancelVisibleProperty;
        public static readonly DependencyProperty ApplyCommandProperty;
        public static readonly DependencyProperty CancelCommandProperty;
        public static readonly DependencyProperty CanCollapseProperty;
        public static readonly DependencyProperty CanFloatProperty;
        public static readonly DependencyProperty FloatWidthProperty;
        public static readonly DependencyProperty FloatHeightProperty;
        public static readonly DependencyProperty HeaderProperty;
        public static readonly DependencyProperty HeaderVisibileProperty;
        public static readonly DependencyProperty ElementToWatchProperty;
        public static readonly DependencyProperty ElementToWatchMinSizeProperty;
        public static readonly DependencyProperty OrientationProperty;
        /// <summary>
        /// The registration is private, but the public CollapsedLabelAngle wrapper still reads and
        /// writes it. The default of 90 matches what the Orientation callback sets for Horizontal.
        /// </summary>
        private static readonly DependencyProperty CollapsedLabelAngleProperty;
        public static readonly DependencyProperty PopupPlacementProperty;
        public static DependencyProperty PopupVisibleProperty;
        public static readonly DependencyProperty IsContentHiddenProperty;
        public static DependencyProperty IsContentVisibleInHostProperty;
        public static DependencyProperty ContentProperty;
        public static DependencyProperty ContentContainerForeBrushProperty;
        public static DependencyProperty ContentContainerBackgroundBrushProperty;
        public static DependencyProperty ContentContainerBordersBrushProperty;
        public static DependencyProperty ContentContainerHeaderBackgroundBrushProperty;
        public static DependencyProperty ContentContainerHoveringBackgroundBrushProperty;
        public static DependencyProperty DisabledLabelsBrushProperty;

        /// <summary>
        /// Raised only from contentVisibleChanged, with IsContentHiddenProperty as the reported
        /// property.
        /// </summary>
        public event DependencyPropertyChangedEventHandler IsCollapsedChanged;

        static ContentContainer()
        {
            // Makes the control look up its default style by its own type instead of by Control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentContainer), new FrameworkPropertyMetadata(typeof(ContentContainer)));
            AddApplyCancelProperty = DependencyProperty.Register("AddApplyCancel", typeof(bool), typeof(ContentContainer), new PropertyMetadata(false));
            IsApplyCancelVisibleProperty = DependencyProperty.Register("IsApplyCancelVisible", typeof(bool), typeof(ContentContainer), new PropertyMetadata(false));
            ApplyCommandProperty = DependencyProperty.Register("ApplyCommand", typeof(ICommand), typeof(ContentContainer), new PropertyMetadata());
            CancelCommandProperty = DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(ContentContainer), new PropertyMetadata());
            CanCollapseProperty = DependencyProperty.Register("CanCollapse", typeof(bool), typeof(ContentContainer), new PropertyMetadata());
            CanFloatProperty = DependencyProperty.Register("CanFloat", typeof(bool), typeof(ContentContainer), new PropertyMetadata());
            // FloatWidth and FloatHeight have no metadata, so they default to 0.0. They are read
            // only when OnApplyTemplate creates the floating window, so later changes do not
            // resize an existing one.
            FloatWidthProperty = DependencyProperty.Register("FloatWidth", typeof(double), typeof(ContentContainer));
            FloatHeightProperty = DependencyProperty.Register("FloatHeight", typeof(double), typeof(ContentContainer));
            HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(ContentContainer), new PropertyMetadata());
            HeaderVisibileProperty = DependencyProperty.Register("HeaderVisible", typeof(bool), typeof(ContentContainer), new PropertyMetadata());
            ElementToWatchProperty = DependencyProperty.Register("ElementToWatch", typeof(FrameworkElement), typeof(ContentContainer));
            ElementToWatchMinSizeProperty = DependencyProperty.Register("ElementToWatchMinSize", typeof(double), typeof(ContentContainer));
            // The callback runs only when Orientation changes, so the initial Horizontal default
            // leaves CollapsedLabelAngle at its own default of 90.
            OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(ContentContainer), new PropertyMetadata(orientationChangedCallback));
            CollapsedLabelAngleProperty = DependencyProperty.RegisterAttached("CollapsedLabelAngle", typeof(double), typeof(ContentContainer), new PropertyMetadata(90d));
            PopupPlacementProperty = DependencyProperty.Register("PopupPlacement", typeof(PlacementMode), typeof(ContentContainer));
            PopupVisibleProperty = DependencyProperty.Register("PopupVisible", typeof(bool), typeof(ContentContainer), new PropertyMetadata(false, popupVisibleChangedCallback));
            // Starts true, so the content counts as shown in the docked host until a handler says
            // otherwise.
            IsContentVisibleInHostProperty = DependencyProperty.Register("IsContentVisibleInHost", typeof(bool), typeof(ContentContainer), new PropertyMetadata(true));
            IsContentHiddenProperty = DependencyProperty.Register("IsContentHidden", typeof(bool), typeof(ContentContainer));
            ContentProperty = DependencyProperty.Register("Content", typeof(FrameworkElement), typeof(ContentContainer));
            ContentContainerForeBrushProperty = DependencyProperty.Register("ContentContainerForeBrush", typeof(Brush), typeof(ContentContainer));
            ContentContainerBackgroundBrushProperty = DependencyProperty.Register("ContentContainerBackgroundBrush", typeof(Brush), typeof(ContentContainer));
            ContentContainerBordersBrushProperty = DependencyProperty.Register("ContentContainerBordersBrush", typeof(Brush), typeof(ContentContainer));
            ContentContainerHeaderBackgroundBrushProperty = DependencyProperty.Register("ContentContainerHeaderBackgroundBrush", typeof(Brush), typeof(ContentContainer));
            ContentContainerHoveringBackgroundBrushProperty = DependencyProperty.Register("ContentContainerHoveringBackgroundBrush", typeof(Brush), typeof(ContentContainer));
            DisabledLabelsBrushProperty = DependencyProperty.Register("DisabledLabelsBrush", typeof(Brush), typeof(ContentContainer));
        }

        public ContentContainer()
        {
            // Unloading closes the floating window; loading again makes a new one.
            Unloaded += UserControl_Unloaded;
            // A window that OnApplyTemplate has just created is not flagged, so the first Loaded
            // keeps it and does not rebuild.
            Loaded += (s, e) => { if (_popupW != null && _popupW.shouldClose) OnApplyTemplate(); };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The window of an earlier template application is closed before it is replaced.
            if (_popupW != null && !_popupW.shouldClose)
                UserControl_Unloaded(this, null);

            // The new window starts hidden at FloatWidth by FloatHeight; its Owner is assigned
            // only when it loads.
            _popupW = new PopupWindow();
            _popupW.Width = (double)GetValue(FloatWidthProperty);
            _popupW.Height = (double)GetValue(FloatHeightProperty);
            _popupW.ShowInTaskbar = false;
            _popupW.Loaded += _popupW_Loaded;
            _popupW.IsVisibleChanged += _popupW_IsVisibleChanged;
            _popupW.Hide();

            // Parts are looked up by name, and a missing or wrongly typed part becomes null
            // through the as casts.
            _headerDocked = GetTemplateChild("_headerDocked") as Label;
            _dockedPin = GetTemplateChild("_dockedPin") as Border;
            _header = GetTemplateChild("_header") as TextBlock;
            _pin = GetTemplateChild("_pin") as Border;
            _dockedPopup = GetTemplateChild("_dockedPopup") as Popup;
            _dockedContentBorder = GetTemplateChild("_dockedContentBorder") as Border;
            _dockedPoppedContentBorder = GetTemplateChild("_dockedPoppedContentBorder") as Border;
            // The presenter inside _dockedContentBorder is the object that every handler moves
            // around, so _dockedContentBorder must exist at this point.
            _theContent = _dockedContentBorder.Child as ContentPresenter;

            // Detaching before attaching keeps each handler attached once, even when a repeated
            // template application returns the same part instances.
            if (_theContent != null)
            {
                _theContent.IsVisibleChanged -= contentVisibleChanged;
            }
            if (_headerDocked != null)
            {
                _headerDocked.MouseLeftButtonDown -= _header_MouseLeftButtonDown;
                _headerDocked.MouseMove -= _header_MouseMove;
                _headerDocked.MouseUp -= _header_MouseUp;
            }
            if (_dockedPin != null)
            {
                _dockedPin.MouseLeftButtonUp -= PinClick;
            }
            if (_header != null)
            {
                _header.MouseLeftButtonDown -= _header_MouseLeftButtonDown;
                _header.MouseMove -= _header_MouseMove;
                _header.MouseUp -= _header_MouseUp;
            }
            if (_pin != null)
            {
                _pin.MouseLeftButtonUp -= PinClick;
            }
            if (_dockedPopup != null)
            {
                _dockedPopup.Closed -= _dockedPopup_Closed;
            }

            // These lines need every part to have been found; a template lacking one throws a
            // NullReferenceException here.
            _theContent.IsVisibleChanged += contentVisibleChanged;
            // The docked label and the header text block share the same drag and click handlers,
            // so either one can start a float.
            _headerDocked.MouseLeftButtonDown += _header_MouseLeftButtonDown;
            _headerDocked.MouseMove += _header_MouseMove;
            _headerDocked.MouseUp += _header_MouseUp;
            _dockedPin.MouseLeftButtonUp += PinClick;
            _header.MouseLeftButtonDown += _header_MouseLeftButtonDown;
            _header.MouseMove += _header_MouseMove;
            _header.MouseUp += _header_MouseUp;
            _pin.MouseLeftButtonUp += PinClick;
            _dockedPopup.Closed += _dockedPopup_Closed;
        }

        private void _popupW_Loaded(object sender, RoutedEventArgs e)
        {
            // The owner is the window that contains this control at the moment the floating window
            // loads, which is on its first Show.
            _popupW.Owner = Window.GetWindow(this);
        }

        private void _popupW_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When hidden, the content returns to the docked border, and host visibility follows
            // IsContentHidden, so a collapsed container stays hidden.
            if (!(bool)e.NewValue)
            {
                SetValue(PopupVisibleProperty, false);
                _popupW.PopupContent = null;
                _dockedContentBorder.Child = _theContent;
                if (PopupVisible)
                {
                    SetValue(IsContentVisibleInHostProperty, false);
                }
                else if (IsContentHidden)
                {
                    SetValue(IsContentVisibleInHostProperty, false);
                }
                else
                {
                    SetValue(IsContentVisibleInHostProperty, true);
                }
            }
            else
            {
                // When shown, the presenter is cleared from both docked borders before the window
                // receives it, because a WPF element can have only one visual parent.
                SetValue(PopupVisibleProperty, true);
                _dockedContentBorder.Child = null;
                _dockedPoppedContentBorder.Child = null;
                _popupW.PopupContent = _theContent;
                // Activation goes back to the window hosting this control after the floating
                // window appears.
                Window.GetWindow(this).Activate();
                SetValue(IsContentVisibleInHostProperty, false);
            }
        }

        private void PinClick(object sender, MouseButtonEventArgs e)
        {
            // Only shows the window; the content is moved by _popupW_IsVisibleChanged as a result.
            _popupW.Show();
        }

        private void contentVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Host visibility is true only when the content became visible and neither the
            // floating window nor the docked popup is open. For example, content that turns
            // visible while the window floats yields false.
            if (!(bool)e.NewValue)
            {
                SetValue(IsContentVisibleInHostProperty, false);
            }
            else if (!_popupW.IsVisible && !_dockedPopup.IsOpen)
            {
                SetValue(IsContentVisibleInHostProperty, true);
            }
            else
            {
                SetValue(IsContentVisibleInHostProperty, false);
            }

            // IsContentHidden mirrors the presenter's visibility, and _header_MouseUp and
            // _popupW_IsVisibleChanged read it.
            SetValue(IsContentHiddenProperty, !(bool)e.NewValue);
            // The event reports IsContentHidden flipping: its old value is the content's new
            // visibility, and its new value the opposite.
            IsCollapsedChanged?.Invoke(this, new DependencyPropertyChangedEventArgs(IsContentHiddenProperty, (bool)e.NewValue, !(bool)e.NewValue));
        }

        /// <summary>
        /// Also called directly from OnApplyTemplate with null event args, which it does not read.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close so that OnApplyTemplate and the Loaded handler treat
            // this window as finished and create another one instead of reusing it.
            _popupW.shouldClose = true;
            _popupW.Close();
        }

        private void _header_MouseMove(object sender, MouseEventArgs e)
        {
            // Acts only during a drag started by _header_MouseLeftButtonDown. The mouse capture
            // taken there keeps moves arriving when the pointer leaves the header.
            if (e.LeftButton == MouseButtonState.Pressed && CanFloat && _startedDragging)
            {
                Point position = e.GetPosition((IInputElement)sender);
                Point screenPosition = PointToScreen(e.GetPosition(this));
                // Straight-line distance from the press point, in the header's own coordinates.
                double distance = Math.Sqrt(Math.Pow(_startLocation.X - position.X, 2d) + Math.Pow(_startLocation.Y - position.Y, 2d));
                // Placing the window at the pointer minus the press offset keeps the grabbed spot
                // under the pointer. For example, pressing at (40, 10) and moving to screen (500,
                // 300) gives left 460 and top 290.
                double left = screenPosition.X - _startLocation.X;
                double top = screenPosition.Y - _startLocation.Y;
                // If the offset is wider than the window, the window would end left of the
                // pointer, so it is centred on the pointer instead. With width 200, offset 250 and
                // pointer x 500, 250 + 200 = 450 < 500, so left becomes 400.
                if (left + _popupW.Width < screenPosition.X)
                {
                    left = screenPosition.X - _popupW.Width / 2d;
                }
                // The window is repositioned on every move, both before it is shown and while it
                // is already showing.
                _popupW.Top = top;
                _popupW.Left = left;
                // The pointer must move more than 15 units before the window shows, so a plain
                // click on the header does not float the content.
                if (distance > 15d)
                {
                    _popupW.Show();
                }
            }
        }

        private void _header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _startLocationScreen = PointToScreen(e.GetPosition(this));
            // Recorded on every press, including presses that start no drag.
            _startLocation = e.GetPosition((IInputElement)sender);
            // No drag starts while the docked popup is open or when floating is disabled.
            if (CanFloat && !_dockedPopup.IsOpen)
            {
                ((UIElement)sender).CaptureMouse();
                _startedDragging = true;
            }
        }

        private void _header_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Capture is released only under CanFloat, the same condition under which it was
            // taken.
            if (CanFloat)
            {
                ((UIElement)sender).ReleaseMouseCapture();
                _startedDragging = false;
            }
            // A click on a collapsed header while the window is hidden opens the docked popup
            // instead. The presenter is first detached from the docked border and the window, then
            // placed in the popup's border. After a drag that showed the window, IsVisible is true
            // and this is skipped.
            if (!_popupW.IsVisible && IsContentHidden)
            {
                // MouseUp fires for any button, so a release of another button while the left is
                // still held does not open the popup.
                if (e.LeftButton == MouseButtonState.Released)
                {
                    _dockedContentBorder.Child = null;
                    _popupW.PopupContent = null;
                    _dockedPoppedContentBorder.Child = _theContent;
                    _dockedPopup.IsOpen = true;
                }
            }
        }

        private void _dockedPopup_Closed(object sender, EventArgs e)
        {
            // The presenter goes back to the floating window if it is showing, and otherwise to
            // the docked border.
            _dockedPoppedContentBorder.Child = null;
            if (_popupW.IsVisible)
            {
                _popupW.PopupContent = _theContent;
                _dockedContentBorder.Child = null;
            }
            else
            {
                _popupW.PopupContent = null;
                _dockedContentBorder.Child = _theContent;
            }
        }

        public FrameworkElement Content
        {
            get => (FrameworkElement)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public bool AddApplyCancel
        {
            get => (bool)GetValue(AddApplyCancelProperty);
            set => SetValue(AddApplyCancelProperty, value);
        }

        public bool IsApplyCancelVisible
        {
            get => (bool)GetValue(IsApplyCancelVisibleProperty);
            set => SetValue(IsApplyCancelVisibleProperty, value);
        }

        public ICommand ApplyCommand
        {
            get => (ICommand)GetValue(ApplyCommandProperty);
            set => SetValue(ApplyCommandProperty, value);
        }

        public ICommand CancelCommand
        {
            get => (ICommand)GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        public bool CanCollapse
        {
            get => (bool)GetValue(CanCollapseProperty);
            set => SetValue(CanCollapseProperty, value);
        }

        public bool CanFloat
        {
            get => (bool)GetValue(CanFloatProperty);
            set => SetValue(CanFloatProperty, value);
        }

        /// <summary>
        /// Written by orientationChangedCallback: 90 for Horizontal and 0 for Vertical.
        /// </summary>
        public double CollapsedLabelAngle
        {
            get => (double)GetValue(CollapsedLabelAngleProperty);
            set => SetValue(CollapsedLabelAngleProperty, value);
        }

        public double FloatWidth
        {
            get => (double)GetValue(FloatWidthProperty);
            set => SetValue(FloatWidthProperty, value);
        }

        public double FloatHeight
        {
            get => (double)GetValue(FloatHeightProperty);
            set => SetValue(FloatHeightProperty, value);
        }

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public bool HeaderVisible
        {
            get => (bool)GetValue(HeaderVisibileProperty);
            set => SetValue(HeaderVisibileProperty, value);
        }

        public FrameworkElement ElementToWatch
        {
            get => (FrameworkElement)GetValue(ElementToWatchProperty);
            set => SetValue(ElementToWatchProperty, value);
        }

        public double ElementToWatchMinSize
        {
            get => (double)GetValue(ElementToWatchMinSizeProperty);
            set => SetValue(ElementToWatchMinSizeProperty, value);
        }

        private static void orientationChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContentContainer)d).SetValue(CollapsedLabelAngleProperty, (Orientation)e.NewValue == Orientation.Horizontal ? 90d : 0d);
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public PlacementMode PopupPlacement
        {
            get => (PlacementMode)GetValue(PopupPlacementProperty);
            set => SetValue(PopupPlacementProperty, value);
        }

        public static void popupVisibleChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Only assignments through this wrapper run the extra logic. Bindings and direct SetValue
        /// calls on PopupVisibleProperty bypass it and leave IsContentVisibleInHost unchanged.
        /// </summary>
        public bool PopupVisible
        {
            get => (bool)GetValue(PopupVisibleProperty);
            set
            {
                SetValue(PopupVisibleProperty, value);
                // Host visibility ends up true only when value is false and the floating window is
                // hidden; IsContentHidden is not consulted here.
                if (value)
                {
                    SetValue(IsContentVisibleInHostProperty, false);
                }
                else if (_popupW.IsVisible)
                {
                    SetValue(IsContentVisibleInHostProperty, false);
                }
                else
                {
                    SetValue(IsContentVisibleInHostProperty, true);
                }
            }
        }

        /// <summary>
        /// Read-only wrappers; the values are written through SetValue by the handlers above.
        /// </summary>
        public bool IsContentVisibleInHost => (bool)GetValue(IsContentVisibleInHostProperty);

        public bool IsContentHidden => (bool)GetValue(IsContentHiddenProperty);

        public Brush ContentContainerForeBrush
        {
            get => (Brush)GetValue(ContentContainerForeBrushProperty);
            set => SetValue(ContentContainerForeBrushProperty, value);
        }

        public Brush ContentContainerBackgroundBrush
        {
            get => (Brush)GetValue(ContentContainerBackgroundBrushProperty);
            set => SetValue(ContentContainerBackgroundBrushProperty, value);
        }

        public Brush ContentContainerBordersBrush
        {
            get => (Brush)GetValue(ContentContainerBordersBrushProperty);
            set => SetValue(ContentContainerBordersBrushProperty, value);
        }

        public Brush ContentContainerHeaderBackgroundBrush
        {
            get => (Brush)GetValue(ContentContainerHeaderBackgroundBrushProperty);
            set => SetValue(ContentContainerHeaderBackgroundBrushProperty, value);
        }

        public Brush ContentContainerHoveringBackgroundBrush
        {
            get => (Brush)GetValue(ContentContainerHoveringBackgroundBrushProperty);
            set => SetValue(ContentContainerHoveringBackgroundBrushProperty, value);
        }

        public Brush DisabledLabelsBrush
        {
            get => (Brush)GetValue(DisabledLabelsBrushProperty);
            set => SetValue(DisabledLabelsBrushProperty, value);
        }
    }
}
