/*
 * Item container control that wraps one CollectionComboboxItem<double> and reports selection to
 * the enclosing ComboboxBase. Any change of IsSelected raises the bubbling
 * ItemSelectionChangedEvent, which ComboboxBase hooks in its constructor. A left-button release
 * sets IsSelected to true and straight back to false, so each click produces two events, selected
 * then unselected, and the container never stays selected.
 */
using Fenlato.UI.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenlato.UI.Framework
{
    public class ComboboxBaseItem : Control
    {
        /// <summary>
        ///     Item of the combobox
        /// </summary>
        public static DependencyProperty ItemProperty;

        /// <summary>
        /// Bubbling lets the event travel up from the item to the combobox that holds it.
        /// </summary>
        public static readonly RoutedEvent ItemSelectionChangedEvent = EventManager.RegisterRoutedEvent(
                "ItemSelectionChangedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboboxBaseItem));

        public static DependencyProperty IsSelectedProperty;

        static ComboboxBaseItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboboxBaseItem), new FrameworkPropertyMetadata(typeof(ComboboxBaseItem)));
            ItemProperty = DependencyProperty.Register("Item", typeof(CollectionComboboxItem<double>), typeof(ComboboxBaseItem), new PropertyMetadata(itemPropertyChanged));
            // IsSelected defaults to false; its callback runs only when the value actually
            // changes.
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(ComboboxBaseItem), new PropertyMetadata(default(bool), isSelectedPropertyChanged));
        }

        private static void isSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as ComboboxBaseItem;
            if (item != null) item.OnIsSelectedChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Virtual so a subclass can react to selection; an override that skips this base call
        /// stops the event from being raised.
        /// </summary>
        protected virtual void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            RaiseItemSelectionChangedEvent();
        }

        private void RaiseItemSelectionChangedEvent()
        {
            
                RaiseEvent(new RoutedEventArgs(ItemSelectionChangedEvent));
        }

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }


        /// <summary>
        /// The order matters: true first raises the select event while the item is marked selected,
        /// then false raises the unselect. Reversed, the first set would match the default false
        /// and raise nothing, leaving the item selected. Handling the event stops the button
        /// release from routing further.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            this.IsSelected = true;
            e.Handled = true;
            this.IsSelected = false;

        }

        #endregion

        #region Properties

        private static void itemPropertyChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {

        }


        /// <summary>
        /// The entry shown by this container; its change callback does nothing.
        /// </summary>
        public CollectionComboboxItem<double> Item
        {
            get { return (CollectionComboboxItem<double>)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }


        /// <summary>
        ///     Is Toolitem selected
        /// </summary>
        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set { SetValue(IsSelectedProperty, value); }
        }
        #endregion

    }
}
