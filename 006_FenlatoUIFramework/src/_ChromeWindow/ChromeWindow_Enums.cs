/*
 * Win32 interop declarations: a MINMAXINFO layout, monitor fallback flags, process DPI awareness
 * levels and a dock-side enum.
 */
using System.Windows;

namespace Fenlato.UI.Framework._ChromeWindow
{
    /// <summary>
    /// A separate type from Helpers.MINMAXINFO despite the identical layout, so the two are not
    /// interchangeable.
    /// </summary>
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    };
    /// <summary>
    /// Values match the Win32 MONITOR_DEFAULTTO* flags; the uint base matches the native DWORD.
    /// </summary>
    internal enum MonitorOptions : uint
    {
        MONITOR_DEFAULTTONULL = 0x00000000,
        MONITOR_DEFAULTTOPRIMARY = 0x00000001,
        MONITOR_DEFAULTTONEAREST = 0x00000002
    }
    /// <summary>
    /// Values 0 to 2 match the Windows PROCESS_DPI_AWARENESS levels.
    /// </summary>
    internal enum ProcessDpiAwareness
    {
        Process_DPI_Unaware = 0,
        Process_System_DPI_Aware = 1,
        Process_Per_Monitor_DPI_Aware = 2
    }
    public enum WindowDockPosition
    {
        Undocked,
        Left,
        Right
    }
}
