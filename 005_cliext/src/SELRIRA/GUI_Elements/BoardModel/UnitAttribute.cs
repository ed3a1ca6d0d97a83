using System;

namespace SELRIRA.GUI_Elements.BoardModel
{
    /// <summary>
    /// The unit a results table shows beside a measurement's value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UnitAttribute : Attribute
    {
        public UnitAttribute(string unit)
        {
            Unit = unit;
        }

        public string Unit { get; }
    }
}
