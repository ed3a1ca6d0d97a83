/*
 * Provides a window that shows a horizontally scrolling strip of tabs bound to an items source,
 * with a selected tab, add and remove commands, and scroll buttons that keep scrolling while held.
 * OnApplyTemplate takes the named parts from the control template and wires the behavior. Source
 * and collection-add notifications attach a select handler to each tab's PART_SelectTab button.
 * Size and scroll changes recompute the scroll-button flags and the first-visible-tab index that
 * the scroll methods rely on. SelectedItem is the shared state: removals, additions, tab clicks
 * and Ctrl+Tab all set it, and setting it scrolls to the right end while the right scroll button
 * is visible. A template selector reuses the content template of the button that hosts a content
 * presenter.
 */
using Fenlato.UI.Framework.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Fenlato.UI.Framework
{
  public class TabChromeWindow : ChromeWindow
  {
    private ItemsControl _tabs;
    private ScrollViewer _tabsScroll;
    private Grid _grdTabs;

    private Button _scrollLeft;
    private Button _scrollRight;
    private Button _addTab;
    private Button _removeTab;
    private Button _selectTab;
    /// <summary>
    /// Repeat timers for the scroll buttons: pressing a button scrolls once at once, then the timer
    /// repeats that scroll every 250 ms until release or until the button is hidden.
    /// </summary>
    private DispatcherTimer rightHoldTimer;
    private DispatcherTimer leftHoldTimer;

    public delegate void CloseTabEventHandler(object sender, CloseTabEventArgs e);
    public event CloseTabEventHandler CloseTab;
    public event EventHandler AddTab;

    public static readonly DependencyProperty ItemsSourceProperty;
    public static readonly DependencyProperty SelectedItemProperty;
    public static readonly DependencyProperty ItemTemplateProperty;
    public static DependencyProperty AddTabItemProperty;
    public static DependencyProperty RemoveTabItemProperty;

    static TabChromeWindow()
    {
      ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(TabChromeWindow), new PropertyMetadata(new PropertyChangedCallback(itemsSourceChanged)));
      SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(TabChromeWindow), new PropertyMetadata(new PropertyChangedCallback(selectedItemChanged)));
      ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(TabChromeWindow));
      AddTabItemProperty = DependencyProperty.Register("AddTabItem", typeof(ICommand), typeof(TabChromeWindow));
      RemoveTabItemProperty = DependencyProperty.Register("RemoveTabItem", typeof(ICommand), typeof(TabChromeWindow));
      // The look comes from a style keyed by this type, so that template must supply every PART_
      // element that OnApplyTemplate reads.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(TabChromeWindow), new FrameworkPropertyMetadata(typeof(TabChromeWindow)));
    }
    
    public TabChromeWindow() : base()
    {
      // Adds a plain object only when ItemsSource is an IList; any other source, or a null one,
      // leaves this command as a no-op.
      AddTabItem = new RelayCommand(
        o =>
        {
          if (ItemsSource != null)
            (ItemsSource as IList)?.Add(new object());
        },
        o => true);

      RemoveTabItem = new RelayCommand(
        item =>
        {
          if (ItemsSource != null)
          {
            // The index is taken before removal, so handlers see the tab's old position; an item
            // not in the source reports -1.
            CloseTab?.Invoke(this, new CloseTabEventArgs(ItemsSource.Cast<object>().ToList().IndexOf(item)));
            (ItemsSource as IList)?.Remove(item);
            // Reference comparison; when the removed tab was selected, selection moves to the
            // first remaining item, or to null when none remain.
            if (item == SelectedItem)
              SelectedItem = ItemsSource.Cast<object>().FirstOrDefault();
          }
        },
        o => true);
    }
    private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }

    private void OnRightHoldTick()
    {
      scrollRight();
    }
    private void OnLeftHoldTick()
    {
      scrollLeft();
    }
    /// <summary>
    /// Sums the widths of tabs 0 through _firstTabIndex inclusive, plus 16 for each, and animates
    /// there, which brings the next tab to the left edge. Example: index 0 with a 100-wide first
    /// tab border gives offset 116, and the index becomes 1.
    /// </summary>
    private void scrollRight()
    {
      double offset = 0;

      for (int i = 0; i <= _firstTabIndex; i++)
      {
       offset += UIHelpers.FindChild<Border>(_tabs.ItemContainerGenerator.ContainerFromItem(_tabs.Items[i]) as ContentPresenter, "").ActualWidth + 16;
      }

      ScrollViewerAnimator.AnimateToHorizontalOffset(_tabsScroll, offset, 200);

      _firstTabIndex = _firstTabIndex + 1;
    }
    /// <summary>
    /// Sums only the tabs before _firstTabIndex, then lowers the index without going below 0.
    /// Example: index 2 with tab widths 100 and 80 gives offset 116 + 96 = 212.
    /// </summary>
    private void scrollLeft()
    {
      double offset = 0;

      for (int i = 0; i < _firstTabIndex; i++)
      {
        offset += UIHelpers.FindChild<Border>(_tabs.ItemContainerGenerator.ContainerFromItem(_tabs.Items[i]) as ContentPresenter, "").ActualWidth + 16;
      }

      ScrollViewerAnimator.AnimateToHorizontalOffset(_tabsScroll, offset, 200);

      // ScrollChanged also recomputes _firstTabIndex once the animation moves the viewer, so this
      // value is replaced again after the scroll.
      _firstTabIndex = (_firstTabIndex - 1 >= 0) ? _firstTabIndex - 1 : 0;
    }

    /// <summary>
    /// Walks from startIndex in steps of direction, wrapping at both ends, and returns the content
    /// of the first container that is enabled and visible. It returns null when direction is 0 or
    /// when no tab qualifies.
    /// </summary>
    private object FindNextTabItem(int startIndex, int direction)
    {
      object result = null;
      if (direction != 0)
      {
        IEnumerable<object> items = ItemsSource.Cast<object>();
        int index = startIndex;

        // The foreach only bounds the number of steps to the item count, so each position is tried
        // once. Example: with 3 items, start 2 and direction 1 step to 3, which wraps to 0; start
        // -1 and direction -1 step to -2, which wraps to 2.
        foreach (var item in ItemsSource)
        {
          index += direction;
          if (index >= items.Count())
          {
            // end reached cycle at begin
            index = 0;
          }
          else if (index < 0)
          {
            index = (items.Count() - 1);
          }

          // Positions count over ItemsSource but are looked up in _tabs' generator, so both must
          // list the same items in the same order.
          if (_tabs.ItemContainerGenerator.ContainerFromIndex(index) is ContentPresenter cp && cp.IsEnabled && cp.Visibility == Visibility.Visible)
          {
            result = (_tabs.ItemContainerGenerator.ContainerFromIndex(index) as ContentPresenter).Content;
            break;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Index of the tab at the left edge of the viewport. The scroll methods use it as the number
    /// of tab widths to sum.
    /// </summary>
    private int _firstTabIndex = 0;
    /// <summary>
    /// Backing fields for the Scroll*Visible and Scroll*Enabled properties, raised by name through
    /// OnPropertyChanged.
    /// </summary>
    private bool _scrollLeftVisible = false;
    private bool _scrollRightVisible = false;

    private bool _scrollLeftEnabled = false;
    private bool _scrollRightEnabled = false;

    private ICommand _selectTabCommand;
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Parts are cast with as and then used without null checks, so a template missing any of
      // them fails here or in the handlers below.
      _tabs = GetTemplateChild("PART_Tabs") as ItemsControl;
      // Applying the inner template first lets its item containers be generated before they are
      // looked up.
      _tabs.ApplyTemplate();
      _addTab = GetTemplateChild("PART_AddTab") as Button;
      _grdTabs = GetTemplateChild("PART_GridTabs") as Grid;
      _tabsScroll = GetTemplateChild("PART_TabsScroll") as ScrollViewer;
      _scrollLeft = GetTemplateChild("PART_ScrollLeft") as Button;
      _scrollRight = GetTemplateChild("PART_ScrollRight") as Button;

      rightHoldTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
      rightHoldTimer.Tick += (s, e) => OnRightHoldTick();

      leftHoldTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
      leftHoldTimer.Tick += (s, e) => OnLeftHoldTick();

      this._addTab.Click += (_, __) =>
      {
        AddTab?.Invoke(this, EventArgs.Empty);
      };

      DependencyPropertyDescriptor dependencyProperty;

      // Watches ItemsSource on the inner ItemsControl, not on this window, and runs
      // OnItemsSourceChanged whenever that property changes.
      dependencyProperty = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ItemsControl));
      if (dependencyProperty != null)
      {
        dependencyProperty.AddValueChanged(_tabs, this.OnItemsSourceChanged);
        // A source set before the subscription raised no change, so the handler is run once by
        // hand.
        if (_tabs.ItemsSource != null)
          OnItemsSourceChanged(_tabs, EventArgs.Empty);
      }

      // Keyboard combination to cycle through tabs
      this.KeyDown += (_, e) =>
      {
        object next = null;
        int direction = 0;
        int startIndex = -1;
        // Only Ctrl+Tab sets a direction: Ctrl alone moves forward and Ctrl+Shift moves back. Any
        // other key leaves direction 0, so FindNextTabItem returns null and selection stays.
        switch (e.Key)
        {
          case Key.Tab:
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
              // Finds the position of the selected tab through its container; Shift reverses the
              // direction.
              // With no tab selected there is no container, and the search starts before the first tab.
              var selectedContainer = _tabs.ItemContainerGenerator.ContainerFromItem(SelectedItem);
              startIndex = selectedContainer == null ? -1 : _tabs.ItemContainerGenerator.IndexFromContainer(selectedContainer);
              direction = ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift) ? 1 : -1;
            }
            break;
        }

        next = FindNextTabItem(startIndex, direction);

        if (next != null && next != SelectedItem)
        {
          SelectedItem = next;
        }
      };

      // The left button shows only when the tabs are wider than the viewport and it is scrolled
      // past the start. Example: tabs 800, viewport 500, offset 0 give left hidden and right
      // shown.
      _grdTabs.SizeChanged += (_, __) =>
      {
        double tabsWidth = _grdTabs.ActualWidth;
        double scrollWidth = _tabsScroll.ActualWidth;

        _scrollLeftVisible = ((tabsWidth > scrollWidth) && _tabsScroll.HorizontalOffset > 0);
        _scrollRightVisible = ((tabsWidth > scrollWidth) && _tabsScroll.HorizontalOffset < _tabsScroll.ScrollableWidth);

        // Stops any repeat scroll once its button is hidden, so a held press does not keep
        // scrolling.
        if (!ScrollLeftVisible) leftHoldTimer.Stop();
        if (!ScrollRightVisible) rightHoldTimer.Stop();


        OnPropertyChanged("ScrollLeftVisible");
        OnPropertyChanged("ScrollRightVisible");
      };
      _tabsScroll.SizeChanged += (_, __) =>
      {
        double tabsWidth = _grdTabs.ActualWidth;
        double scrollWidth = _tabsScroll.ActualWidth;

        _scrollLeftVisible = ((tabsWidth > scrollWidth) && _tabsScroll.HorizontalOffset > 0);
        _scrollRightVisible = ((tabsWidth > scrollWidth) && _tabsScroll.HorizontalOffset < _tabsScroll.ScrollableWidth);

        if (!ScrollLeftVisible) leftHoldTimer.Stop();
        if (!ScrollRightVisible) rightHoldTimer.Stop();

        OnPropertyChanged("ScrollLeftVisible");
        OnPropertyChanged("ScrollRightVisible");

      };

      // Preview events are used because Button handles the bubbling left-button events for Click;
      // the immediate call gives one step per press before the first timer tick.
      _scrollRight.PreviewMouseLeftButtonDown += (_, __) => { OnRightHoldTick(); rightHoldTimer.Start(); };

      _scrollRight.PreviewMouseLeftButtonUp += (_, __) => { rightHoldTimer.Stop(); };


      _scrollLeft.PreviewMouseLeftButtonDown += (_, __) => { OnLeftHoldTick(); leftHoldTimer.Start(); };
      _scrollLeft.PreviewMouseLeftButtonUp += (_, __) =>
      {
        leftHoldTimer.Stop();
      };


      // Recomputes the flags from the reported offset on every scroll, overriding what the size
      // handlers set.
      _tabsScroll.ScrollChanged += (_, __) =>
      {
        // A negative offset is pushed back to 0.
        if (__.HorizontalOffset < 0)
        {
          _tabsScroll.ScrollToHorizontalOffset(0);
        }


        // Here the left button tracks only a nonzero offset, and the right button tracks only
        // whether the offset is below ScrollableWidth.
        _scrollLeftEnabled = (__.HorizontalOffset == 0) ? false : true;
        _scrollLeftVisible = (__.HorizontalOffset == 0) ? false : true;
        OnPropertyChanged("ScrollLeftEnabled");
        OnPropertyChanged("ScrollLeftVisible");


        _scrollRightEnabled = (__.HorizontalOffset < _tabsScroll.ScrollableWidth) ? true : false;
        _scrollRightVisible = (__.HorizontalOffset < _tabsScroll.ScrollableWidth) ? true : false;
        OnPropertyChanged("ScrollRightEnabled");
        OnPropertyChanged("ScrollRightVisible");

        if (!ScrollLeftVisible) leftHoldTimer.Stop();
        if (!ScrollRightVisible) rightHoldTimer.Stop();

        // Counts whole tabs until their summed container widths reach the offset, without the 16
        // used by the scroll methods. Example: widths 100 and 100 with offset 150 give 2.
        double offset = 0;
        int i = 0;
        while (offset < _tabsScroll.HorizontalOffset)
        {
          offset += (_tabs.ItemContainerGenerator.ContainerFromItem(_tabs.Items[i]) as ContentPresenter).ActualWidth;
          i++;
        }

        _firstTabIndex = i;

      };
    }

 
    /// <summary>
    /// Forces a layout so the item's container exists, then defers the lookup to Loaded priority so
    /// its template can be applied before PART_SelectTab is searched.
    /// </summary>
    private void registerTabEvents(object item)
    {
      if (_tabs == null)
        return;

      _tabs.UpdateLayout();

      // Apply the templates and get the tab's select button
      Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
      {
        var cp = (ContentPresenter)_tabs.ItemContainerGenerator.ContainerFromItem(item);
        cp.ApplyTemplate();
        var btn = UIHelpers.FindChild<Button>(cp, "PART_SelectTab");
        if (btn != null)
        {
          RoutedEventHandler handler = (_, __) => { SelectedItem = item; };
          // Stores the handler keyed by item so unregisterTabEvents can remove that same delegate
          // from the button.
          _selectTabHandlers[item] = handler;
          btn.Click += handler;
        }
      }));
    }
    // The click handler of each tab, kept so that unregisterTabEvents removes that same handler.
    private readonly Dictionary<object, RoutedEventHandler> _selectTabHandlers = new Dictionary<object, RoutedEventHandler>();
    /// <summary>
    /// Mirrors registerTabEvents: it finds the tab's button the same way and detaches the stored
    /// handler, doing nothing if none was stored.
    /// </summary>
    private void unregisterTabEvents(object item)
    {
      if (_tabs == null)
        return;

      _tabs.UpdateLayout();

      // Apply the templates and get the tab's select button
      Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
      {
        var cp = (ContentPresenter)_tabs.ItemContainerGenerator.ContainerFromItem(item);
        cp.ApplyTemplate();
        var btn = UIHelpers.FindChild<Button>(cp, "PART_SelectTab");
        if (btn != null && _selectTabHandlers.TryGetValue(item, out var handler))
        {
          btn.Click -= handler;
          _selectTabHandlers.Remove(item);
        }
      }));
    }

    /// <summary>
    /// Attaches a select handler to every item of the window's ItemsSource, then selects the first
    /// item.
    /// </summary>
    private void OnItemsSourceChanged(object sender, EventArgs e)
    {
      if (_tabs == null)
        return;

      _tabs.ApplyTemplate();

      foreach (var item in ItemsSource ?? new object[0])
      {
        registerTabEvents(item);
      }

      // The first item becomes selected each time the source is replaced, or null when it is
      // empty or cleared.
      SelectedItem = ItemsSource?.Cast<object>().FirstOrDefault();
    }

    /// <summary>
    /// Read-only flags that the template can bind to. Their change notifications are raised by name
    /// from the size and scroll handlers.
    /// </summary>
    public bool ScrollLeftVisible => _scrollLeftVisible;
    public bool ScrollRightVisible => _scrollRightVisible;

    public bool ScrollLeftEnabled => _scrollLeftEnabled;
    public bool ScrollRightEnabled => _scrollRightEnabled;

    /// <summary>
    /// Valid only after OnApplyTemplate has assigned _tabs.
    /// </summary>
    public ItemCollection Items
    {
      get { return _tabs.Items; }
    }

    /// <summary>
    /// Gets or sets the items shown as tabs.
    /// </summary>
    public IEnumerable ItemsSource
    {
      get { return (IEnumerable)GetValue(ItemsSourceProperty); }
      set
      {
        if (value == null)
        {
          // indicates that no value has been set.
          ClearValue(ItemsSourceProperty);
        }
        else
        {
          SetValue(ItemsSourceProperty, value);
        }
      }
    }

    /// <summary>
    /// ItemsSource Property Changed Event.
    /// </summary>
    private static void itemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Moves the CollectionChanged subscription from the old source to the new one, so only the
      // current source drives OnItemsSourceCollectionChanged; sources without change notification
      // get none.
      var elem = (TabChromeWindow)d;

      if (e.OldValue is INotifyCollectionChanged)
      {
        ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= elem.OnItemsSourceCollectionChanged;
      }
      if (e.NewValue is INotifyCollectionChanged)
      {
        ((INotifyCollectionChanged)e.NewValue).CollectionChanged += elem.OnItemsSourceCollectionChanged;
      }
    }

    void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Only additions are handled: removals, moves, replacements and resets change neither the
      // selection nor the handlers here.
      if (e.Action == NotifyCollectionChangedAction.Add)
      {
        // When nothing is selected, the first item of the whole source is chosen, which need not
        // be one of the added items.
        if (SelectedItem == null)
        {
          var items = ItemsSource;
          if (items != null)
          {
            var firstItem = items.Cast<object>().FirstOrDefault();
            if (firstItem != null)
              SelectedItem = firstItem;
          }
        }

        // Register Events
        if (e.NewItems != null)
        {
          foreach (var newItem in e.NewItems)
            registerTabEvents(newItem);
        }
      }
    }

    /// <summary>
    /// SelectedItem Property Changed Event.
    /// </summary>
    private static void selectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Runs on every SelectedItem change and scrolls to the far right only once the template
      // parts exist and the right scroll button is visible.
      if (d == null)
        return;
      if (!(d is TabChromeWindow))
        return;

      TabChromeWindow item = (TabChromeWindow)d;
      if (item._tabsScroll == null)
        return;
      if (item._scrollRight.Visibility != Visibility.Visible)
        return;

      item._tabsScroll.ScrollToRightEnd();
    }

    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    public object SelectedItem
    {
      get => this.GetValue(TabChromeWindow.SelectedItemProperty);
      set => this.SetValue(TabChromeWindow.SelectedItemProperty, value);
    }

    /// <summary>
    /// Gets or sets the template used to display tabs
    /// </summary>
    public DataTemplate ItemTemplate
    {
      get => (DataTemplate)this.GetValue(ItemTemplateProperty);
      set => this.SetValue(ItemTemplateProperty, value);
    }

    public ICommand AddTabItem
    {
      get
      {
        return (ICommand)GetValue(AddTabItemProperty);
      }
      set
      {
        SetValue(AddTabItemProperty, value);
      }
    }

    public ICommand RemoveTabItem
    {
      get
      {
        return (ICommand)GetValue(RemoveTabItemProperty);
      }
      set
      {
        SetValue(RemoveTabItemProperty, value);
      }
    }

    /// <summary>
    /// A command to select a tab.
    /// </summary>
    ICommand SelectTabCommand
    {
      get
      {
        // Created on first use; the command parameter becomes the new SelectedItem.
        if (this._selectTabCommand == null)
          this._selectTabCommand = new RelayCommand(o =>
          {
            this.SelectedItem = o;
          });
        return this._selectTabCommand;
      }
    }

    private void SelectTab_Click(DependencyObject sender, RoutedEventArgs e)
    {
    }
  }

  /// <summary>
  /// Picks a template for content hosted inside a button: null gets no template, UI elements get
  /// the default, and any other item uses the hosting button's ContentTemplate.
  /// </summary>
  public class ItemTemplateComboBoxSelector : DataTemplateSelector
  {
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item == null)
        // If nothing is selected, use no template.
        return null;

      // UI elements get the default template.
      if (item is UIElement)
        return base.SelectTemplate(item, container);

      // The container must be a ContentPresenter whose templated parent is a Button; any other
      // container fails here.
      return (((container as ContentPresenter).TemplatedParent as Button).ContentTemplate);
    }

    
  }
}
