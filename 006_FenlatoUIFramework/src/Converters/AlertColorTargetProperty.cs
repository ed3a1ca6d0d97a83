/*
 * Two-value enum that selects a Foreground or a Background target.
 */
using System.Runtime.CompilerServices;

namespace Fenlato.UI.Framework.Converters
{
    public enum AlertColorTargetProperty
    {
        Foreground,
        Background
    }
}
