namespace Fenlato.UIUtilities.Chart
{
    /// <summary>
    /// Gets the available value types for the axis.
    /// </summary>
    public enum AxisType
    {
        /// <summary>
        /// Kinds of value an axis can show: time, date or number.
        /// </summary>
        Time,
        Date,
        DateTime,
        Numeric,
    }
}
