/*
 * A switch-style toggle button whose template provides a track, a sliding thumb, and inner and
 * outer content hosts. OnApplyTemplate caches those parts, puts a TranslateTransform on the thumb
 * and hooks the size, check and load events. Every state or property change ends in UpdateContent.
 * That method applies the checked or unchecked brushes and contents, forces layout, and then calls
 * UpdateThumbPosition to slide the thumb to its end of the track. Any IsChecked value other than
 * true, including the null indeterminate state, is shown as unchecked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Fenlato.UI.Framework
{
    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        /// <summary>
        /// The transform that moves the thumb. A new one is made on each template application and
        /// replaces the thumb's RenderTransform.
        /// </summary>
        private TranslateTransform _thumbTransform;
        /// <summary>
        /// Template parts. Any of them is null when the template lacks it, and the methods below
        /// skip work that needs a null part.
        /// </summary>
        private FrameworkElement _thumb;
        private FrameworkElement _track;
        private ContentPresenter _contentHost;
        private ContentPresenter _outerContentHost;


        static ToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToggleButton), new FrameworkPropertyMetadata(typeof(ToggleButton)));
        }

        /// <summary>
        /// Shown in the inner content host while checked. It defaults to the string On, and
        /// UncheckedContent defaults to Off.
        /// </summary>
        public object CheckedContent
        {
            get => GetValue(CheckedContentProperty);
            set => SetValue(CheckedContentProperty, value);
        }

        public object UncheckedContent
        {
            get => GetValue(UncheckedContentProperty);
            set => SetValue(UncheckedContentProperty, value);
        }

        public object CheckedOuterContent
        {
            get => GetValue(CheckedOuterContentProperty);
            set => SetValue(CheckedOuterContentProperty, value);
        }

        public object UncheckedOuterContent
        {
            get => GetValue(UncheckedOuterContentProperty);
            set => SetValue(UncheckedOuterContentProperty, value);
        }

        public Brush CheckedBackground
        {
            get => (Brush)GetValue(CheckedBackgroundProperty);
            set => SetValue(CheckedBackgroundProperty, value);
        }

        public Brush UncheckedBackground
        {
            get => (Brush)GetValue(UncheckedBackgroundProperty);
            set => SetValue(UncheckedBackgroundProperty, value);
        }

        public Brush CheckedThumbBackground
        {
            get => (Brush)GetValue(CheckedThumbBackgroundProperty);
            set => SetValue(CheckedThumbBackgroundProperty, value);
        }

        public Brush UncheckedThumbBackground
        {
            get => (Brush)GetValue(UncheckedThumbBackgroundProperty);
            set => SetValue(UncheckedThumbBackgroundProperty, value);
        }

        // Dependency properties to allow styling/content binding from XAML
        public static readonly DependencyProperty CheckedContentProperty =
            DependencyProperty.Register(nameof(CheckedContent), typeof(object), typeof(ToggleButton), new PropertyMetadata("On", OnVisualStateContentChanged));

        public static readonly DependencyProperty UncheckedContentProperty =
            DependencyProperty.Register(nameof(UncheckedContent), typeof(object), typeof(ToggleButton), new PropertyMetadata("Off", OnVisualStateContentChanged));

        // Outer content shown on the opposite side of the thumb (displays CheckedOuterContent when checked,
        // UncheckedOuterContent when unchecked). This allows two opposing labels instead of swapping the same
        // label inside the track as the thumb moves.
        public static readonly DependencyProperty CheckedOuterContentProperty =
            DependencyProperty.Register(nameof(CheckedOuterContent), typeof(object), typeof(ToggleButton), new PropertyMetadata("On", OnVisualStateContentChanged));

        public static readonly DependencyProperty UncheckedOuterContentProperty =
            DependencyProperty.Register(nameof(UncheckedOuterContent), typeof(object), typeof(ToggleButton), new PropertyMetadata("Off", OnVisualStateContentChanged));

        /// <summary>
        /// The track brush while checked: green by default, against light grey for the unchecked
        /// state.
        /// </summary>
        public static readonly DependencyProperty CheckedBackgroundProperty =
            DependencyProperty.Register(nameof(CheckedBackground), typeof(Brush), typeof(ToggleButton), new PropertyMetadata(Brushes.Green, OnVisualStateContentChanged));

        public static readonly DependencyProperty UncheckedBackgroundProperty =
            DependencyProperty.Register(nameof(UncheckedBackground), typeof(Brush), typeof(ToggleButton), new PropertyMetadata(Brushes.LightGray, OnVisualStateContentChanged));

        public static readonly DependencyProperty CheckedThumbBackgroundProperty =
            DependencyProperty.Register(nameof(CheckedThumbBackground), typeof(Brush), typeof(ToggleButton), new PropertyMetadata(Brushes.White, OnVisualStateContentChanged));

        public static readonly DependencyProperty UncheckedThumbBackgroundProperty =
            DependencyProperty.Register(nameof(UncheckedThumbBackground), typeof(Brush), typeof(ToggleButton), new PropertyMetadata(Brushes.White, OnVisualStateContentChanged));

        /// <summary>
        /// One callback shared by all the state-dependent properties, so any change redraws brushes
        /// and content and moves the thumb. Before a template is applied the parts are null, and
        /// only layout and the null-guarded thumb update run.
        /// </summary>
        private static void OnVisualStateContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ToggleButton t)
                t.UpdateContent();
        }

        // Width for the outer content host. Use GridLength so callers can pass numeric pixels or star sizes.
        public static DependencyProperty OuterContentWidthProperty = DependencyProperty.Register(nameof(OuterContentWidth), typeof(GridLength), typeof(ToggleButton), new PropertyMetadata(GridLength.Auto, OnVisualStateContentChanged));

        /// <summary>
        /// Its change callback re-runs UpdateContent, which lays the control out again and
        /// repositions the thumb for the new width.
        /// </summary>
        public GridLength OuterContentWidth
        {
            get => (GridLength)GetValue(OuterContentWidthProperty);
            set => SetValue(OuterContentWidthProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // --- Element references ---
            _thumb = GetTemplateChild("PART_Thumb") as FrameworkElement;
            _track = GetTemplateChild("PART_Track") as FrameworkElement;
            _contentHost = GetTemplateChild("PART_InnerContentHost") as ContentPresenter;
            _outerContentHost = GetTemplateChild("PART_OuterContentHost") as ContentPresenter;

            // --- Setup movement transform ---
            if (_thumb != null)
            {
                // A fresh transform starts at X = 0 until the first position update.
                _thumbTransform = new TranslateTransform();
                _thumb.RenderTransform = _thumbTransform;
            }

            // --- Position thumb at initial state ---
            UpdateThumbPosition(animate: true);

            // --- React to state & size changes ---
            // Removed before being added, so a reapplied template attaches each handler once.
            SizeChanged -= ToggleButton_SizeChanged;
            SizeChanged += ToggleButton_SizeChanged;
            Checked -= ToggleButton_UpdateContent;
            Checked += ToggleButton_UpdateContent;
            Unchecked -= ToggleButton_UpdateContent;
            Unchecked += ToggleButton_UpdateContent;

            // --- Update content and colors ---
            Loaded -= ToggleButton_UpdateContent;
            Loaded += ToggleButton_UpdateContent;
            // Applies the state at once. The Loaded handler repeats this after the parts have
            // their sizes.
            UpdateContent();
        }

        /// <summary>
        /// A resize changes the track width, and with it the thumb's end position.
        /// </summary>
        private void ToggleButton_SizeChanged(object sender, SizeChangedEventArgs e) => UpdateThumbPosition(animate: true);
        private void ToggleButton_UpdateContent(object sender, RoutedEventArgs e) => UpdateContent();

        private void UpdateThumbPosition(bool animate = true)
        {
            if (_thumb == null || _thumbTransform == null || _track == null)
                return;

            // Example: a 50-wide track and a 20-wide thumb give maxOffset 26, so the thumb slides
            // between X = 2 and X = 26. Before layout both widths are 0 and maxOffset is -4;
            // SizeChanged and Loaded run this again once real sizes exist.
            double maxOffset = _track.ActualWidth - _thumb.ActualWidth - 4; // 2px padding each side
            double startOffset = 2;
            // IsChecked is a nullable bool, and null counts as unchecked.
            double targetOffset = IsChecked == true ? maxOffset : startOffset;

            if (animate)
            {
                // Only To is set, so the slide starts from the thumb's current position. A new
                // BeginAnimation takes over a running one mid-slide.
                var animation = new DoubleAnimation
                {
                    To = targetOffset,
                    Duration = TimeSpan.FromMilliseconds(120),
                    EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut }
                };

                _thumbTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            }
            else
            {
                // The running animation is removed first, because while it holds X a value set
                // directly would not show.
                _thumbTransform.BeginAnimation(TranslateTransform.XProperty, null);
                _thumbTransform.X = targetOffset;
            }
        }

        /// <summary>
        /// Applies the brushes and content for the current state, then repositions the thumb.
        /// </summary>
        private void UpdateContent()
        {
            if (_track != null)
            {
                // PART_Track is treated as a Border here, while the thumb is filled only when it
                // is a Shape.
                var bg = IsChecked == true ? CheckedBackground : UncheckedBackground;
                ((_track as Border)).Background = bg;
            }

            if (_thumb != null)
            {
                var thumbBg = IsChecked == true ? CheckedThumbBackground : UncheckedThumbBackground;
                if (_thumb is Shape shape)
                    shape.Fill = thumbBg;
            }

            // Ensure the content presenter displays the correct content
            if (_contentHost != null)
                _contentHost.Content = IsChecked == true ? CheckedContent : UncheckedContent;

            // Update the outer/opposite content so new CheckedOuterContent/UncheckedOuterContent are visible
            if (_outerContentHost != null)
                _outerContentHost.Content = IsChecked == true ? CheckedOuterContent : UncheckedOuterContent;

            // Forces measure and arrange so that ActualWidth reflects new content before the thumb
            // offset is computed from it.
            UpdateLayout();
            UpdateThumbPosition(animate: true);
        }
    }
}
