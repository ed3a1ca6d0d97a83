using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// A ChromeWindow whose maximise and minimise buttons are hidden by default: it takes
    /// ChromeWindow's own ShowMaximizeButton and ShowMinimizeButton with their defaults set to false.
    /// </summary>
    public class ChromePopupDialog : ChromeWindow
    {
        static ChromePopupDialog()
        {
            ShowMaximizeButtonProperty.OverrideMetadata(typeof(ChromePopupDialog), new FrameworkPropertyMetadata(false));
            ShowMinimizeButtonProperty.OverrideMetadata(typeof(ChromePopupDialog), new FrameworkPropertyMetadata(false));
        }

        public ChromePopupDialog() { }
    }
}
