using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// The properties below are registered on ChromeWindow with owner type ChromeWindow and default
    /// to false; registering the same names elsewhere on ChromeWindow would throw when this type
    /// initializes.
    /// </summary>
    public class ChromePopupDialog : ChromeWindow
    {
        public ChromePopupDialog() { }
        private bool ShowMaximizeButton
        {
            get { return (bool)GetValue(ShowMaximizeButtonProperty); }
            set { SetValue(ShowMaximizeButtonProperty, value); }
        }

        private bool ShowMinimizeButton
        {
            get { return (bool)GetValue(ShowMinimizeButtonProperty); }
            set { SetValue(ShowMinimizeButtonProperty, value); }
        }


        private static readonly DependencyProperty ShowMaximizeButtonProperty =
            DependencyProperty.Register("ShowMaximizeButton", typeof(bool), typeof(ChromeWindow),
                                        new PropertyMetadata(false));

        private static readonly DependencyProperty ShowMinimizeButtonProperty =
            DependencyProperty.Register("ShowMinimizeButton", typeof(bool), typeof(ChromeWindow),
                                        new PropertyMetadata(false));
    }
}
