/*
 * Provides an enum drop-down editor for a property descriptor: the combo box is told the
 * property's enum type to list, and its Value is bound two-way to the descriptor's Value through
 * an enum-to-double converter.
 */
using Fenlato.UI.Framework.Converters;
using System.Windows;
using System.Windows.Data;

namespace Fenlato.UI.Framework
{
    public class EnumComboBoxEditor : IPropertyEditor
    {
        EnumCombobox _uiElement = new EnumCombobox();

        public EnumComboBoxEditor(PropertyGrid.PropertyDescriptor propertyDescriptor) {
            PropertyDescriptor = propertyDescriptor;

            _uiElement.IsEnabled = !PropertyDescriptor.IsReadOnly;
            _uiElement.Margin = new Thickness(1);
            _uiElement.FontSize = 12;
            // ItemsType is taken from the reflected property type, so one editor class serves any
            // enum property.
            _uiElement.ItemsType = propertyDescriptor.PropertyInfo.PropertyType;
            _uiElement.VerticalContentAlignment = VerticalAlignment.Center;
            _uiElement.InputVisible = false;
            _uiElement.BorderThickness = new Thickness(0);

            Binding b = new Binding();
            b.Source = PropertyDescriptor;
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("Value");
            // The chosen value reaches the descriptor only when the combo box loses focus, not on
            // each selection change.
            b.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            // The converter sits between the descriptor's Value and the control's Value property
            // and receives the property's type as its parameter.
            b.Converter = new EnumToDoubleConverter();
            b.ConverterParameter = PropertyDescriptor.PropertyInfo.PropertyType;
            

            _uiElement.SetBinding(ComboboxBase.ValueProperty, b);
        }

        public override UIElement UIElement
        {
            get { return _uiElement; }
        }
    }
}
