/*
 * Declares an opaque 32-byte sequential value type; Size pads beyond its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 32)]
[UnsafeValueType]
internal struct _STORAGE_HW_CRYPTO_DESCRIPTOR
{
	private int _data;
}
