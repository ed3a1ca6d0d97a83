/*
 * Base for property editors: each subclass supplies its control, and Focus forwards keyboard focus
 * to it.
 */
using System.Windows;

namespace Fenlato.UI.Framework
{
    public abstract class IPropertyEditor
    {
        public abstract UIElement UIElement { get; }

        public PropertyGrid.PropertyDescriptor PropertyDescriptor { get; set; }                       

        public void Focus()
        {
            UIElement.Focus();
        }

    }
}
