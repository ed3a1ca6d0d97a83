/*
 * Displays one PropertyGrid row: it copies a descriptor's name, description and value text into
 * its own dependency properties and creates the editor the template shows. Selection starts here:
 * a left click, or focus landing inside the PART_editor template part, sets IsSelected. Every
 * change of IsSelected raises a bubbling ItemSelectionChanged event that the enclosing grid
 * handles to track the current row.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


using Fenlato.UI.Framework;
namespace Fenlato.UI.Framework
{
    public class PropertyItem : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// The PART_editor template part, cast to ContentControl when the template is applied; only
        /// its GotFocus event is used.
        /// </summary>
        private System.Windows.UIElement _value;
        private IPropertyEditor _editor;

        public static readonly RoutedEvent ItemSelectionChangedEvent;

        public static DependencyProperty DisplayNameProperty;
        public static DependencyProperty ValueProperty;
        public static DependencyProperty DescriptionProperty;
        public static DependencyProperty IsSelectedProperty;
        public static DependencyProperty PropertyDescriptorProperty;
        public static DependencyProperty PropertyGridForeBrushProperty;
        public static DependencyProperty PropertyGridBordersBrushProperty;

        static PropertyItem()
        {
            // Bubbles so the enclosing PropertyGrid can handle it for every row; the registered
            // name ends in "Event".
            ItemSelectionChangedEvent = EventManager.RegisterRoutedEvent(
                "ItemSelectionChangedEvent", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(PropertyItem)
            );

            PropertyGridBordersBrushProperty =
                DependencyProperty.Register("PropertyGridBordersBrush", typeof(Brush), typeof(PropertyItem));
            PropertyGridForeBrushProperty =
                DependencyProperty.Register("PropertyGridForeBrush", typeof(Brush), typeof(PropertyItem));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyItem),
                new FrameworkPropertyMetadata(typeof(PropertyItem)));
            DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(PropertyItem));
            // Holds the value as text taken once when the descriptor is assigned; later changes to
            // the descriptor's value do not update it.
            ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(PropertyItem));
            DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(PropertyItem));
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(PropertyItem),
                new UIPropertyMetadata(false, OnIsSelectedChanged));
            PropertyDescriptorProperty = DependencyProperty.Register("PropertyDescriptor", typeof(PropertyGrid.PropertyDescriptor), typeof(PropertyItem), new PropertyMetadata(null, new PropertyChangedCallback(OnPropertyDescriptorChanged)));
        }

        public Brush PropertyGridForeBrush
        {
            get => (Brush)GetValue(PropertyGridForeBrushProperty);
            set => SetValue(PropertyGridForeBrushProperty, value);
        }


        public Brush PropertyGridBordersBrush
        {
            get => (Brush)GetValue(PropertyGridBordersBrushProperty);
            set => SetValue(PropertyGridBordersBrushProperty, value);
        }


        public override void OnApplyTemplate()
        {
            // Unhooks the previous part before looking up the new one, so re-applying a template
            // leaves no handler on a discarded element. A PART_editor that is not a ContentControl
            // makes the cast throw.
            if (_value != null)
                _value.GotFocus -= _value_GotFocus;
            base.OnApplyTemplate();

            _value = (System.Windows.Controls.ContentControl)GetTemplateChild("PART_editor");
            // A template without the editor part has nothing to select the row from.
            if (_value != null)
                _value.GotFocus += _value_GotFocus;

        }

        /// <summary>
        /// GotFocus is a bubbling routed event, so focus moving to any element inside the editor
        /// part selects the row.
        /// </summary>
        private void _value_GotFocus(object sender, RoutedEventArgs e)
        {
            IsSelected = true;
        }

        public string DisplayName
        {
            get => (string)GetValue(DisplayNameProperty);
            set => SetValue(DisplayNameProperty, value);
        }

        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public PropertyGrid.PropertyDescriptor PropertyDescriptor
        {
            get => (PropertyGrid.PropertyDescriptor)GetValue(PropertyDescriptorProperty);
            set => SetValue(PropertyDescriptorProperty, value);
        }

        /// <summary>
        /// A null new descriptor returns early and leaves the previous texts and editor in place.
        /// </summary>
        private static void OnPropertyDescriptorChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var pd = ((PropertyGrid.PropertyDescriptor) e.NewValue);
            PropertyItem pi = (PropertyItem)sender;
            if (pi == null || pd == null) return;
            pi.DisplayName = pd.DisplayName;
            pi.Description = pd.Description;
            pi.Value = pd.Value != null ? pd.Value.ToString() : "";
            // A custom EditorType is created with the descriptor as its only constructor argument
            // and cast to IPropertyEditor. Otherwise the exact property type picks a built-in
            // editor: an int gets IntegerTextBoxEditor, while a long, an int? or a
            // SolidColorBrush-typed property falls through to TextBoxEditor.
            if (pd.EditorType ==null)
            {
                if (pd.PropertyInfo.PropertyType == typeof(Int32))
                    pi.Editor = new IntegerTextBoxEditor(pd);
                else if(pd.PropertyInfo.PropertyType == typeof(bool))
                    pi.Editor = new CheckboxEditor(pd);
                else if (pd.PropertyInfo.PropertyType.IsEnum)
                    pi.Editor = new EnumComboBoxEditor(pd);
                else if (pd.PropertyInfo.PropertyType == typeof(System.Windows.Media.Brush))
                    pi.Editor = new SolidBrushEditor(pd);
                else pi.Editor = new TextBoxEditor(pd);
            }
            else pi.Editor = (IPropertyEditor)Activator.CreateInstance(pd.EditorType, pd);
        }


        /// <summary>
        /// Editor is a plain CLR property, so the setter raises PropertyChanged to let template
        /// bindings pick up the new editor.
        /// </summary>
        public IPropertyEditor Editor
        {
            get => _editor;
            private set
            {
                _editor = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Editor"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// Selects the row and moves focus into its editor; marking the event handled keeps
        /// ordinary MouseLeftButtonDown handlers further up the tree from running.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            IsSelected = true;
            if (_editor != null) _editor.Focus();
            e.Handled = true;
        }

        private static void OnIsSelectedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            PropertyItem propertyItem = o as PropertyItem;
            if (propertyItem != null)
                propertyItem.OnIsSelectedChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Raised for both selecting and deselecting; the event carries no values, so the grid
        /// reads IsSelected from the source row.
        /// </summary>
        protected virtual void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            RaiseItemSelectionChangedEvent();
        }

        private void RaiseItemSelectionChangedEvent()
        {
            RaiseEvent(
                new RoutedEventArgs(ItemSelectionChangedEvent)
            );
        }
    }
}
