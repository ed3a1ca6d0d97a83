/*
 * A CheckableImage that behaves like a radio button: when one instance becomes checked, checked
 * ImageRadioButton siblings under the same parent that share its GroupName are unchecked. The
 * static constructor gives the type its own default style and adds this type's change callback to
 * IsChecked.
 */
using System.Windows;
using System.Windows.Media;

namespace Fenlato.UI.Framework
{
    public class ImageRadioButton : CheckableImage
    {
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register("GroupName", typeof(string), typeof(ImageRadioButton));

        static ImageRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageRadioButton),
                new FrameworkPropertyMetadata(typeof(ImageRadioButton)));

            IsCheckedProperty.OverrideMetadata(typeof(ImageRadioButton),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(isCheckedPropertyChanged)));
        }

        /// <summary>
        /// Occurs when the value of the <see cref="IsChecked"/> property changes.
        /// </summary>
        private static void isCheckedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {	// When the IsChecked property changes

            var isChecked = (bool)e.NewValue;
            // Unchecking is ignored, so clearing a sibling below re-enters this callback only to
            // return at once.
            if (!isChecked)
                return;

            var self = (ImageRadioButton)d;
            var parent = self.GetUIParentCore();
            // A button with no parent yet has no group to clear.
            if (parent == null)
                return;
            // Scans only the parent's direct visual children. The exact-type test skips
            // subclasses, and string equality means a null GroupName matches only another null
            // one.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var controlChild = VisualTreeHelper.GetChild(parent, i);
                if (controlChild.GetType() == typeof(ImageRadioButton))
                {
                    var otherRadioButton = (ImageRadioButton)controlChild;
                    if (otherRadioButton.IsChecked && otherRadioButton.GroupName == self.GroupName && otherRadioButton != self)
                        otherRadioButton.IsChecked = false;
                }
            }
        }

        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }
    }
}
