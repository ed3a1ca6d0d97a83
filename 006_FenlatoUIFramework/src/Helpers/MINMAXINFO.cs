/*
 * Mirrors the Win32 MINMAXINFO struct; its five POINT fields must keep this order for marshaling.
 */
using System.Windows;

namespace Fenlato.UI.Framework.Helpers
{
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    };
}
