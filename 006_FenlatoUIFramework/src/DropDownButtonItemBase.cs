/*
 * Control that shows one DropDownButtonItem in the list. Any change to IsSelected goes through
 * isSelectedPropertyChanged and OnIsSelectedChanged and then raises the bubbling
 * ItemSelectionChanged routed event, which an enclosing DropDownButton handles. A left click sets
 * IsSelected to true and straight back to false, so each click produces one "selected" event and
 * then one "deselected" event, and IsSelected does not stay true after a click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Fenlato.UI.Framework
{
    public class DropDownButtonItemBase : System.Windows.Controls.Control

    {
        /// <summary>
        /// The entry this control displays. DropDownButton reads its Index, IconPath and identity
        /// when selection changes.
        /// </summary>
        public static DependencyProperty ItemProperty;
        public DropDownButtonItem Item
        {
            get { return (DropDownButtonItem)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }


        public static DependencyProperty IsSelectedProperty;
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Only stored for the template to bind to; no code here reads it.
        /// </summary>
        public static DependencyProperty DropDownBtnoffset1BrushProperty;


        public Brush DropDownBtnoffset1Brush { get
            {
                return (Brush)GetValue(DropDownBtnoffset1BrushProperty);
            } set
            {
                SetValue(DropDownBtnoffset1BrushProperty,value);
            }
        }
        static DropDownButtonItemBase()
        {
            // Bubble routing lets ancestors such as DropDownButton receive the event without
            // subscribing to each entry control.
            ItemSelectionChangedEvent = EventManager.RegisterRoutedEvent(
                    "ItemSelectionChangedEvent",
                    RoutingStrategy.Bubble,
                    typeof(RoutedEventHandler),
                    typeof(DropDownButtonItemBase));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButtonItemBase), new FrameworkPropertyMetadata(typeof(DropDownButtonItemBase)));
            ItemProperty = DependencyProperty.Register("Item", typeof(DropDownButtonItem), typeof(DropDownButtonItemBase), new PropertyMetadata(itemPropertyChanged));
            // The default is false, and WPF calls the callback only on a real change, so setting
            // false when the value is already false raises no event.
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(DropDownButtonItemBase),new PropertyMetadata(false,isSelectedPropertyChanged));
            DropDownBtnoffset1BrushProperty = DependencyProperty.Register("DropDownBtnoffset1Brush",typeof(Brush), typeof(DropDownButtonItemBase));
        }

        private static void isSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as DropDownButtonItemBase;
            // The `as` check skips objects of other types instead of throwing.
            if (item != null)
                item.OnIsSelectedChanged((bool)e.OldValue, (bool)e.NewValue);

        }

        /// <summary>
        /// The routed event is raised from this virtual method, so an override that skips the base
        /// call stops selection notifications.
        /// </summary>
        protected virtual void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            RaiseItemSelectionChangedEvent();
        }

        #region "Routed events" Raise Methods

        private void RaiseItemSelectionChangedEvent()
        {
            RaiseEvent(new RoutedEventArgs(ItemSelectionChangedEvent));
        }
        #endregion
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // This pulse raises the event twice, synchronously: first with IsSelected true, then
            // with it false.
            IsSelected = true;
            // Marking the event handled keeps the mouse-down from bubbling on to enclosing
            // controls.
            e.Handled = true;
            IsSelected = false;
        }
        #region Routed event ItemSelectionChanged
        /// <summary>
        /// Routed event ItemSelectionChanged
        /// </summary>
        public static readonly RoutedEvent ItemSelectionChangedEvent;


        #endregion Routed event ItemSelectionChanged

        private static void itemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }
    }
}
