/*
 * A content control meant to act as a movable popup. Its template must provide a Border named
 * brdHeader, and pressing and dragging that header rewrites HorizontalOffset and VerticalOffset.
 * IsOpen is tied to an optional Owner window: while the popup is open the owner is disabled. When
 * the owner loses activation, the popup records whether it was open, closes, and reopens on
 * reactivation. Changing Owner moves the activation handlers from the old window to the new one.
 * The other dependency properties carry placement, header and appearance values for the template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Fenlato.UI.Framework
{
    public class DraggablePopup : ContentControl
    {
        #region Dependency properties

        /// <summary>
        /// Defaults to false. Changes run IsOpenChanged, which toggles the owner's IsEnabled.
        /// </summary>
        public static DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(DraggablePopup),
            new PropertyMetadata(IsOpenChanged)
        );

        public static DependencyProperty PlacementProperty = DependencyProperty.Register(
            "Placement",
            typeof(PlacementMode),
            typeof(DraggablePopup)
        );

        public static DependencyProperty PlacementTargetProperty = DependencyProperty.Register(
            "PlacementTarget",
            typeof(UIElement),
            typeof(DraggablePopup)
        );

        public static DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(string),
            typeof(DraggablePopup)
        );

        /// <summary>
        /// Defaults to true, so the header shows unless it is turned off.
        /// </summary>
        public static DependencyProperty IsHeaderVisibleProperty = DependencyProperty.Register(
            "IsHeaderVisible",
            typeof(bool),
            typeof(DraggablePopup),
            new PropertyMetadata(true)
        );

        /// <summary>
        /// Defaults to an Auto grid length, so the header sizes to its content.
        /// </summary>
        public static DependencyProperty HeaderHeightProperty = DependencyProperty.Register(
            "HeaderHeight", typeof(GridLength), typeof(DraggablePopup), new PropertyMetadata(new GridLength(1, GridUnitType.Auto))
        );

        public static DependencyProperty StaysOpenProperty = DependencyProperty.Register(
            "StaysOpen",
            typeof(bool),
            typeof(DraggablePopup)
        );

        public static DependencyProperty AllowTransparencyProperty = DependencyProperty.Register(
            "AllowTransparency",
            typeof(bool),
            typeof(DraggablePopup)
        );

        public static DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register(
            "HorizontalOffset",
            typeof(double),
            typeof(DraggablePopup)
        );

        public static DependencyProperty VerticalOffsetProperty = DependencyProperty.Register(
            "VerticalOffset",
            typeof(double),
            typeof(DraggablePopup)
        );

        public static DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius",
            typeof(CornerRadius),
            typeof(DraggablePopup)
        );

        /// <summary>
        /// Changes run OnOwnerChanged, which moves the Activated and Deactivated handlers to the
        /// new window.
        /// </summary>
        public static DependencyProperty OwnerProperty = DependencyProperty.Register(
           "Owner",
           typeof(Window),
           typeof(DraggablePopup),
           new PropertyMetadata(null, OnOwnerChanged)
       );

        #endregion

        /// <summary>
        /// Sets DefaultStyleKey to this type, so WPF looks up a theme style, and with it the
        /// template that holds brdHeader, keyed by DraggablePopup.
        /// </summary>
        static DraggablePopup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DraggablePopup), new FrameworkPropertyMetadata(typeof(DraggablePopup)));
        }

        #region Properties

        public bool IsOpen
        {
            get
            {
                return (bool)GetValue(IsOpenProperty);
            }
            set
            {
                SetValue(IsOpenProperty, value);
            }
        }
        public PlacementMode Placement
        {
            get
            {
                return (PlacementMode)GetValue(PlacementProperty);
            }
            set
            {
                SetValue(PlacementProperty, value);
            }
        }
        public UIElement PlacementTarget
        {
            get
            {
                return (UIElement)GetValue(PlacementTargetProperty);
            }
            set
            {
                SetValue(PlacementTargetProperty, value);
            }
        }

        public string Header
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
        public bool IsHeaderVisible
        {
            get
            {
                return (bool)GetValue(IsHeaderVisibleProperty);
            }
            set
            {
                SetValue(IsHeaderVisibleProperty, value);
            }
        }
        public GridLength HeaderHeight
        {
            get
            {
                return (GridLength)GetValue(HeaderHeightProperty);
            }
            set
            {
                SetValue(HeaderHeightProperty, value);
            }
        }

        public bool StaysOpen
        {
            get
            {
                return (bool)GetValue(StaysOpenProperty);
            }
            set
            {
                SetValue(StaysOpenProperty, value);
            }
        }

        public bool AllowTransparency
        {
            get
            {
                return (bool)GetValue(AllowTransparencyProperty);
            }
            set
            {
                SetValue(AllowTransparencyProperty, value);
            }
        }
        public double HorizontalOffset
        {
            get
            {
                return (double)GetValue(HorizontalOffsetProperty);
            }
            set
            {
                SetValue(HorizontalOffsetProperty, value);
            }
        }

        public double VerticalOffset
        {
            get
            {
                return (double)GetValue(VerticalOffsetProperty);
            }
            set
            {
                SetValue(VerticalOffsetProperty, value);
            }
        }

        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        public Window Owner
        {
            get
            {
                return (Window)GetValue(OwnerProperty);
            }
            set
            {
                SetValue(OwnerProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Acts only when an Owner is set. The owner is disabled while the popup is open and
        /// enabled again when it closes, so the rest of that window can't be used meanwhile.
        /// Without an owner, IsOpen changes affect no window.
        /// </summary>
        private static void IsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var popup = (DraggablePopup)d;

            if (popup.Owner == null)
                return;

            if (popup.IsOpen)
                popup.Owner.IsEnabled = false;
            else
                popup.Owner.IsEnabled = true;
        }

        private static void OnOwnerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var popup = (DraggablePopup)d;

            // The previous window is unhooked, so it no longer drives this popup.
            if (e.OldValue is Window oldOwner)
            {
                oldOwner.Activated -= popup.Owner_Activated;
                oldOwner.Deactivated -= popup.Owner_Deactivated;
            }

            // A null new owner leaves the popup with no window handlers. The return also keeps the
            // dereferences below from running on null.
            if (e.NewValue == null)
                return;

            popup.Owner.Activated += popup.Owner_Activated;
            popup.Owner.Deactivated += popup.Owner_Deactivated;
        }

        /// <summary>
        /// Restores the state saved at deactivation. Restoring true disables the owner again
        /// through IsOpenChanged.
        /// </summary>
        private void Owner_Activated(object sender, System.EventArgs e)
        {
            IsOpen = _isOpenBeforeDeactivation;
        }

        /// <summary>
        /// IsOpen must be saved before it is cleared; in the other order the saved value would
        /// always be false and the popup would never reopen. Clearing it also re-enables the owner
        /// through IsOpenChanged.
        /// </summary>
        private void Owner_Deactivated(object sender, System.EventArgs e)
        {
            _isOpenBeforeDeactivation = IsOpen;
            IsOpen = false;
        }

        #endregion

        #region draggable

        private bool _isDragging = false;
        /// <summary>
        /// Holds the open state captured at the owner's last deactivation. It is false until the
        /// first deactivation.
        /// </summary>
        private bool _isOpenBeforeDeactivation = false;
        private Border _brdHeader;
        /// <summary>
        /// Pointer position at the press, measured against the root of the window or popup that
        /// hosts the header. Each move is measured from it.
        /// </summary>
        private Point _draggingStartPoint;

        /// <summary>
        /// Assumes the template contains a Border named brdHeader. If that part is missing,
        /// _brdHeader stays null and the event subscription throws. A part of another type fails
        /// the cast.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _brdHeader = (Border)GetTemplateChild("brdHeader");
            _brdHeader.MouseDown += BrdHeader_MouseDown;
            _brdHeader.MouseUp += BrdHeader_MouseUp;
            _brdHeader.MouseMove += BrdHeader_MouseMove;
        }

        /// <summary>
        /// Moves only while the left button is held. Each move adds the pointer's distance from the
        /// press point to the current offsets. For example, pressed at (100, 50) with offsets (0,
        /// 0), a move read at (110, 55) gives offsets (10, 5).
        /// </summary>
        private void BrdHeader_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var mousePositionOnScreen = e.GetPosition(null);
                var popupPositionOnScreen = new Point(mousePositionOnScreen.X + HorizontalOffset, mousePositionOnScreen.Y + VerticalOffset);

                VerticalOffset = popupPositionOnScreen.Y - _draggingStartPoint.Y;
                HorizontalOffset = popupPositionOnScreen.X - _draggingStartPoint.X;
            }
        }

        /// <summary>
        /// Releasing capture hands mouse input back to the rest of the UI once the button is up.
        /// </summary>
        private void BrdHeader_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _isDragging = false;
            (sender as Border).ReleaseMouseCapture();
        }

        /// <summary>
        /// Capturing the mouse keeps MouseMove and MouseUp coming to the header when a quick drag
        /// takes the pointer outside it.
        /// </summary>
        private void BrdHeader_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _isDragging = true;
            _draggingStartPoint = e.GetPosition(null);
            (sender as Border).CaptureMouse();
        }
        #endregion
    }
}
