/*
 * Edits an ObservableCollection of doubles through a template that must supply four named buttons
 * and a list box. OnApplyTemplate finds these parts and wires the buttons' Click handlers. Each
 * handler reads the list's SelectedIndex and then adds, removes or moves an entry directly in
 * ItemsSource, so anything displaying that collection sees the change through its change
 * notifications.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
  public class NumericCollectionEditor : Control
  {
    private Button _moveUp;
    private Button _moveDown;
    private Button _add;
    private Button _remove;
    private ListBox _valuesList;

    static NumericCollectionEditor()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericCollectionEditor), new FrameworkPropertyMetadata(typeof(NumericCollectionEditor)));

      ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(ObservableCollection<double>), typeof(NumericCollectionEditor), new PropertyMetadata(null));
    }

    /// <summary>
    /// Detaches handlers from the previous template's buttons first, so an old set of buttons
    /// cannot keep editing this control's collection after the template is replaced.
    /// </summary>
    public override void OnApplyTemplate()
    {
      if (_moveUp != null)
        _moveUp.Click -= _moveUp_Click;
      if (_moveDown != null)
        _moveDown.Click -= _moveDown_Click;
      if (_add != null)
        _add.Click -= _add_Click;
      if (_remove != null)
        _remove.Click -= _remove_Click;

      _moveUp = GetTemplateChild("_moveUp") as Button;
      _moveUp.Click += _moveUp_Click;
      _moveDown = GetTemplateChild("_moveDown") as Button;
      _moveDown.Click += _moveDown_Click;
      _add = GetTemplateChild("_add") as Button;
      _add.Click += _add_Click;
      _remove = GetTemplateChild("_remove") as Button;
      _remove.Click += _remove_Click;
      _valuesList = GetTemplateChild("PART_valuesList") as ListBox;      
    }
    public static DependencyProperty ItemsSourceProperty;
    public ObservableCollection<double> ItemsSource
    {
      get { return (ObservableCollection<double>)GetValue(ItemsSourceProperty); }
      set { SetValue(ItemsSourceProperty,value); }
    }

    /// <summary>
    /// Removes the selected entry and does nothing when nothing is selected (index -1).
    /// </summary>
    private void _remove_Click(object sender, RoutedEventArgs e)
    {
      if (_valuesList.SelectedIndex == -1)
        return;

      int idx = _valuesList.SelectedIndex;
      ItemsSource.RemoveAt(idx);

    }

    /// <summary>
    /// With no selection this appends 0; otherwise it duplicates the selected value right after it,
    /// so [1, 5, 2] with index 1 selected becomes [1, 5, 5, 2].
    /// </summary>
    private void _add_Click(object sender, RoutedEventArgs e)
    {
      int idx = _valuesList.SelectedIndex;
      if (idx == -1)
        ItemsSource.Add(0);
      else
        ItemsSource.Insert(idx + 1, ItemsSource[idx]);
    }

    /// <summary>
    /// Does nothing with no selection or when the last entry is selected, because idx + 1 would
    /// then fall outside the collection.
    /// </summary>
    private void _moveDown_Click(object sender, RoutedEventArgs e)
    {
      int idx = _valuesList.SelectedIndex;
      if (idx == -1 || idx == ItemsSource.Count - 1)
        return;

      ItemsSource.Move(idx, idx + 1);
      // Selecting the new index makes the selection follow the moved value, so repeated clicks
      // keep moving the same entry.
      _valuesList.SelectedIndex = idx + 1;
    }

    private void _moveUp_Click(object sender, RoutedEventArgs e)
    {
      int idx = _valuesList.SelectedIndex;
      // The check idx <= 0 covers both no selection (-1) and the first entry, which has nowhere to
      // move up to.
      if (idx <= 0)
        return;

      ItemsSource.Move(idx, idx - 1);
      _valuesList.SelectedIndex = idx - 1;
    }
  }
}
