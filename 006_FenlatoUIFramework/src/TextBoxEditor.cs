/*
 * Provides a text box editor for general properties: the descriptor's Value is turned into text
 * and back by a converter given the property's type, and the text is committed when focus leaves.
 * Focusing the box selects its whole text.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Fenlato.UI.Framework.Converters;

namespace Fenlato.UI.Framework
{
    public class TextBoxEditor : IPropertyEditor
    {
        InputTextBox _uiElement = new InputTextBox();

        public TextBoxEditor (PropertyGrid.PropertyDescriptor propertyDescriptor) {
            PropertyDescriptor = propertyDescriptor;

            // Read-only properties stay visible but cannot be edited.
            _uiElement.IsEnabled = !PropertyDescriptor.IsReadOnly;
            _uiElement.BorderThickness = new Thickness(0);
            _uiElement.VerticalContentAlignment = VerticalAlignment.Center;
            _uiElement.Margin = new Thickness(3,1,1,1);
            _uiElement.Background = Brushes.Transparent;
            // Selecting everything on focus lets new typing replace the old value instead of
            // inserting into it.
            _uiElement.GotFocus += _uiElement_GotFocus;

            Binding b = new Binding();
            b.Source = PropertyDescriptor;
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("Value");
            // Text goes back through the converter only when the box loses focus, so a half-typed
            // value is never converted.
            b.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            // The property's type is passed as the parameter so the converter has the target type
            // when turning the text back into a value.
            b.Converter = new PropertyValueToStringConverter();
            b.ConverterParameter = PropertyDescriptor.PropertyInfo.PropertyType;
            

            _uiElement.SetBinding(InputTextBox.InputTextProperty, b);
        }                       

        private void _uiElement_GotFocus(object sender, RoutedEventArgs e)
        {
            _uiElement.SelectAll();
        }

        public override UIElement UIElement
        {
            get { return _uiElement; }
        }
    }
}
