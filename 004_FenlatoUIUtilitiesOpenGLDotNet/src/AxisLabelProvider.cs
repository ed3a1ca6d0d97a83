namespace Fenlato.UIUtilities.OpenGL.DotNet {
/// <summary>
/// The Axis tick label strategy.
/// </summary>
public enum AxisLabelProvider
{
    /// <summary>
    /// No tick labels.
    /// </summary>
    None,

    /// <summary>
    /// Format tick labels as times that represent elapsed seconds.
    /// </summary>
    Time,

    /// <summary>
    /// Format tick labels in scientific notation.
    /// </summary>
    Scientific,

    /// <summary>
    /// Format tick labels as integers.
    /// </summary>
    Integer,
}
}
