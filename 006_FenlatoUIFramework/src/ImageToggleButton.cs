/*
 * A CheckableImage whose template must contain a ToggleButton named PART_toggleButton. Once the
 * template is applied, the inner button's Checked and Unchecked events are passed on through this
 * control's own events of the same names, with the inner button as the sender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// An implementation of a ToggleButton control that supports different states
    /// and uses images for the different states along with a caption.
    /// </summary>
    public class ImageToggleButton : CheckableImage
    {
        ToggleButton toggleButton;
        
        public ImageToggleButton()
            : base()
        { }

        static ImageToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageToggleButton),
                new FrameworkPropertyMetadata(typeof(ImageToggleButton)));
        }

        /// <summary>
        /// Plain CLR events rather than routed ones, so only handlers attached directly to this
        /// control receive them.
        /// </summary>
        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one of another type, leaves toggleButton null, and the next line
            // throws.
            toggleButton = GetTemplateChild("PART_toggleButton") as ToggleButton;
            toggleButton.Checked += this.ToggleButton_Checked;
            toggleButton.Unchecked += this.ToggleButton_Unchecked;
        }

        void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            if (Checked != null)
            {
                Checked(sender, e);
            }
        }

        void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            if (Unchecked != null)
            {
                Unchecked(sender, e);
            }
        }
    }
}
