/*
 * Declares a templated control that holds an AsyncObservableCollection of ValueWrapper<double>
 * items together with a flag and a width and height named for a popup. It has no behavior in code.
 * Its default style's template binds to these dependency properties, which are registered in the
 * static constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
  public class NumericCollectionEditorCB : Control
  {

    /// <summary>
    /// Assigned once in the static constructor, and each wrapper property below reads and writes
    /// through one of these.
    /// </summary>
    public static DependencyProperty ItemsProperty;
    public static DependencyProperty PopupVisibleProperty;
    public static DependencyProperty PopupWidthProperty;
    public static DependencyProperty PopupHeightProperty;

    static NumericCollectionEditorCB()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericCollectionEditorCB), new FrameworkPropertyMetadata(typeof(NumericCollectionEditorCB)));

      // This default collection instance is shared, so the constructor gives each control its
      // own collection.
      ItemsProperty = DependencyProperty.Register("Items", typeof(AsyncObservableCollection<ValueWrapper<double>>), typeof(NumericCollectionEditorCB),new PropertyMetadata(new AsyncObservableCollection<ValueWrapper<double>>()));
      // PopupVisible starts at false, and the popup size defaults to 225 by 250, the same as
      // ColorDropDown.
      PopupVisibleProperty = DependencyProperty.Register("PopupVisible", typeof(bool), typeof(NumericCollectionEditorCB));
      PopupWidthProperty = DependencyProperty.Register("PopupWidth", typeof(double), typeof(NumericCollectionEditorCB), new PropertyMetadata(225d));
      PopupHeightProperty = DependencyProperty.Register("PopupHeight", typeof(double), typeof(NumericCollectionEditorCB), new PropertyMetadata(250d));
    }

    public NumericCollectionEditorCB()
    {
      // Items added to one control never show up in another.
      SetValue(ItemsProperty, new AsyncObservableCollection<ValueWrapper<double>>());
    }

    /// <summary>
    /// Assigning a new collection replaces the one the constructor created for this instance, so
    /// anything still bound to the old collection stops seeing this control's items.
    /// </summary>
    public AsyncObservableCollection<ValueWrapper<double>> Items
    {
      get { return (AsyncObservableCollection<ValueWrapper<double>>)GetValue(ItemsProperty); }
      set { SetValue(ItemsProperty, value); }
    }
    public bool PopupVisible
    {
      get { return (bool)GetValue(PopupVisibleProperty); }
      set { SetValue(PopupVisibleProperty, value); }
    }
    public double PopupWidth
    {
      get { return (double)GetValue(PopupWidthProperty); }
      set { SetValue(PopupWidthProperty, value); }
    }
    public double PopupHeight
    {
      get { return (double)GetValue(PopupHeightProperty); }
      set { SetValue(PopupHeightProperty, value); }
    }
  }
}
