/*
 * Draws its own window frame through WindowChrome in place of the system one, exposing title-bar
 * colours, height, icon and button visibility as dependency properties for the default style's
 * template to bind. The constructor drops the system window style, installs the chrome and creates
 * commands for the system menu, close, minimize and the maximize toggle. OnApplyTemplate ties
 * StateChanged to a PropertyChanged notice for Borderless and falls back to the executable's
 * associated icon when Icon is unset. AllowsTransparency is shut off both at compile time and at
 * run time.
 */
using Fenlato.UI.Framework.Utilities;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;
using System.Windows.Interop;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Diagnostics;

namespace Fenlato.UI.Framework
{
	public class ChromeWindow : Window, INotifyPropertyChanged
	{
		public void OnPropertyChanged(string name)
		{
			this.PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Starting with an empty handler lets OnPropertyChanged invoke the event without a null
		/// check, even before anyone subscribes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged = delegate { };

		public ICommand MenuCommand { get; set; }
		public ICommand CloseCommand { get; set; }
		public ICommand MinimizeCommand { get; set; }
		public ICommand MaximizeCommand { get; set; }

		#region Dependency properties

		public static readonly DependencyProperty ShowMaximizeButtonProperty =
			DependencyProperty.Register(
				"ShowMaximizeButton",
				typeof(bool),
				typeof(ChromeWindow),
				new PropertyMetadata(defaultValue: true)
			);

		public static readonly DependencyProperty ShowMinimizeButtonProperty =
			DependencyProperty.Register(
				"ShowMinimizeButton",
				typeof(bool),
				typeof(ChromeWindow),
				new PropertyMetadata(defaultValue: true)
			);

		public static readonly DependencyProperty TitleBarBackgroundProperty =
			DependencyProperty.Register(
				"TitleBarBackground",
				typeof(Brush),
				typeof(ChromeWindow),
				new PropertyMetadata(defaultValue: new SolidColorBrush(Color.FromRgb(50, 50, 50)))
			);

		public static readonly DependencyProperty TitleBarForegroundProperty =
			DependencyProperty.Register(
				"TitleBarForeground",
				typeof(Brush),
				typeof(ChromeWindow),
				new PropertyMetadata(defaultValue: Brushes.White)
			);

		/// <summary>
		/// The 32.0 default matches the CaptionHeight literal in the constructor, and the callback
		/// runs only on a change, so both values must be edited together to keep the drag area and
		/// the title bar the same height.
		/// </summary>
		public static readonly DependencyProperty TitleBarHeightProperty =
			DependencyProperty.Register(
				"TitleBarHeight",
				typeof(double),
				typeof(ChromeWindow),
				new PropertyMetadata(defaultValue: 32.0, propertyChangedCallback: TitleBarHeightPropertyChanged)
			);

		public static readonly DependencyProperty ShowIconProperty =
			DependencyProperty.Register(
				nameof(ShowIcon),
				typeof(bool),
				typeof(ChromeWindow),
				new PropertyMetadata(defaultValue: true)
			);

		public static readonly DependencyProperty IconWidthProperty =
			DependencyProperty.Register(
				nameof(IconWidth),
				typeof(double),
				typeof(ChromeWindow),
				new PropertyMetadata(defaultValue: 24.0)
			);

		public static readonly DependencyProperty TitlebarContentProperty =
			DependencyProperty.Register(
				"TitlebarContent",
				typeof(object),
				typeof(ChromeWindow),
				new PropertyMetadata()
			);

		#endregion


		public ChromeWindow()
		{
			WindowStyle = WindowStyle.None;

			// A 4-unit band inside each edge resizes the window and the top 32 units act as its
			// caption; with Aero caption buttons off, the template's own buttons and the commands
			// below handle minimize, maximize and close.
			_windowChrome = new WindowChrome()
			{
				ResizeBorderThickness = new Thickness(uniformLength: 4),
				CaptionHeight = 32,
				UseAeroCaptionButtons = false
			};

			WindowChrome.SetWindowChrome(this, _windowChrome);

			// The system menu opens at the cursor, whose position GetMousePosition converts to
			// screen DIPs.
			MenuCommand = new RelayCommand(
				(p) => SystemCommands.ShowSystemMenu(this, this.GetMousePosition())
			);

			CloseCommand = new RelayCommand((p) => Close());
			MinimizeCommand = new RelayCommand(_ => WindowState = WindowState.Minimized);
			// Maximized goes to Normal; Normal or Minimized goes to Maximized.
			MaximizeCommand = new RelayCommand(_ => WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized);
		}

		static ChromeWindow()
		{
			// Points the default style key at this type, so the style keyed by ChromeWindow in the
			// theme dictionary is applied instead of Window's.
			DefaultStyleKeyProperty.OverrideMetadata(
				typeof(ChromeWindow),
				new FrameworkPropertyMetadata(typeof(ChromeWindow))
			);

			// Disable Window.AllowsTransparency
			AllowsTransparencyProperty.OverrideMetadata(
				typeof(ChromeWindow),
				new FrameworkPropertyMetadata((PropertyChangedCallback)null, new CoerceValueCallback(CoerceAllowsTransparency))
			);
		}

		#region Property overrides

		/// <summary>
		/// Throws for any value, so setting AllowsTransparency through a Window-typed reference or
		/// in a style fails at run time.
		/// </summary>
		private static object CoerceAllowsTransparency(DependencyObject d, object baseValue)
		{
			throw new InvalidOperationException("The 'AllowsTransparency' property is disabled on ChromeWindow.");
		}

		/// <summary>
		/// Hiding the base property with an error-level Obsolete turns any use through a
		/// ChromeWindow-typed reference into a compile error; the accessors throw if reached
		/// anyway.
		/// </summary>
		[Obsolete("The 'AllowsTransparency' property is disabled on ChromeWindow.", true)]
		public new object AllowsTransparency
		{
			get => throw new InvalidOperationException("The 'AllowsTransparency' property is disabled on ChromeWindow.");
			set => throw new InvalidOperationException("The 'AllowsTransparency' property is disabled on ChromeWindow.");
		}

		#endregion 

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			StateChanged += (sender, e) =>
			{
				WindowResized();
			};

			// The resizer is built with this window, and no reference to it is kept here.
			new _ChromeWindow.WindowResizer(
				this
			);

			// Falls back to the icon Windows associates with the running executable; any exception
			// leaves Icon null.
			if (Icon == null)
			{
				try
				{
					Icon = Imaging.CreateBitmapSourceFromHIcon(
						System.Drawing.Icon.ExtractAssociatedIcon(Process.GetCurrentProcess().MainModule.FileName).Handle,
						Int32Rect.Empty,
						BitmapSizeOptions.FromEmptyOptions()
					);
				}
				catch { }
			}
		}

