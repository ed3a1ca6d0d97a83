/*
 * Implements a borderless, transparent window whose chrome comes from its default style's
 * template. OnApplyTemplate finds the header, restore and pin parts and attaches the dragging,
 * maximize-or-restore and hide handlers to them. Closing is turned into hiding unless shouldClose
 * is set, so one instance can be shown again. Window state changes are mirrored into IsMaximized
 * and IsRestored and announced through PropertyChanged, as is PopupContent, for the template to
 * bind to.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;

namespace Fenlato.UI.Framework
{
    public class PopupWindow : Window, INotifyPropertyChanged
    {
        private Point _startLocation;        
        private Label _label;
        private Border _restore;
        private Border _pin;        

        /// <summary>
        /// While false, closing the window hides it instead.
        /// </summary>
        public bool shouldClose = false;
        /// <summary>
        /// Plain properties kept opposite each other by Window_StateChanged; a minimized state
        /// leaves both as they were.
        /// </summary>
        public bool IsMaximized { get; set; } = false;
        public bool IsRestored { get; set; } = true;        
        /// <summary>
        /// Registered without metadata, so these brushes have no default and stay null until a
        /// style or caller sets them.
        /// </summary>
        public static DependencyProperty PopUpWindowForeBrushProperty;
        public static DependencyProperty PopUpWindowBackgroundBrushProperty;
        public static DependencyProperty PopUpWindowBordersBrushProperty;        

        private UIElement _content = null;

        public event PropertyChangedEventHandler PropertyChanged;
        static PopupWindow()
        {
            HeaderTextProperty = DependencyProperty.Register(
             "HeaderText", typeof(string), typeof(PopupWindow), null);

            PopUpWindowForeBrushProperty = DependencyProperty.Register(
                "PopUpWindowForeBrush", typeof(Brush), typeof(PopupWindow), null);

            PopUpWindowBordersBrushProperty = DependencyProperty.Register(
                "PopUpWindowBordersBrush", typeof(Brush), typeof(PopupWindow), null);

            PopUpWindowBackgroundBrushProperty = DependencyProperty.Register(
                "PopUpWindowBackgroundBrush", typeof(Brush), typeof(PopupWindow), null);
            // Points the default style key at this type, so the theme style for PopupWindow
            // supplies the template and its named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupWindow), new FrameworkPropertyMetadata(typeof(PopupWindow)));

        }

        public PopupWindow()
        {
            // WPF allows transparency only together with WindowStyle None, and both must be set
            // before the window is first shown.
            AllowsTransparency = true;
            WindowStyle = WindowStyle.None;
            Background = new SolidColorBrush(Colors.Transparent);
        }

        public Brush PopUpWindowForeBrush
        {
            get { return (Brush)GetValue(PopUpWindowForeBrushProperty); }
            set { SetValue(PopUpWindowForeBrushProperty, value); }
        }

        public Brush PopUpWindowBordersBrush
        {
            get { return (Brush)GetValue(PopUpWindowBordersBrushProperty); }
            set { SetValue(PopUpWindowBordersBrushProperty, value); }
        }        

        public Brush PopUpWindowBackgroundBrush
        {
            get { return (Brush)GetValue(PopUpWindowBackgroundBrushProperty); }
            set { SetValue(PopUpWindowBackgroundBrushProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are detached from the previous parts first, so a re-applied template leaves
            // none on controls it replaced.
            if (_label != null)
                _label.MouseMove -= TitleBarMouseMove;
            if (_restore != null)
                _restore.MouseLeftButtonUp -= MaxRestoreClick;
            if (_pin != null)
                _pin.MouseLeftButtonUp -= PinClick;            

            // The template must name these parts _header, _restore and _pin; a missing or
            // differently typed part yields null here.
            _label = GetTemplateChild("_header") as Label;
            _restore = GetTemplateChild("_restore") as Border;
            _pin = GetTemplateChild("_pin") as Border;
            IsVisibleChanged += PopupWindow_IsVisibleChanged;
            Closing += PopUpWindow_Closing;

            StateChanged += Window_StateChanged;
            _label.MouseMove += TitleBarMouseMove;
            _restore.MouseLeftButtonUp += MaxRestoreClick;
            _pin.MouseLeftButtonUp += PinClick;            
        }

        private void PopUpWindow_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling and hiding keeps the window and its content alive for a later Show.
            if (!shouldClose)
            {
                e.Cancel = true;
                Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void PopupWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Console.WriteLine(e.NewValue);
            Console.WriteLine(e.OldValue);

            if((bool) e.NewValue)
            {
            }
        }

        private void _header_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).ReleaseMouseCapture();
        }

        private void TitleBarMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Dragging a maximized window first restores it under the pointer. Example:
                // pointer X 900, restored width 400 gives Left 700, clamped to keep it within the
                // maximized window's ActualWidth.
                if (WindowState == WindowState.Maximized)
                {
                    //Calculating correct left value for _restored window, to have the same relative position of mouse pointer
                    var mouseHorizontalPosRatio = e.GetPosition(this).X;
                    // RestoreBounds holds the size the window will take when it returns to Normal.
                    var restoreWidth = RestoreBounds.Width;
                    var halfRestoreWidth = restoreWidth / 2;

                    double left = mouseHorizontalPosRatio - halfRestoreWidth;

                    // Example: pointer X 100 with restored width 400 gives -100, so Left becomes 0
                    // and the window starts at the left edge.
                    if (left < 0)
                        left = 0;
                    else if ((left + restoreWidth) > ActualWidth)
                        left = ActualWidth - restoreWidth;

                    Left = left;
                    Top = 0;
                    WindowState = WindowState.Normal;
                }

                // DragMove moves the window with the pointer while the left button stays down.
                DragMove();
            }
        }

        private void PinClick(object sender, MouseButtonEventArgs e)
        {
            // Resetting to Normal before hiding means the window reappears restored, not
            // maximized.
            WindowState = WindowState.Normal;
            Hide();
        }

        /// <summary>
        /// Raises both property names in either branch, so bindings on IsMaximized and IsRestored
        /// always see the pair change together.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Normal)
            {
                IsMaximized = false;
                IsRestored = true;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsMaximized"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsRestored"));
            }
            else if (WindowState == WindowState.Maximized)
            {
                IsRestored = false;
                IsMaximized = true;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsMaximized"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsRestored"));
            }
        }

        private void MaxRestoreClick(object sender, MouseButtonEventArgs e)
        {
            // Any state other than Maximized, including Minimized, goes to Maximized.
            if (WindowState == WindowState.Maximized)
                WindowState = WindowState.Normal;
            else
                WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Places the window's top-left corner at the given point, shows it and starts a drag at
        /// once; DragMove needs the left mouse button to be held when this is called.
        /// </summary>
        public void ShowAtMousePosition(Point startLocation)
        {
            _startLocation = startLocation;
            Left = startLocation.X;
            Top = startLocation.Y;
            Show();            
            DragMove();
        }

        public static DependencyProperty HeaderTextProperty;
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        /// Kept in a private field rather than Window.Content, so the template shows it only
        /// through a binding that listens to PropertyChanged.
        /// </summary>
        public UIElement PopupContent
        {
            get => _content;
            set {
                _content = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PopupContent"));
                // The restore part keeps one MouseUp handler however often this is assigned, and
                // nothing is added before a template has been applied.
                if (_restore != null)
                {
                    _restore.MouseUp -= _header_MouseUp;
                    _restore.MouseUp += _header_MouseUp;
                }

            }
        }
    }
}
