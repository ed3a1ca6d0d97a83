/*
 * Shows the public properties of any object as rows, using reflection and component-model
 * attributes to decide which properties appear, their names, their order and whether they are
 * read-only. Setting SelectedObject drives the rebuild: its callback clears the selection, refills
 * PropertyDescriptors in place and then raises SelectedObjectChanged. Each descriptor wraps a
 * PropertyInfo and its target, reads and writes through reflection and relays the target's change
 * notifications. Selection flows back from rows: a PropertyItem raises a bubbling event, the grid
 * stores it in the read-only SelectedPropertyItem, deselects the previous row and raises
 * SelectedPropertyItemChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenlato.UI.Framework
{
    public class PropertyGrid : Control, INotifyPropertyChanged
    {


        public static DependencyProperty SelectedObjectProperty;
        public static DependencyProperty IsOrderedAlphabeticallyProperty;
        public static DependencyProperty SelectedPropertyProperty;
        public static DependencyProperty NameColumnWidthProperty;
        public static DependencyProperty PropertyGridHoveringBackgroundBrushProperty;
        /// <summary>
        /// Filled from the template part named _properties; stays null when the template has no
        /// such part.
        /// </summary>
        private ItemsControl _propertyItems = null;
        private Type _selectedObjectType = null;

        /// <summary>
        /// The same collection instance is kept and refilled by getProperties and orderProperties,
        /// so anything bound to it sees clear and add notifications rather than a new collection.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<PropertyDescriptor> _propertyDescriptors =
            new System.Collections.ObjectModel.ObservableCollection<PropertyDescriptor>();

        public object SelectedObject
        {
            get => GetValue(SelectedObjectProperty);
            set => SetValue(SelectedObjectProperty, value);
        }

        private static void IsOrderedAlphabetiallyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((PropertyGrid)sender).orderProperties();
        }

        public bool IsOrderedAlphabetically
        {
            get => (bool)GetValue(IsOrderedAlphabeticallyProperty);
            set => SetValue(IsOrderedAlphabeticallyProperty, value);
        }

        public PropertyItem SelectedProperty
        {
            get => (PropertyItem)GetValue(SelectedPropertyProperty);
            set => SetValue(SelectedPropertyProperty, value);
        }

        public Brush PropertyGridHoveringBackgroundBrush
        {
            get => (Brush)GetValue(PropertyGridHoveringBackgroundBrushProperty);
            set => SetValue(PropertyGridHoveringBackgroundBrushProperty, value);
        }

        public System.Collections.ObjectModel.ObservableCollection<PropertyDescriptor> PropertyDescriptors
        {
            get => _propertyDescriptors;
            set
            {
                _propertyDescriptors = value;
                // Apart from the null-object case in getProperties, this notification fires only
                // when a whole new collection is assigned; in-place rebuilds rely on the
                // collection's own change events.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PropertyDescriptors"));
            }
        }

        /// <summary>
        /// Maps an object's exact runtime type to a map from property name to editor type; lookups
        /// use GetType(), so an entry for a base type does not apply to derived objects.
        /// </summary>
        private Dictionary<Type, Dictionary<string, Type>> _customEditors =
            new Dictionary<Type, Dictionary<string, Type>>();

        public PropertyGrid()
        {
            // Because ItemSelectionChanged bubbles, this one handler catches selection changes
            // from every PropertyItem inside the grid.
            AddHandler(PropertyItem.ItemSelectionChangedEvent, new RoutedEventHandler(OnItemSelectionChanged));
        }

        public override void OnApplyTemplate()
        {
            _propertyItems = (ItemsControl)GetTemplateChild("_properties");
        }

        /// <summary>
        /// LINQ OrderBy is stable: in declaration-order mode every property without a
        /// DisplayAttribute has Order 0, so those rows keep reflection's order, placed after any
        /// negative and before any positive Order.
        /// </summary>
        private void orderProperties()
        {
            if (PropertyDescriptors.Count == 0) return;
            var ordered = new System.Collections.Generic.List<Fenlato.UI.Framework.PropertyGrid.PropertyDescriptor>();
            if (IsOrderedAlphabetically)
            {
                ordered = PropertyDescriptors.OrderBy(p => p.DisplayName).ToList();
            }
            else ordered = PropertyDescriptors.OrderBy(p => p.Order).ToList();

            // The sorted copy is taken before the source is cleared; refilling keeps the bound
            // instance.
            PropertyDescriptors.Clear();
            foreach (var p in ordered) PropertyDescriptors.Add(p);
            ordered.Clear();
        }

        /// <summary>
        /// Rebuilds the rows for SelectedObject: detach and drop old descriptors, reflect over the
        /// runtime type, filter and describe each property, then sort and make sure the template is
        /// applied.
        /// </summary>
        private void getProperties()
        {
            // The discarded descriptors stop listening to the object they showed.
            foreach (var p in PropertyDescriptors) p.Object = null;
            PropertyDescriptors.Clear();
            // With no object the list stays empty and a PropertyDescriptors change is raised so
            // bindings refresh.
            if (SelectedObject == null)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("PropertyDescriptors"));
                return;
            }

            _selectedObjectType = SelectedObject.GetType();
            // GetProperties() with no arguments yields every public property of the runtime type,
            // static ones included.
            foreach (System.Reflection.PropertyInfo property in _selectedObjectType.GetProperties())
            {
                // Dispatcher is skipped by name on every type, so a DispatcherObject does not show
                // its dispatcher as an editable row; indexers and write-only properties have no
                // value to show.
                if (property.Name == "Dispatcher" || property.GetIndexParameters().Length > 0 || !property.CanRead)
                {
                    continue;
                }

                System.Collections.Generic.List<System.Attribute> attributes = property.GetCustomAttributes().ToList();
                System.ComponentModel.BrowsableAttribute browsableAttribute =
                    (System.ComponentModel.BrowsableAttribute)attributes.FirstOrDefault(a =>
                        a is System.ComponentModel.BrowsableAttribute);
                // A property without a Browsable attribute is shown; only Browsable(false) hides
                // it.
                if (browsableAttribute != null)
                {
                    if (!browsableAttribute.Browsable)
                    {
                        continue;
                    }
                }

                System.ComponentModel.DisplayNameAttribute displayNameAttribute =
                    (System.ComponentModel.DisplayNameAttribute)attributes.FirstOrDefault(a =>
                        a is System.ComponentModel.DisplayNameAttribute);
                System.ComponentModel.DescriptionAttribute descriptionAttribute =
                    (System.ComponentModel.DescriptionAttribute)attributes.FirstOrDefault(
                        a => a is System.ComponentModel.DescriptionAttribute);
                System.ComponentModel.ReadOnlyAttribute readOnlyAttribute =
                    (System.ComponentModel.ReadOnlyAttribute)attributes.FirstOrDefault(
                        a => a is System.ComponentModel.ReadOnlyAttribute);
                System.ComponentModel.DataAnnotations.DisplayAttribute displayAttribute =
                    (System.ComponentModel.DataAnnotations.DisplayAttribute)attributes.FirstOrDefault(a =>
                        a is System.ComponentModel.DataAnnotations.DisplayAttribute);
                System.ComponentModel.EditorAttribute editorAttribute =
                    (System.ComponentModel.EditorAttribute)attributes.FirstOrDefault(
                        a => a is System.ComponentModel.EditorAttribute);
                System.ComponentModel.DataAnnotations.RangeAttribute rangeAttribute =
                    (System.ComponentModel.DataAnnotations.RangeAttribute)attributes.FirstOrDefault(a =>
                        a is System.ComponentModel.DataAnnotations.RangeAttribute);

                // An editor registered through SetCustomEditor for this exact type and property
                // name wins over an EditorAttribute on the property.
                Type editorType = null;
                if (_customEditors.ContainsKey(_selectedObjectType))
                    if (_customEditors[_selectedObjectType].ContainsKey(property.Name))
                        editorType = _customEditors[_selectedObjectType][property.Name];

                // Missing attributes fall back: DisplayName to the property name, Description to
                // an empty string, Order to 0, the range to double.MinValue and double.MaxValue. A
                // property is read-only when it has no setter or carries ReadOnly(true).
                // Type.GetType returns null for a type name it cannot resolve, leaving EditorType
                // null so PropertyItem picks a built-in editor.
                PropertyDescriptor propertyDescriptor = new PropertyDescriptor()
                {
                    Name = property.Name,
                    DisplayName = displayNameAttribute == null ? property.Name : displayNameAttribute.DisplayName,
                    Description = descriptionAttribute == null ? "" : descriptionAttribute.Description,
                    IsReadOnly = !property.CanWrite || (readOnlyAttribute == null ? false : readOnlyAttribute.IsReadOnly),
                    Object = SelectedObject,
                    Order = displayAttribute == null ? 0 : displayAttribute.Order,
                    EditorType = editorType != null
                        ? editorType
                        : (editorAttribute == null ? null : Type.GetType(editorAttribute.EditorTypeName)),
                    EditorBaseType = editorAttribute == null ? null : Type.GetType(editorAttribute.EditorBaseTypeName),
                    MinimumValue = rangeAttribute == null ? double.MinValue : rangeAttribute.Minimum,
                    MaximumValue = rangeAttribute == null ? double.MaxValue : rangeAttribute.Maximum,
                    PropertyInfo = property
                };
                PropertyDescriptors.Add(propertyDescriptor);
            }

            // Sorting waits until the whole list is built; ApplyTemplate then builds the template
            // if it is not built yet, which assigns _propertyItems.
            orderProperties();
            ApplyTemplate();
        }

        public delegate void SelectedObjectChangedEventHandler(object oldValue, object newValue);

        public event SelectedObjectChangedEventHandler SelectedObjectChanged;

        /// <summary>
        /// The old selection is cleared before the rows are rebuilt, and SelectedObjectChanged
        /// subscribers run only after the new rows exist; clearing SelectedProperty leaves the
        /// read-only SelectedPropertyItem untouched.
        /// </summary>
        private static void SelectedObjectPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((PropertyGrid)sender).SelectedProperty = null;
            ((PropertyGrid)sender).getProperties();
            ((PropertyGrid)sender).SelectedObjectChanged?.Invoke(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Re-reads the same SelectedObject, for instance after SetCustomEditor, whose
        /// registrations rows already built do not see.
        /// </summary>
        public void ReloadPropertyGrid()
        {
            getProperties();
        }

        /// <summary>
        /// Adds or replaces the editor for one property name on one exact runtime type and always
        /// returns true. PropertyItem later creates it with Activator.CreateInstance(editorType,
        /// descriptor) and casts it to IPropertyEditor, so it needs a constructor taking a
        /// PropertyGrid.PropertyDescriptor.
        /// </summary>
        public bool SetCustomEditor(Type selectedObjectType, string propertyName, Type editorType)
        {
            if (!_customEditors.ContainsKey(selectedObjectType))
                _customEditors.Add(selectedObjectType, new Dictionary<string, Type>());
            if (_customEditors[selectedObjectType].ContainsKey(propertyName))
                _customEditors[selectedObjectType][propertyName] = editorType;
            else _customEditors[selectedObjectType].Add(propertyName, editorType);
            return true;
        }

        /// <summary>
        /// Finds the registration through the shown row with this name and that row's object type,
        /// so it returns false only when no such row is shown, and true even when nothing was
        /// registered. An emptied inner map is removed with its type key; existing rows keep their
        /// editor until the grid is reloaded.
        /// </summary>
        public bool RemoveCustomEditor(string propertyName, Type editorType)
        {
            PropertyDescriptor pd = PropertyDescriptors.FirstOrDefault(p => p.Name == propertyName);
            if (pd == null) return false;
            if (!_customEditors.ContainsKey(pd.Object.GetType())) return true;
            if (!_customEditors[pd.Object.GetType()].ContainsKey(propertyName)) return true;

            _customEditors[pd.Object.GetType()].Remove(propertyName);
            if (_customEditors[pd.Object.GetType()].Count == 0)
                _customEditors.Remove(pd.Object.GetType());
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One row's model: the reflected property, the object it is read from and written to, and
        /// the attribute-derived data filled in by getProperties.
        /// </summary>
        public class PropertyDescriptor : INotifyPropertyChanged
        {
            public System.Reflection.PropertyInfo PropertyInfo;

            private object _object = null;
            public Type EditorType;
            public Type EditorBaseType;

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            public object Object
            {
                get => _object;
                set
                {
                    // The previous object is unsubscribed before being replaced, so assigning null
                    // only detaches.
                    if (_object != null)
                    {
                        if (_object is INotifyPropertyChanged)
                        {
                            ((INotifyPropertyChanged)_object).PropertyChanged -= PropertyDescriptor_PropertyChanged;
                        }
                    }

                    _object = value;
                    if (_object == null) return;
                    // Objects without change notifications are not watched; for the others the
                    // handler is removed before it is added, so assigning the same object twice
                    // still leaves one subscription.
                    if (!(_object is INotifyPropertyChanged)) return;
                    ((INotifyPropertyChanged)_object).PropertyChanged -= PropertyDescriptor_PropertyChanged;
                    ((INotifyPropertyChanged)_object).PropertyChanged += PropertyDescriptor_PropertyChanged;
                }

            }

            /// <summary>
            /// Any change on the object, whatever the property name, is reported as a Value change,
            /// so one change on an object with ten shown properties yields ten Value notifications.
            /// </summary>
            private void PropertyDescriptor_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
            }


            public string Name { get; set; }
            public string DisplayName { get; set; }
            public string Description { get; set; }
            public bool IsReadOnly { get; set; }


            /// <summary>
            /// Typed as object because a RangeAttribute keeps its bounds in the type they were
            /// declared with; without one they hold the double extremes.
            /// </summary>
            public object MinimumValue { get; set; }
            public object MaximumValue { get; set; }

            /// <summary>
            /// A null property value comes back as an empty string, never null. The setter passes
            /// the value to reflection unchanged, so it must already fit the property type, and it
            /// raises Value itself; a notifying object adds a second Value notification through the
            /// handler above.
            /// </summary>
            public object Value
            {
                get => PropertyInfo.GetValue(Object) == null ? "" : PropertyInfo.GetValue(Object);

                set
                {
                    PropertyInfo.SetValue(Object, value);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
                }
            }

            public int Order { get; set; }

            public bool IsSelected { get; set; }

            public PropertyItem PropertyItem { get; set; }
        }

        /// <summary>
        /// SelectedPropertyItem can only be set inside this assembly through the key; other code
        /// reads it or listens to the bubbling SelectedPropertyItemChanged event.
        /// </summary>
        public static readonly RoutedEvent SelectedPropertyItemChangedEvent;
        private static readonly DependencyPropertyKey SelectedPropertyItemPropertyKey;
        public static readonly DependencyProperty SelectedPropertyItemProperty;

        static PropertyGrid()
        {
            SelectedPropertyItemChangedEvent = EventManager.RegisterRoutedEvent(
                "SelectedPropertyItemChanged", RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<PropertyItem>), typeof(PropertyGrid)
            );

            SelectedPropertyItemPropertyKey = DependencyProperty.RegisterReadOnly(
                "SelectedPropertyItem", typeof(PropertyItem), typeof(PropertyGrid),
                new UIPropertyMetadata(null, OnSelectedPropertyItemChanged)
            );
            SelectedPropertyItemProperty = SelectedPropertyItemPropertyKey.DependencyProperty;

            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGrid),
                new FrameworkPropertyMetadata(typeof(PropertyGrid)));

            SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object),
                typeof(PropertyGrid),
                new PropertyMetadata(null, new PropertyChangedCallback(SelectedObjectPropertyChanged)));

            IsOrderedAlphabeticallyProperty = DependencyProperty.Register("IsOrderedAlphabetically", typeof(bool),
                typeof(PropertyGrid),
                new PropertyMetadata(false, new PropertyChangedCallback(IsOrderedAlphabetiallyChanged)));

            SelectedPropertyProperty = DependencyProperty.Register("SelectedProperty", typeof(PropertyItem),
                typeof(PropertyGrid), new PropertyMetadata(null));

            // Registered without metadata, so the width is 0 until set.
            NameColumnWidthProperty =
                DependencyProperty.Register("NameColumnWidth", typeof(double), typeof(PropertyGrid));
            PropertyGridHoveringBackgroundBrushProperty = DependencyProperty.Register("PropertyGridHoveringBackgroundBrush", typeof(Brush), typeof(PropertyGrid));

        }

        public double NameColumnWidth
        {
            get => (double)GetValue(NameColumnWidthProperty);
            set { SetValue(NameColumnWidthProperty, value); }
        }

        /// <summary>
        /// A selected row becomes current; a deselected current row clears the selection; any other
        /// deselected row is ignored. Clicking row B while A is current: B sets
        /// SelectedPropertyItem to B, the callback deselects A, and A's event arrives with B
        /// already current, so nothing changes.
        /// </summary>
        private void OnItemSelectionChanged(object sender, RoutedEventArgs args)
        {
            PropertyItem item = (PropertyItem)args.OriginalSource;
            if (item == null)
            {
                SelectedPropertyItem = null;
            }
            else if (item.IsSelected)
            {
                SelectedPropertyItem = item;
            }
            else
            {
                if (item == SelectedPropertyItem)
                {
                    SelectedPropertyItem = null;
                }
            }
        }

        private static void OnSelectedPropertyItemChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            PropertyGrid propertyGrid = o as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.OnSelectedPropertyItemChanged((PropertyItem)e.OldValue, (PropertyItem)e.NewValue);
        }

        /// <summary>
        /// Keeps the rows' IsSelected in step with the current item, mirrors it into the writable
        /// SelectedProperty, then raises the routed event from the grid with old and new items.
        /// </summary>
        protected virtual void OnSelectedPropertyItemChanged(PropertyItem oldValue, PropertyItem newValue)
        {
            if (oldValue != null)
                oldValue.IsSelected = false;
            if (newValue != null)
                newValue.IsSelected = true;


            SelectedProperty = newValue;


            RaiseEvent(
                new RoutedPropertyChangedEventArgs<PropertyItem>(oldValue, newValue, SelectedPropertyItemChangedEvent)
            );
        }

        public event RoutedPropertyChangedEventHandler<PropertyItem> SelectedPropertyItemChanged
        {
            add { AddHandler(SelectedPropertyItemChangedEvent, value); }
            remove { RemoveHandler(SelectedPropertyItemChangedEvent, value); }
        }

        public PropertyItem SelectedPropertyItem
        {
            get { return (PropertyItem)GetValue(SelectedPropertyItemProperty); }
            internal set { SetValue(SelectedPropertyItemPropertyKey, value); }
        }
    }
}
