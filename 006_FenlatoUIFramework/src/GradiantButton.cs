/*
 * Defines a Button subclass whose look comes from a theme style keyed to its own type. It exposes
 * brushes, a border thickness and a corner radius as dependency properties for that style's
 * template to bind. The static constructor registers every property before any instance exists.
 * Each instance then takes its corner radius from an application resource and centres its content
 * once its template is applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

using Fenlato.UI.Framework;
namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Child elements written inside the tag in XAML become the button's Content.
    /// </summary>
    [ContentProperty("Content")]
    public class GradiantButton : Button
    {
        public GradiantButton()
        {
            // FindResource throws if no resource with this key is reachable, so the control cannot
            // be constructed without it; the value is stored as a local value, which outranks any
            // CornerRadius setter in a style.
            CornerRadius = (CornerRadius)FindResource("CornerRadiusAll");
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);


        }

        public override void OnApplyTemplate()
        {

            base.OnApplyTemplate();
            // Both alignments are written as local values every time the template is applied,
            // replacing whatever alignment markup set earlier.
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
        }

        private System.Windows.Controls.Button button;

        public static DependencyProperty EnabledLabelsBrushProperty;

        public Brush GradientButtonBordersBrush
        {
            get { return (Brush)GetValue(GradientButtonBordersBrushProperty); }
            set { SetValue(GradientButtonBordersBrushProperty, value); }

        }


        public Brush EnabledLabelsBrush
        {
            get { return (Brush)GetValue(EnabledLabelsBrushProperty); }
            set { SetValue(EnabledLabelsBrushProperty, value); }

        }

        public static DependencyProperty DisabledLabelsBrushProperty;
        public static DependencyProperty GradientButtonBackgroundBrushProperty;
        public static DependencyProperty GradientButtonBordersBrushProperty;
        public static DependencyProperty GradientButtonBorderThicknessProperty;

        public static DependencyProperty CornerRadiusProperty;
        public Brush DisabledLabelsBrush
        {
            get { return (Brush)GetValue(DisabledLabelsBrushProperty); }
            set { SetValue(DisabledLabelsBrushProperty, value); }

        }

        static GradiantButton()
        {
            // Makes WPF look up the default style under this type's key instead of Button's, so
            // the theme must supply a style for GradiantButton.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GradiantButton),
                new FrameworkPropertyMetadata(typeof(GradiantButton)));

            EnabledLabelsBrushProperty = DependencyProperty.Register("EnabledLabelsBrush", typeof(Brush), typeof(GradiantButton));
            DisabledLabelsBrushProperty = DependencyProperty.Register("DisabledLabelsBrush", typeof(Brush), typeof(GradiantButton));
            GradientButtonBackgroundBrushProperty = DependencyProperty.Register("GradientButtonBackgroundBrush", typeof(Brush), typeof(GradiantButton),new PropertyMetadata(null));
            GradientButtonBordersBrushProperty = DependencyProperty.Register("GradientButtonBordersBrush", typeof(Brush), typeof(GradiantButton));
            // Only the border thickness has a non-trivial default, 0.8; the brushes default to
            // null, and CornerRadius has all-zero corners until the constructor assigns it.
            GradientButtonBorderThicknessProperty = DependencyProperty.Register("GradientButtonBorderThickness", typeof(double), typeof(GradiantButton), new PropertyMetadata(0.8));
            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(GradiantButton));
        }

        public Brush GradientButtonBackgroundBrush
        {
            get => (Brush)GetValue(GradientButtonBackgroundBrushProperty);
            set => SetValue(GradientButtonBackgroundBrushProperty, value);
        }

        public double GradientButtonBorderThickness
        {
            get { return (double)GetValue(GradientButtonBorderThicknessProperty); }
            set { SetValue(GradientButtonBorderThicknessProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Hides the inherited Click but adds and removes handlers on the same Button.ClickEvent,
        /// so subscribers receive the ordinary button click.
        /// </summary>
        public new event RoutedEventHandler Click
        {
            add { AddHandler(Button.ClickEvent, value); }
            remove { RemoveHandler(Button.ClickEvent, value); }
        }
    }
}
