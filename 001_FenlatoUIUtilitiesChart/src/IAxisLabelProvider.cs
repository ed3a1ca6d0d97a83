/*
 * Lets callers supply the text shown for each axis tick value.
 */
using System;

namespace Fenlato.UIUtilities.Chart
{
    public interface IAxisLabelProvider
    {
        string GetLabel(IComparable value);
    }
}
