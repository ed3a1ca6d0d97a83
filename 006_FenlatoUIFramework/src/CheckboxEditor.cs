/*
 * Provides a check box that edits a property descriptor's Value through a two-way binding, so
 * ticking the box writes straight back to the descriptor and changes to Value update the tick.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Fenlato.UI.Framework
{
    public class CheckboxEditor : IPropertyEditor
    {
        CheckBox _uiElement = new CheckBox();

        public CheckboxEditor(PropertyGrid.PropertyDescriptor propertyDescriptor) {
            PropertyDescriptor = propertyDescriptor;
            // A read-only property still shows its current state, but the box is disabled so it
            // cannot be toggled.
            _uiElement.IsEnabled = !PropertyDescriptor.IsReadOnly;
            _uiElement.BorderThickness = new Thickness(0);
            _uiElement.VerticalContentAlignment = VerticalAlignment.Center;
            _uiElement.Margin = new Thickness(3, 1, 1, 1);

            Binding b = new Binding();
            b.Source = PropertyDescriptor;
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("Value");
            // With PropertyChanged as the trigger, each click is written to the descriptor at once
            // rather than waiting for focus to leave.
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b.ConverterParameter = PropertyDescriptor.PropertyInfo.PropertyType;

            _uiElement.SetBinding(CheckBox.IsCheckedProperty, b);
        }               

        public override UIElement UIElement
        {
            get { return _uiElement; }
        }
    }
}
