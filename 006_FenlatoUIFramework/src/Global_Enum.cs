/*
 * Shared enums and a delegate: alert levels, dialog icons, input kinds and a flags-based dialog
 * result.
 */
using System;

namespace Fenlato.UI.Framework
{
    public enum AlertType
    {
        info,
        warning,
        error
    }
    public delegate void WindowUserChangedHandler(object sender, WindowUserChangedEventArgs e);

    /// <summary>
    /// Each member is a distinct bit, so results can be combined and tested with HasFlag; for
    /// example, Ok | Cancel is 3.
    /// </summary>
    [Flags]
    public enum DialogResult
    {
        Ok = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        Custom1 = 16,
        Custom2 = 32,
        Custom3 = 64,
        Custom4 = 128,
        Custom5 = 256,
        Custom6 = 512,
        Custom7 = 1024,
        Custom8 = 2048
    }
    public enum IconType
    {
        None,
        Info,
        Warning,
        Error,
        Question,
        Success
    }

    /// <summary>
    /// NumericSlider.InputType is of this Input type, not the InputType enum below.
    /// </summary>
    public enum Input { String, Double, Long }
    public enum InputType
    {
        NoConstraint,
        WholeNumber,
        Float
    }
}
