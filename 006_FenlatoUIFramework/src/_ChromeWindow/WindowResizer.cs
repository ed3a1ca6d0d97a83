/*
 * Lets a window without standard chrome maximise to its monitor's work area. The constructor hooks
 * the window's message procedure at once if a native handle exists, otherwise when
 * SourceInitialized fires. From then on WndProc rewrites only the WM_GETMINMAXINFO reply, with the
 * work area of the monitor nearest the window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Fenlato.UI.Framework._ChromeWindow
{
    /// <summary>
    /// Hooks a borderless window's messages and answers the maximise-size query with the work
    /// area of the window's monitor, so a maximised window leaves the task bar visible.
    /// </summary>
    public class WindowResizer
    {
        private const int WM_GETMINMAXINFO = 0x0024;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorOptions dwFlags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        private readonly Window _window;

        public WindowResizer(Window window)
        {
            _window = window;
            // Before SourceInitialized there is no handle, so hooking then would find no
            // HwndSource.
            if (new WindowInteropHelper(window).Handle != IntPtr.Zero)
                Hook();
            else
                _window.SourceInitialized += (sender, e) => Hook();
        }

        private void Hook()
        {
            HwndSource.FromHwnd(new WindowInteropHelper(_window).Handle)?.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Other messages return zero with handled left false, so WPF processes them as usual.
            if (msg != WM_GETMINMAXINFO)
                return IntPtr.Zero;

            IntPtr monitor = MonitorFromWindow(hwnd, MonitorOptions.MONITOR_DEFAULTTONEAREST);
            // GetMonitorInfo needs cbSize set to the structure's size before the call.
            var info = new MONITORINFO { cbSize = Marshal.SizeOf(typeof(MONITORINFO)) };
            // If no monitor or no information is found, the system's own limits are left as they
            // are.
            if (monitor == IntPtr.Zero || !GetMonitorInfo(monitor, ref info))
                return IntPtr.Zero;

            var mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
            RECT work = info.rcWork, whole = info.rcMonitor;
            // The maximised position is relative to the monitor's origin, not the virtual screen:
            // for a monitor at (1920, 0) whose work area is (1920, 40)-(3840, 1080), the position
            // is (0, 40) and the size is (1920, 1040).
            mmi.ptMaxPosition = new POINT(work.Left - whole.Left, work.Top - whole.Top);
            mmi.ptMaxSize = new POINT(work.Right - work.Left, work.Bottom - work.Top);
            // The edited structure is written back into the system's buffer, which is where the
            // system reads the reply.
            Marshal.StructureToPtr(mmi, lParam, true);
            return IntPtr.Zero;
        }
    }
}
