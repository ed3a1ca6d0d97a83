namespace Fenlato.UIUtilities.OpenGL.DotNet {
/// <summary>
/// How a series is drawn.
/// </summary>
public enum NetPlotType
{
    /// <summary>
    /// Lines between consecutive points.
    /// </summary>
    Line,

    /// <summary>
    /// A marker at each point.
    /// </summary>
    Point,

    /// <summary>
    /// Lines and markers.
    /// </summary>
    All,
}
}
