/*
 * Lets a control's content be lifted into its own ChromeWindow and put back. Setting IsFloating
 * true moves Content into a new window owned by the main window, sized, titled and coloured from
 * this control's properties. Setting it false, the user closing that window, or unloading the
 * control brings the content back. Content is cleared on one side before the other receives it,
 * since a WPF element can have only one logical parent. When HideWithParent is set,
 * ParentElement's visibility shows and hides the floating window, and FloatingChanged reports each
 * move.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
	/// <summary>
	/// Floating is true after the content moves into the window and false after it returns.
	/// </summary>
	public class FloatingChangedEventArgs : EventArgs
	{
		public FloatingChangedEventArgs()
		{

		}

		public FloatingChangedEventArgs(bool floating)
		{
			this.Floating = floating;
		}

		public bool Floating { get; set; }
	}

	public class FloatableContentControl : ContentControl
	{
		#region Fields and constants

		/// <summary>
		/// Non-null from FloatContent until RestoreContent; both methods and the visibility
		/// handlers use it as the floating flag.
		/// </summary>
		private Window _floatingWindow;
		private ContentPresenter _contentPresenter;

		public static readonly DependencyProperty IsFloatingProperty =
			DependencyProperty.Register(
				"IsFloating",
				typeof(bool),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: false,
					propertyChangedCallback: OnIsFloatingChanged
				)
			);

		/// <summary>
		/// Read only when the window is created, so a later change leaves an open floating window's
		/// size unchanged.
		/// </summary>
		public static readonly DependencyProperty WindowWidthProperty =
			DependencyProperty.Register(
				"WindowWidth",
				typeof(double),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: 600.0
				)
			);

		public static readonly DependencyProperty WindowHeightProperty =
			DependencyProperty.Register(
				"WindowHeight",
				typeof(double),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: 371.0
				)
			);

		public static readonly DependencyProperty WindowTitleProperty =
			DependencyProperty.Register(
				"WindowTitle",
				typeof(string),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: "Floating Content"
				)
			);

		/// <summary>
		/// Changing it moves this control's IsVisibleChanged subscription from the old element to
		/// the new one.
		/// </summary>
		public static readonly DependencyProperty ParentElementProperty =
			DependencyProperty.Register(
				"ParentElement",
				typeof(FrameworkElement),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: default(FrameworkElement),
					propertyChangedCallback: parentChangedCallback
				)
			);

		/// <summary>
		/// Read only when ParentElement's visibility changes; setting it alone neither shows nor
		/// hides the window.
		/// </summary>
		public static readonly DependencyProperty HideWithParentProperty =
			DependencyProperty.RegisterAttached(
				"HideWithParent",
				typeof(bool),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: false
				)
			);

		public static readonly DependencyProperty TitlebarHeightProperty =
			DependencyProperty.Register(
				"TitlebarHeight",
				typeof(double),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: 32.0
				)
			);

		/// <summary>
		/// Registered under the name TitlebarBackground, matching the CLR wrapper, so XAML and
		/// bindings use that name rather than the field's.
		/// </summary>
		public static readonly DependencyProperty TitlebarHBackgroundProperty =
			DependencyProperty.Register(
				"TitlebarBackground",
				typeof(SolidColorBrush),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: new SolidColorBrush(Color.FromArgb(255, 96, 96, 96))
				)
			);

		public static readonly DependencyProperty TitlebarHForegroundProperty =
			DependencyProperty.Register(
				"TitlebarForeground",
				typeof(SolidColorBrush),
				typeof(FloatableContentControl),
				new PropertyMetadata(
					defaultValue: Brushes.White
				)
			);

		#endregion

		#region Events
		
		public delegate void FloatingChangedEventHandler(object sender, FloatingChangedEventArgs e);

		public event FloatingChangedEventHandler FloatingChanged;

		#endregion

		#region Construction and property registration

		static FloatableContentControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(
				typeof(FloatableContentControl),
				new FrameworkPropertyMetadata(typeof(FloatableContentControl))
			);
		}

		#endregion

		#region Properties

		public bool IsFloating
		{
			get => (bool)GetValue(IsFloatingProperty);
			set => SetValue(IsFloatingProperty, value);
		}

		public double WindowWidth
		{
			get => (double)GetValue(WindowWidthProperty);
			set => SetValue(WindowWidthProperty, value);
		}

		public double WindowHeight
		{
			get => (double)GetValue(WindowHeightProperty);
			set => SetValue(WindowHeightProperty, value);
		}

		public string WindowTitle
		{
			get => (string)GetValue(WindowTitleProperty);
			set => SetValue(WindowTitleProperty, value);
		}

		private static void parentChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The old element is unhooked first, also when the value is cleared to null.
			if (e.OldValue != null)
			{
				(e.OldValue as FrameworkElement).IsVisibleChanged -= (d as FloatableContentControl).parentVisibleChanged;
			}
			if (e.NewValue == null)
			{
				return;
			}
			(e.NewValue as FrameworkElement).IsVisibleChanged += (d as FloatableContentControl).parentVisibleChanged;
		}

		/// <summary>
		/// ParentElement is the element that raised this, since the subscription moves whenever
		/// ParentElement changes; with no floating window there is nothing to show or hide.
		/// </summary>
		private void parentVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (HideWithParent)
			{
				if (_floatingWindow != null)
				{

					if (ParentElement.IsVisible)
						_floatingWindow.Show();
					else
						_floatingWindow.Hide();
				}
			}
		}

		public FrameworkElement ParentElement
		{
			get => (FrameworkElement)GetValue(ParentElementProperty);
			set => SetValue(ParentElementProperty, value);
		}

		public bool HideWithParent
		{
			get => (bool)GetValue(HideWithParentProperty);
			set => SetValue(HideWithParentProperty, value);
		}

		public double TitlebarHeight
		{
			get => (double)GetValue(TitlebarHeightProperty);
			set => SetValue(TitlebarHeightProperty, value);
		}

		public SolidColorBrush TitlebarBackground
		{
			get => (SolidColorBrush)GetValue(TitlebarHBackgroundProperty);
			set => SetValue(TitlebarHBackgroundProperty, value);
		}

		public SolidColorBrush TitlebarForeground
		{
			get => (SolidColorBrush)GetValue(TitlebarHForegroundProperty);
			set => SetValue(TitlebarHForegroundProperty, value);
		}
		#endregion

		#region Property callbacks

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The as-cast leaves the field null when the template has no PART_ContentHost or that
			// part is not a ContentPresenter.
			_contentPresenter = this.GetTemplateChild("PART_ContentHost") as ContentPresenter;
		}

		public FloatableContentControl()
		{
			// Unload closes the window and gives the content back.
			this.Unloaded += new RoutedEventHandler(OnControlUnloaded);
		}

		/// <summary>
		/// The callback runs only when the value actually changes, so true followed by true never
		/// floats twice; true calls FloatContent and false calls RestoreContent.
		/// </summary>
		private static void OnIsFloatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FloatableContentControl ctrl = d as FloatableContentControl;
			if (ctrl != null && e.NewValue != null && e.NewValue is bool)
			{
				if ((bool)e.NewValue)
				{
					ctrl.FloatContent();
				}
				else
				{
					ctrl.RestoreContent();
				}
			}
		}

		#endregion

		#region Methods

		private void FloatContent()
		{
			// Return if already floating
			if (_floatingWindow != null) return;

			// Get the content and remove it from the control
			var content = Content;
			// The content must leave this control before the window takes it, because an element
			// that already has a logical parent cannot be given another. The window copies
			// DataContext and is owned by the main window, which it is centred over.
			Content = null;

			// Create the floating window
			_floatingWindow = new ChromeWindow()
			{
				Content = content,
				DataContext = DataContext, // Set data context so the floating content bindings still work

				Width = WindowWidth,
				Height = WindowHeight,
				Title = WindowTitle,
				Owner = Application.Current.MainWindow,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				Background = Background,
				ShowInTaskbar = true,
				TitleBarBackground = TitlebarBackground,
				TitleBarForeground = TitlebarForeground,
				TitleBarHeight = TitlebarHeight,
				ShowIcon = false
			};

			// Lets a user closing the window bring the content back; RestoreContent detaches this
			// handler before its own Close, so that path does not run twice.
			_floatingWindow.Closed += FloatingWindow_Closed;
			_floatingWindow.IsVisibleChanged += (s, e) =>
			{
				// Returns once RestoreContent has cleared the field; otherwise the window takes
				// focus each time it becomes visible, including when parentVisibleChanged shows it
				// again.
				if (_floatingWindow == null) return;
				if (_floatingWindow.IsVisible)
					_floatingWindow.Focus();
			};
			_floatingWindow.Show();

			FloatingChanged?.Invoke(this, new FloatingChangedEventArgs(floating: true));
		}

		private void RestoreContent()
		{
			// Return if not floating
			if (_floatingWindow == null) return;

			// Get the floating content and remove it from the window
			var content = _floatingWindow.Content;
			_floatingWindow.Closed -= FloatingWindow_Closed;
			// Clears the window's content before it is assigned here, for the same single-parent
			// rule that FloatContent keeps.
			_floatingWindow.Content = null;
			_floatingWindow.Close();

			// Restore the content to this control
			Content = content;
			// Cleared only after the content is back and before FloatingChanged fires, so handlers
			// find no floating window.
			_floatingWindow = null;
			FloatingChanged?.Invoke(this, new FloatingChangedEventArgs(floating: false));
		}

		/// <summary>
		/// When the user closes the window, Closed fires, IsFloating goes from true to false,
		/// OnIsFloatingChanged calls RestoreContent, and the content returns to this control.
		/// </summary>
		private void FloatingWindow_Closed(object sender, EventArgs e)
		{
			// Set to !IsFloating only when it's initiated by the user not when it's programatically
			if (IsFloating)
				IsFloating = false;
		}

		private void OnControlUnloaded(object sender, RoutedEventArgs e)
		{
			if (_floatingWindow != null)
			{
				// The content comes back to this control and IsFloating follows, so nothing is
				// lost and the control can float again once loaded.
				RestoreContent();
				// RestoreContent has already cleared the field, so the RestoreContent reached
				// through this change returns at once; SetCurrentValue changes the value without
				// replacing a binding on IsFloating.
				SetCurrentValue(IsFloatingProperty, false);
			}
		}

		#endregion
	}
}
