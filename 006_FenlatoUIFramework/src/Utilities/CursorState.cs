/*
 * Sets an application-wide wait cursor through the WPF mouse override, then clears it.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace Fenlato.UI.Framework.Utilities;

public class CursorState
{
    public static void CursorLoad() => Mouse.OverrideCursor = Cursors.Wait;
    /// <summary>
    /// Null removes the override, so controls show their own cursors again; calls don't nest.
    /// </summary>
    public static void CursorDispose() => Mouse.OverrideCursor = null;
}
