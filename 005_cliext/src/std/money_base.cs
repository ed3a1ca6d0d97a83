/*
 * Declares an opaque 16-byte sequential value type; Size pads the eight bytes past its single long
 * field.
 */
namespace std
{
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
    internal struct money_base
    {
        private long _data;
    }
}
