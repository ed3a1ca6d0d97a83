namespace Fenlato.UIUtilities.Chart
{
    /// <summary>
    /// list of tools supported by the chart
    /// </summary>
    public enum MouseToolType
    {
        /// <summary>
        /// Mouse tool selection: none, zoom or pan.
        /// </summary>
        None,
        Zoom,
        Pan
    }
}
