/*
 * Provides a colour drop-down editor whose Color is bound two-way, with no converter, to a
 * property descriptor's Value, so each pick is written back immediately.
 */
using System.Windows;
using System.Windows.Data;

namespace Fenlato.UI.Framework
{
    public class SolidBrushEditor : IPropertyEditor
    {
        ColorDropDown _uiElement = new ColorDropDown();

        public SolidBrushEditor(PropertyGrid.PropertyDescriptor propertyDescriptor) {
            PropertyDescriptor = propertyDescriptor;

            // Read-only properties show their colour in a disabled drop-down.
            _uiElement.IsEnabled = !PropertyDescriptor.IsReadOnly;
            _uiElement.Margin = new Thickness(1);
            Binding b = new Binding();
            b.Source = PropertyDescriptor;
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("Value");
            // PropertyChanged makes every colour change reach the descriptor at once; Value is
            // passed to ColorProperty as is.
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            _uiElement.SetBinding(ColorDropDown.ColorProperty, b);
        }

        public override UIElement UIElement
        {
            get { return _uiElement; }
        }
    }
}
