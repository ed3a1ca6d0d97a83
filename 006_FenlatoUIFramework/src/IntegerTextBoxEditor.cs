/*
 * Provides a numeric text box editor for integer properties, limited to the descriptor's minimum
 * and maximum and bound two-way to its Value through an int-to-double converter.
 */
using Fenlato.UI.Framework.Converters;
using System.Windows;
using System.Windows.Data;

namespace Fenlato.UI.Framework
{
    public class IntegerTextBoxEditor : IPropertyEditor
    {
        NumericTextBox _uiElement = new NumericTextBox();

        public IntegerTextBoxEditor(PropertyGrid.PropertyDescriptor propertyDescriptor)
        {
            PropertyDescriptor = propertyDescriptor;

            _uiElement.IsEnabled = !PropertyDescriptor.IsReadOnly;
            _uiElement.BorderThickness = new Thickness(0);
            _uiElement.VerticalContentAlignment = VerticalAlignment.Center;
            _uiElement.Margin = new Thickness(3, 1, 1, 1);

            _uiElement.Min = System.Convert.ToDouble(propertyDescriptor.MinimumValue);
            _uiElement.Max = System.Convert.ToDouble(propertyDescriptor.MaximumValue);
            _uiElement.BorderThickness = new Thickness(0);

            Binding b = new Binding();
            b.Source = PropertyDescriptor;
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("Value");
            // Typed digits are written back only when the box loses focus, so intermediate text
            // never reaches the descriptor.
            b.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
              // IntToDoubleConverter sits between the descriptor's Value and the control's Value,
              // with the property's type passed as its parameter.
              b.Converter = new IntToDoubleConverter();
            b.ConverterParameter = PropertyDescriptor.PropertyInfo.PropertyType;
            
            _uiElement.SetBinding(NumericTextBox.ValueProperty, b);
        }

        public override UIElement UIElement
        {
            get { return _uiElement; }
        }
    }
}
