using System.Runtime.InteropServices;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// The native POINT: two ints, x then y, so MINMAXINFO keeps the native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;

        public POINT(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
