/*
 * Contracts through which a component attaches to a hosting WPF window or WinForms form.
 */
using System.Windows;
using System.Windows.Forms.Integration;

namespace IXROREL
{
    public interface IFenlaToFrameWPF
    {
        void SetParentFormPropertiesAndEvents(Window wpfWindow);
    }

    public interface IFenlaToFrameWinForm
    {
        void SetParentFormPropertiesAndEvents(System.Windows.Forms.Form WinForm);
        /// <summary>
        /// Overload for WinForms content placed inside a WPF window through a WindowsFormsHost.
        /// </summary>
        void SetParentFormPropertiesAndEvents(System.Windows.Window wpfWindow, WindowsFormsHost host);
    }

}
