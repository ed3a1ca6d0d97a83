/*
 * A templated tab strip that tracks which item of a bound collection is selected and raises
 * SelectedChanged with the old and new items on each change. The tab visuals come from an
 * ItemsControl template part. A property descriptor watches that part's ItemsSource, and on each
 * change the select button in every item's container is wired and the first item is selected. A
 * separate CollectionChanged subscription picks a tab when items are added and nothing is
 * selected, and picks a new one when the selected item is removed. Ctrl+Tab and Ctrl+Shift+Tab
 * step through the enabled, visible tabs with wraparound. All of this goes through the template
 * part, so it needs OnApplyTemplate to have run.
 */
using Fenlato.UI.Framework.Utilities;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Carries the items on either side of a selection change. FromTab is null when nothing was
    /// selected before, and ToTab is null when the selection was cleared, for example after the
    /// last tab leaves the source.
    /// </summary>
    public class SelectedChangedEventArgs : RoutedEventArgs
    {
        public SelectedChangedEventArgs() { }
        public SelectedChangedEventArgs(object fromTab, object toTab)
        {
            FromTab = fromTab;
            ToTab = toTab;
        }

        public object FromTab { get; set; }
        public object ToTab { get; set; }
    }

    public class TabControl : Control
    {
        public delegate void SelectedChangedEventHandler(object source, SelectedChangedEventArgs e);

        /// <summary>
        /// Raised from selectedItemChanged with the control itself as source, so handlers run
        /// synchronously inside the SelectedItem setter.
        /// </summary>
        public event SelectedChangedEventHandler SelectedChanged;

        // Dependency Properties
        public static readonly DependencyProperty SelectedItemProperty = 
            DependencyProperty.Register("SelectedItem", typeof(object), 
                typeof(TabControl), new PropertyMetadata(selectedItemChanged));

        /// <summary>
        /// The default is written as 32.0 because a dependency property's default must match its
        /// registered type; an int literal here would make registration throw.
        /// </summary>
        public static readonly DependencyProperty HeaderHeightProperty =
            DependencyProperty.Register("HeaderHeight", typeof(double), typeof(TabControl), 
                new PropertyMetadata(32.0));

        public static readonly DependencyProperty AllowCloseTabProperty =
            DependencyProperty.Register("AllowCloseTab", typeof(bool), typeof(TabControl), 
                new PropertyMetadata(true));

        public static readonly DependencyProperty TabHeaderTemplateProperty =
            DependencyProperty.Register("TabHeaderTemplate", typeof(DataTemplate), typeof(TabControl));

        /// <summary>
        /// Its change callback moves the CollectionChanged subscription from the old collection to
        /// the new one. Collections that do not implement INotifyCollectionChanged are not watched
        /// for additions or removals.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", 
                typeof(System.Collections.IEnumerable), 
                typeof(TabControl), new PropertyMetadata(itemsSourceChanged));

        /// <summary>
        /// The PART_Tabs ItemsControl from the current template. It is null before OnApplyTemplate,
        /// or when the template has no such ItemsControl.
        /// </summary>
        private ItemsControl _tabs;

        static TabControl()
        {
            // Ensure WPF uses our generic style for this control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabControl), new FrameworkPropertyMetadata(typeof(TabControl)));
        }

        public TabControl()
        {
            // The part stops being watched while the control is unloaded, so the descriptor does
            // not keep it alive, and is watched again once it is loaded.
            Unloaded += (_, __) => { if (_tabs != null) ItemsSourceNotifier.RemoveValueChanged(_tabs, OnItemsSourceChanged); };
            Loaded += (_, __) =>
            {
                // Before a template has been applied there is no part to watch; OnApplyTemplate
                // makes the first subscription.
                if (_tabs == null) return;
                // Removing first means a control that is loaded more than once still holds a
                // single handler.
                ItemsSourceNotifier.RemoveValueChanged(_tabs, OnItemsSourceChanged);
                ItemsSourceNotifier.AddValueChanged(_tabs, OnItemsSourceChanged);
            };
        }

        /// <summary>
        /// Looked up on each use. It reports changes to the ItemsSource of the ItemsControl part,
        /// not to this control's own ItemsSource, and those reports drive OnItemsSourceChanged.
        /// </summary>
        private static System.ComponentModel.DependencyPropertyDescriptor ItemsSourceNotifier =>
            System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ItemsControl));

        // Get the ControlTemplate child reference
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The part of an earlier template is no longer watched.
            if (_tabs != null)
                ItemsSourceNotifier.RemoveValueChanged(_tabs, OnItemsSourceChanged);
            _tabs = GetTemplateChild("PART_Tabs") as ItemsControl;

            // Only Tab is handled here; every other key passes through the switch without effect.
            KeyDown += (_, e) =>
            {
                object selectItem = null;
                int Movement = 0;
                int currentIndex = -1;
                switch (e.Key)
                {
                    case Key.Tab:
                        // Without Ctrl, Movement stays 0 and FindNextTabItem returns null, so a
                        // plain Tab leaves the selection as it is.
                        if(e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                        {
                            // With no tab selected there is no container, and the search starts
                            // before the first tab.
                            var selectedContainer = _tabs.ItemContainerGenerator.ContainerFromItem(SelectedItem);
                            // Example: with four tabs and the third selected, currentIndex is 2.
                            // Ctrl+Tab then tries index 3 first, and Ctrl+Shift+Tab tries index 1.
                            currentIndex = selectedContainer == null ? -1 : _tabs.ItemContainerGenerator.IndexFromContainer(selectedContainer);
                            Movement = e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) ? -1 : 1;
                        }
                        selectItem = FindNextTabItem(currentIndex, Movement);
                        // FindNextTabItem can return the current tab when it is the only enabled,
                        // visible one, and in that case nothing changes.
                        if(selectItem != null && selectItem != SelectedItem)
                            SelectedItem = selectItem;
                        break;
                }
            };

            // Using a System.ComponentModel.DependencyPropertyDescriptor to monitor for changes 
            // to the ItemsSource property of the tabs control
            var viewChangeNotifier = ItemsSourceNotifier;
            if (viewChangeNotifier != null)
            {
                // Subscribed after the old part was unsubscribed above, so only the current part's
                // ItemsSource drives OnItemsSourceChanged.
                viewChangeNotifier.AddValueChanged(_tabs, OnItemsSourceChanged);
                // The descriptor reports only later changes, so a source already set on the part
                // is handled here at once.
                if (_tabs.ItemsSource != null)
                    OnItemsSourceChanged(_tabs, EventArgs.Empty);
            }

            
        }
        
        private static void selectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Fire Event containing the previous and new tabs, for every real change however it
            // is made
            ((TabControl)d).SelectedChanged?.Invoke(d, new SelectedChangedEventArgs(e.OldValue, e.NewValue));
        }

        // regular properties
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            set => SetValue(HeaderHeightProperty, value);
        }

        public bool AllowCloseTab
        {
            get => (bool)GetValue(AllowCloseTabProperty);
            set => SetValue(AllowCloseTabProperty, value);
        }

        public DataTemplate TabHeaderTemplate
        {
            get => (DataTemplate)GetValue(TabHeaderTemplateProperty);
            set => SetValue(TabHeaderTemplateProperty, value);
        }

        private static void itemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TabControl tabControl = (TabControl)d;

            // Unhooking the old collection stops it from changing the selection of a control it no
            // longer feeds.
            if (e.OldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= tabControl.OnItemsSourceCollectionChanged;

            if (e.NewValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += tabControl.OnItemsSourceCollectionChanged;
        }

        /// <summary>
        /// Handles changes inside the current collection. An addition keeps or creates a selection
        /// and wires the new containers; any other action checks that the selected item is still
        /// present.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // The first item of the whole source is chosen, not necessarily the added one.
                // Adding D to a source holding C, with nothing selected, selects C.
                if (SelectedItem == null)
                {
                    var first = ItemsSource?.Cast<object>().FirstOrDefault();
                    if (first != null)
                        SelectedItem = first;
                }

                // Register tab events
                if(e.NewItems != null)
                    foreach(var item in e.NewItems)
                        registerTabEvents(item);     
            }
            // A selected tab that left the source gives way to the first remaining one.
            else if (SelectedItem != null && !(ItemsSource?.Cast<object>().Contains(SelectedItem) ?? false))
                SelectedItem = ItemsSource?.Cast<object>().FirstOrDefault();
        }

        /// <summary>
        /// Called when the part's ItemsSource changes and once from OnApplyTemplate. It wires every
        /// item of this control's ItemsSource and then selects the first one, replacing any earlier
        /// selection. A null or empty source leaves SelectedItem null.
        /// </summary>
        private void OnItemsSourceChanged(object sender, EventArgs e)
        {
            if (_tabs == null)
                return;

            // Builds the part's visual tree if needed, so its item containers can be generated for
            // registerTabEvents.
            _tabs.ApplyTemplate();

            // Register events for each Tab
            foreach(object item in ItemsSource ?? new object[0])
                registerTabEvents(item);

            SelectedItem = ItemsSource?.Cast<object>().FirstOrDefault();
        }

        // The value of SelectedItem will always be a reference to the data in the container
        public System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty);
            }
            // A null value clears the local value instead of storing null, so a style setter or
            // the default can apply again. The change callback still runs when the effective value
            // changes.
            set
            {
                if (value == null)
                    ClearValue(ItemsSourceProperty);
                else
                    SetValue(ItemsSourceProperty, value);
            }
        }

        // Commands
        private ICommand _selectTabCommand;
        /// <summary>
        /// Created on first use and cached; executing it makes the command parameter the selected
        /// item.
        /// </summary>
        ICommand SelectTabCommand => _selectTabCommand ?? (_selectTabCommand = new RelayCommand(o => SelectedItem = o));

        /// <summary>
        /// Steps from startIndex by direction (+1 or -1), wrapping at both ends. It returns the
        /// data item of the first container that is an enabled, Visible ContentPresenter. It
        /// returns null when direction is 0, the source is null, or no tab qualifies.
        /// </summary>
        private object FindNextTabItem(int startIndex, int direction)
        {
            object selectedItem = null;

            if (direction != 0 && ItemsSource != null)
            {
                var items = ItemsSource.Cast<object>();
                int nextIndex = startIndex;

                // The source is walked only to count steps, at most one full lap, so the loop ends
                // even when every tab is disabled.
                foreach (var item in ItemsSource)
                {
                    nextIndex += direction;
                    // Example: with three tabs, start 2 and direction +1 give 3, which wraps to 0.
                    // Start -1 and direction -1 give -2, which wraps to 2, the last tab.
                    if (nextIndex >= items.Count())
                        nextIndex = 0;
                    else if (nextIndex < 0)
                        nextIndex = items.Count() - 1;

                    // Hidden and Collapsed tabs are both skipped. So are containers not yet
                    // generated, for which ContainerFromIndex gives null.
                    if (_tabs.ItemContainerGenerator.ContainerFromIndex(nextIndex) is ContentPresenter cp
                        && cp.IsEnabled && cp.Visibility == Visibility.Visible)
                    {
                        selectedItem = (_tabs.ItemContainerGenerator.ContainerFromIndex(nextIndex) as ContentPresenter).Content;
                        break;
                    }
                }
            }

            return selectedItem;
        }

        /// <summary>
        /// Wires the PART_SelectTab button inside one item's container so that a click selects that
        /// item. It does nothing before the template part exists.
        /// </summary>
        private void registerTabEvents(object item)
        {
            if (_tabs == null)
                return;

            // Ensure the ItemContainerGenerator has updated containers before applying template
            _tabs.UpdateLayout();

            // Queued at Loaded priority so the lookup runs after pending layout work, when the
            // container and its template are expected to be in place.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => {

                // Get the container for this data item
                var container = (ContentPresenter)_tabs.ItemContainerGenerator.ContainerFromItem(item);
                container.ApplyTemplate();

                // A container without a PART_SelectTab button is left unwired.
                Button btnSelectTab = UIHelpers.FindChild<Button>(container, "PART_SelectTab");
                if (btnSelectTab != null)
                    btnSelectTab.Click += (_, __) => {
                        SelectedItem = item;
                    };
            }));
        }
    }
}
