namespace Fenlato.UIUtilities.OpenGL.DotNet {
/// <summary>
/// The shape of a series' markers.
/// </summary>
public enum PointShape
{
    Circle,
    Square,
    Cross,
}
}
