/*
 * Provides a selectable row that shows one ValueWrapper<double>, with a NumericTextBox named
 * _editor in its template. Pressing the left mouse button on the row selects it and moves focus
 * into the editor. Focus that later reaches an already selected row is also passed on to the
 * editor. Every change of IsSelected, in either direction, raises the bubbling
 * ItemSelectionChangedEvent so an ancestor can respond to it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using Fenlato.UI.Framework;

namespace Fenlato.UI.Framework
{
  public class NumericCollectionItem : Control, INotifyPropertyChanged
  {
    private TextBlock _label = null;
    /// <summary>
    /// Stays null until OnApplyTemplate runs, and stays null if the template has no NumericTextBox
    /// named _editor, so both focus paths check it first.
    /// </summary>
    private NumericTextBox _editor = null;

    /// <summary>
    /// Registered under the name ItemSelectionChangedEvent with bubble routing, so handlers on any
    /// ancestor of the item receive it.
    /// </summary>
    public static readonly RoutedEvent ItemSelectionChangedEvent;

    static NumericCollectionItem()
    {
      ItemSelectionChangedEvent = EventManager.RegisterRoutedEvent(
                                                "ItemSelectionChangedEvent",
                                                 RoutingStrategy.Bubble,
                                                typeof(RoutedEventHandler),
                                                 typeof(NumericCollectionItem));

      DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericCollectionItem), new FrameworkPropertyMetadata(typeof(NumericCollectionItem)));

      // This default ValueWrapper instance is shared, so the constructor gives each item its own.
      ValueProperty = DependencyProperty.Register("Value", typeof(ValueWrapper<double>), typeof(NumericCollectionItem), new PropertyMetadata(new ValueWrapper<double>(0)));
      // WPF calls the change callback only when the stored value actually differs, so setting
      // IsSelected to true on a row that is already selected raises no event.
      IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(NumericCollectionItem),
        new PropertyMetadata(false, OnIsSelectedChanged));
    }

    public NumericCollectionItem()
    {
      // Editing one item's unset value never changes another's.
      SetValue(ValueProperty, new ValueWrapper<double>(0));
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      _editor = GetTemplateChild("_editor") as NumericTextBox;
    }

    /// <summary>
    /// When the row is not selected, focus stays on the row itself.
    /// </summary>
    protected override void OnGotFocus(RoutedEventArgs e)
    {
      base.OnGotFocus(e);

      if (IsSelected && _editor != null)
      {
        // If this control gains focus and is already selected, transfer focus to the textbox
        _editor.Focus();
      }
    }

    public static readonly DependencyProperty ValueProperty;
    public ValueWrapper<double> Value
    {
      get { return (ValueWrapper<double>)GetValue(ValueProperty); }
      set { SetValue(ValueProperty, value); }
    }

    public static readonly DependencyProperty IsSelectedProperty;
    public bool IsSelected
    {
      get { return (bool)GetValue(IsSelectedProperty); }
      set { SetValue(IsSelectedProperty, value); }
    }


    /// <summary>
    /// Selecting a row here never deselects the other rows. Marking the press handled stops it from
    /// bubbling on, so containers do not also react to the same click.
    /// </summary>
    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      IsSelected = true;

      if (_editor != null)
      {
        // Transfer focus to the textbox
        _editor.Focus();
      }

      e.Handled = true;
    }

    /// <summary>
    /// The static callback only forwards to the virtual overload, so subclasses can override the
    /// instance version instead of re-registering metadata.
    /// </summary>
    private static void OnIsSelectedChanged(DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
    {
      NumericCollectionItem item = o as NumericCollectionItem;
      if (item != null)
      {
        item.OnIsSelectedChanged((bool)e.OldValue, (bool)e.NewValue);
      }
    }
    /// <summary>
    /// The event is raised for both selection and deselection without either value, so handlers
    /// must read IsSelected to tell which happened.
    /// </summary>
    protected virtual void OnIsSelectedChanged(bool oldValue, bool newValue)
    {
      RaiseItemSelectionChangedEvent();
    }

    private void RaiseItemSelectionChangedEvent()
    {
      this.RaiseEvent(new RoutedEventArgs(NumericCollectionItem.ItemSelectionChangedEvent));
    }
    public event PropertyChangedEventHandler PropertyChanged;
  }
}