		#region Properties

		/// <summary>
		/// Computed on every read; bindings see changes only through the PropertyChanged notice
		/// that WindowResized raises on StateChanged.
		/// </summary>
		public bool Borderless => (this.WindowState == WindowState.Maximized || mDockPosition != _ChromeWindow.WindowDockPosition.Undocked);

		public bool ShowMaximizeButton
		{
			get => (bool)this.GetValue(ShowMaximizeButtonProperty);
			set => this.SetValue(ShowMaximizeButtonProperty, value);
		}

		public bool ShowMinimizeButton
		{
			get => (bool)GetValue(ShowMinimizeButtonProperty);
			set => SetValue(ShowMinimizeButtonProperty, value);
		}

		public Brush TitleBarBackground
		{
			get => (Brush)GetValue(TitleBarBackgroundProperty);
			set => SetValue(TitleBarBackgroundProperty, value);
		}

		public Brush TitleBarForeground
		{
			get => (Brush)GetValue(TitleBarForegroundProperty);
			set => SetValue(TitleBarForegroundProperty, value);
		}

		private static void TitleBarHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ChromeWindow ctrl = (ChromeWindow)d;
			// Keeps the chrome's caption height equal to TitleBarHeight; for example, setting 40
			// makes the top 40 units act as the caption.
			ctrl._windowChrome.CaptionHeight = (double)e.NewValue;
		}

		public double TitleBarHeight
		{
			get => (double)GetValue(TitleBarHeightProperty);
			set => SetValue(TitleBarHeightProperty, value);
		}

		public bool ShowIcon
		{
			get => (bool)GetValue(ShowIconProperty);
			set => SetValue(ShowIconProperty, value);
		}

		public double IconWidth
		{
			get => (double)GetValue(IconWidthProperty);
			set => SetValue(IconWidthProperty, value);
		}

		public object TitlebarContent
		{
			get => GetValue(TitlebarContentProperty);
			set => SetValue(TitlebarContentProperty, value);
		}
		#endregion

		private void WindowResized()
		{
			OnPropertyChanged("Borderless");
		}

		private WindowChrome _windowChrome;
		private Fenlato.UI.Framework._ChromeWindow.WindowDockPosition mDockPosition = _ChromeWindow.WindowDockPosition.Undocked;

		private Point GetMousePosition()
		{
			var position = Mouse.GetPosition(this);
			// Mouse position is relative to the window; PointToScreen gives it in screen pixels,
			// which are turned back into DIPs. Left and Top would give the restore bounds of a
			// maximized window.
			var screen = PointToScreen(position);
			// TransformFromDevice turns device pixels into DIPs: at 150% scaling a screen point of
			// (300, 150) becomes (200, 100). It needs the window's presentation source, so the
			// window must already be shown.
			return PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(screen);
		}
	}
}
