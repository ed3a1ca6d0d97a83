namespace Fenlato.UIUtilities.Chart
{
    /// <summary>
    /// Gets the available locations of the axis.
    /// </summary>
    public enum AxisLocation
    {
        /// <summary>
        /// Left and Right are used by the vertical axis.
        /// </summary>
        Left,
        Right,
		/// <summary>
		/// Top and Bottom are used by the horizontal axis.
		/// </summary>
		Top,
        Bottom,
    }
}
