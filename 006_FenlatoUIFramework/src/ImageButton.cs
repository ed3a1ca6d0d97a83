/*
 * A Button with its own default style key and an ImageSource string property that the control
 * never reads itself, left for its template or bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    public class ImageButton : Button
    {
        public static readonly DependencyProperty ImageSourceProperty =
           DependencyProperty.Register("ImageSource", typeof(string),
           typeof(ImageButton));

        static ImageButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton),
                new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
    }
}
