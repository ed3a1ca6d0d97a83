using System;

namespace SELRIRA.GUI_Elements.BoardModel
{
    /// <summary>
    /// The .NET format string a results table uses to show a measurement's value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormatAttribute : Attribute
    {
        public FormatAttribute(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
