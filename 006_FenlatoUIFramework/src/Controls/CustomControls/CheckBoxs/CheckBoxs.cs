/*
 * CheckBox subclass that adds three Brush dependency properties for foreground, border and
 * background. These brushes only take effect if the default style looked up for this type binds to
 * them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenlato.UI.Framework.Controls.CustomControls.CheckBoxs
{
    public class CheckBoxs : CheckBox
    {
        /// <summary>
        /// Registered without metadata, so each brush starts as null and no callback runs when it
        /// changes.
        /// </summary>
        public static DependencyProperty CustomCheckBoxForegroundProperty = DependencyProperty.Register
                             ("CustomCheckBoxForeground", typeof(Brush),
                                  typeof(CheckBoxs));
        public static DependencyProperty CustomCheckBoxBorderBrushProperty = DependencyProperty.Register
                               ("CustomCheckBoxBorderBrush", typeof(Brush),
                                    typeof(CheckBoxs));
        public static DependencyProperty CustomCheckBoxBackgroundProperty = DependencyProperty.Register
                               ("CustomCheckBoxBackground", typeof(Brush),
                                    typeof(CheckBoxs));
        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the theme style keyed to CheckBoxs instead
        /// of CheckBox; without it the stock CheckBox template is used and none of these brushes
        /// are read.
        /// </summary>
        static CheckBoxs()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckBoxs),
                new FrameworkPropertyMetadata(typeof(CheckBoxs)));
        }
        /// <summary>
        /// The wrapper only forwards to GetValue and SetValue. XAML, styles and bindings set the
        /// dependency property directly, so logic added to this setter would be skipped.
        /// </summary>
        public Brush CustomCheckBoxForeground
        {
            get { return (Brush)GetValue(CustomCheckBoxForegroundProperty); }
            set { SetValue(CustomCheckBoxForegroundProperty, value); }
        }
        public Brush CustomCheckBoxBorderBrush
        {
            get { return (Brush)GetValue(CustomCheckBoxBorderBrushProperty); }
            set { SetValue(CustomCheckBoxBorderBrushProperty, value); }
        }
        public Brush CustomCheckBoxBackground
        {
            get { return (Brush)GetValue(CustomCheckBoxBackgroundProperty); }
            set { SetValue(CustomCheckBoxBackgroundProperty, value); }
        }
    }
}
