/*
 * Abstract ComboBox whose entries are CollectionComboboxItem<double> values, with its state kept
 * in three linked dependency properties: Value, SelectedItem and Description. Setting Value looks
 * up the first entry holding that exact number and shows its Description, or NotFoundText when
 * none matches. Item containers raise a bubbling selection event that the constructor hooks; the
 * handler copies the picked entry into SelectedItem and Value, raises SelectedItemChanged and
 * closes the dropdown. A preview key filter limits typing according to InputType, and subclasses
 * supply or reset the entries by overriding setItemsSource.
 */
using Fenlato.UI.Framework.Utilities;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Carries the clicked item container, not the data entry; the entry itself is in its Item
    /// property.
    /// </summary>
    public class SelectedItemChangedEventArgs : EventArgs
    {
        public ComboboxBaseItem SelectedItem { get; set; }
    }

    public abstract class ComboboxBase : System.Windows.Controls.ComboBox
    {
        #region properties

        /// <summary>
        /// Registers every dependency property of the class once, before any instance exists; the
        /// public static fields below stay null until this runs. The DefaultStyleKey override makes
        /// WPF look up a style keyed by ComboboxBase.
        /// </summary>
        static ComboboxBase()
        {
            CmbForeBrushProperty = DependencyProperty.Register("CmbForeBrush", typeof(Brush), typeof(ComboboxBase));
            CmbBackgroundBrushProperty = DependencyProperty.Register("CmbBackgroundBrush", typeof(Brush), typeof(ComboboxBase));
            CmbBordersBrushProperty = DependencyProperty.Register("CmbBordersBrush", typeof(Brush), typeof(ComboboxBase));
            CmbHoveringBackgroundBrushProperty = DependencyProperty.Register("CmbHoveringBackgroundBrush", typeof(Brush), typeof(ComboboxBase));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboboxBase), new FrameworkPropertyMetadata(typeof(ComboboxBase)));
            InputWidthProperty = DependencyProperty.Register("InputWidth", typeof(double), typeof(ComboboxBase));
            // Value defaults to NaN, so a first assignment of any real number, 0 included, counts
            // as a change and runs ValuePropertyChanged.
            ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(ComboboxBase), new PropertyMetadata(double.NaN, ValuePropertyChanged));
            DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ComboboxBase));
            CollectionItemsSourceProperty = DependencyProperty.Register("CollectionItemsSource", typeof(ObservableCollection<CollectionComboboxItem<double>>), typeof(ComboboxBase));
            // This SelectedItem, typed CollectionComboboxItem<double>, is the class's own
            // property; the CLR property of the same name hides the one inherited from ComboBox.
            SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(CollectionComboboxItem<double>), typeof(ComboboxBase));
            // Likewise a separate IsEditable, hidden behind a new CLR property, not ComboBox's
            // own.
            IsEditableProperty = DependencyProperty.Register("IsEditable", typeof(bool), typeof(ComboboxBase));
            NotFoundTextProperty = DependencyProperty.Register("NotFoundText", typeof(string), typeof(ComboboxBase));
            // InputVisible is the only property here given a non-default starting value, true.
            InputVisibleProperty = DependencyProperty.Register("InputVisible", typeof(bool), typeof(ComboboxBase), new PropertyMetadata(true));
            InputTypeProperty = DependencyProperty.Register("InputType", typeof(Input), typeof(ComboboxBase));
            EnabledLabelsBrushProperty = DependencyProperty.Register("EnabledLabelsBrush",typeof(Brush), typeof(ComboboxBase)); ;
            DisabledLabelsBrushProperty = DependencyProperty.Register("DisabledLabelsBrush", typeof(Brush), typeof(ComboboxBase)); ;
        }

        /// <summary>
        /// Hooks the bubbling selection event raised by ComboboxBaseItem containers inside this
        /// control. Removing the key handler before adding it keeps exactly one subscription.
        /// </summary>
        public ComboboxBase()
        {
            AddHandler(ComboboxBaseItem.ItemSelectionChangedEvent, new RoutedEventHandler(OnItemSelectionChanged));
            PreviewKeyDown -= OnPreviewKeyDown;
            PreviewKeyDown += OnPreviewKeyDown;
            BorderThickness = new Thickness(1);
        }


        /// <summary>
        /// The class's code only stores these brushes; it never reads them.
        /// </summary>
        public Brush CmbForeBrush { get => (Brush)GetValue(CmbForeBrushProperty); set => SetValue(CmbForeBrushProperty, value); }
        public Brush CmbBackgroundBrush { get => (Brush)GetValue(CmbBackgroundBrushProperty); set => SetValue(CmbBackgroundBrushProperty, value); }
        public Brush CmbBordersBrush { get => (Brush)GetValue(CmbBordersBrushProperty); set => SetValue(CmbBordersBrushProperty, value); }
        public Brush CmbHoveringBackgroundBrush { get => (Brush)GetValue(CmbHoveringBackgroundBrushProperty); set => SetValue(CmbHoveringBackgroundBrushProperty, value); }

        public static DependencyProperty InputWidthProperty;

        public static DependencyProperty SelectedItemProperty;
        public static DependencyProperty ValueProperty;
        public static DependencyProperty DescriptionProperty;
        public static DependencyProperty CollectionItemsSourceProperty;
        public static DependencyProperty IsEditableProperty;
        public static DependencyProperty NotFoundTextProperty;
        public static DependencyProperty InputVisibleProperty;
        public static DependencyProperty InputTypeProperty;
        public static DependencyProperty CmbForeBrushProperty;
        public static DependencyProperty CmbBackgroundBrushProperty;
        public static DependencyProperty CmbBordersBrushProperty;
        public static DependencyProperty CmbHoveringBackgroundBrushProperty;
        public static DependencyProperty EnabledLabelsBrushProperty;
        public static DependencyProperty DisabledLabelsBrushProperty;





        /// <summary>
        /// Filters keystrokes before the text box sees them by marking refused keys handled.
        /// Return, Delete, Backspace, Left, Right, Tab, Home and End pass in every mode. Long
        /// allows the top-row digits D0–D9; the range test depends on those Key members being
        /// consecutive, so number-pad digits fall outside it and are refused. Any InputType other
        /// than Long, String or Double filters nothing.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.InputType == Input.Long)
            {
                if ((e.Key < Key.D0 ||
                        e.Key > Key.D9) && e.Key != Key.Return
                        && e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Tab && e.Key != Key.Home && e.Key != Key.End)
                {
                    e.Handled = true; // Value not numeric. Ignore input.
                }
            }
            else if (this.InputType == Input.String)
            {
                // Letters are tested by Key, so Shift and letter case play no part; digits are
                // refused in this mode, while both period keys are let through.
                if ((e.Key < Key.A ||
                        e.Key > Key.Z) && e.Key != Key.OemPeriod && e.Key != Key.Decimal && e.Key != Key.Return
                        && e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Tab && e.Key != Key.Home && e.Key != Key.End)
                {
                    e.Handled = true;
                }
            }
            else if (this.InputType == Input.Double)
            {
                // This checks the typed text of the input box, so a second period, from either
                // key, is refused.
                if ((e.Key == Key.OemPeriod || e.Key == Key.Decimal) && ((e.OriginalSource as TextBox)?.Text ?? this.Value.ToString()).Contains("."))
                    e.Handled = true;
                else if ((e.Key < Key.D0 ||
                        e.Key > Key.D9) && e.Key != Key.OemPeriod && e.Key != Key.Decimal && e.Key != Key.Return
                        && e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Tab && e.Key != Key.Home && e.Key != Key.End)
                {
                    // Example in Double mode: typing 3, '.', 5 is accepted, giving "3.5"; a
                    // further '.' or a letter key is refused.
                    e.Handled = true; // Value not numeric. Ignore input.
                }

            }
        }

        public bool InputVisible
        {
            get { return (bool)GetValue(InputVisibleProperty); }
            set { SetValue(InputVisibleProperty, value); }
        }

        /// <summary>
        /// Chooses the branch of OnPreviewKeyDown; left unset, it holds the Input member equal to
        /// 0.
        /// </summary>
        public Input InputType
        {
            get { return (Input)GetValue(InputTypeProperty); }
            set { SetValue(InputTypeProperty, value); }
        }
        #endregion

        public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent(
        " SelectedItemChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboboxBase));
        public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);
        /// <summary>
        /// Raised from OnItemSelectionChanged only when an item becomes selected, after
        /// SelectedItem and Value have been updated.
        /// </summary>
        public event SelectedItemChangedEventHandler SelectedItemChanged;

        /// <summary>
        /// Runs for every selection change of any item container. Each click on an item raises a
        /// select and then an unselect (see ComboboxBaseItem), so both branches run per click; the
        /// unselect can clear SelectedItem when it still holds that entry, while Value and
        /// Description keep the choice.
        /// </summary>
        private void OnItemSelectionChanged(object sender, RoutedEventArgs args)
        {
            // The direct cast assumes the event always comes from a ComboboxBaseItem, the only
            // type that raises it.
            ComboboxBaseItem item = (ComboboxBaseItem)args.OriginalSource;

            if (item.IsSelected)
            {
                // SelectedItem is set before Value so Value's change callback then re-finds the
                // entry by number and fills Description; if Value is unchanged the callback does
                // not run.
                this.SelectedItem = item.Item;
                Value = this.SelectedItem.Value;
                this.SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs { SelectedItem = item });

            }
            else
            {
                // The object cast makes this a reference comparison: only the very entry now
                // selected is cleared, not another entry with equal contents.
                if ((object)item.Item == this.SelectedItem)
                {
                    this.SelectedItem = null;
                }
            }
            // The popup closes after every selection change, whether a pick or an unpick.
            IsDropDownOpen = false;
        }


        /// <summary>
        ///     Currenty selected item
        /// </summary>
        public CollectionComboboxItem<double> SelectedItem { get => (CollectionComboboxItem<double>)GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }



        /// <summary>
        ///     Input TextBox Width
        /// </summary>
        public double InputWidth
        {
            get { return (double)GetValue(InputWidthProperty); }
            set { SetValue(InputWidthProperty, value); }
        }

        /// <summary>
        ///     Combobox text when there is missing object in collection
        /// </summary>
        public string NotFoundText
        {
            get { return (string)GetValue(NotFoundTextProperty); }
            set { SetValue(NotFoundTextProperty, value); }
        }



        /// <summary>
        ///     Is IsEditable
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }




        /// <summary>
        /// Keeps SelectedItem and Description in step with Value by taking the first entry of
        /// CollectionItemsSource whose Value equals the new number exactly. Example: entries
        /// {1:"One", 2:"Two"} and Value set to 2 select the second entry and show "Two"; Value 5, a
        /// null collection or NaN leave SelectedItem null and show NotFoundText. Writing Value back
        /// with the same number in the not-found branch does not call this method again, since WPF
        /// only calls back on a change.
        /// </summary>
        private static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            double val = (double)e.NewValue;
            ((ComboboxBase)d).SelectedItem = ((ComboboxBase)d).CollectionItemsSource?.FirstOrDefault(X => X.Value == val);

            if (((ComboboxBase)d).SelectedItem == null)
            {
                ((ComboboxBase)d).Description = ((ComboboxBase)d).NotFoundText;
                ((ComboboxBase)d).Value = val;
            }
            else
            {
                ((ComboboxBase)d).SelectedItem = ((ComboboxBase)d).CollectionItemsSource.FirstOrDefault(X => X.Value == val);
                ((ComboboxBase)d).Description = ((ComboboxBase)d).SelectedItem.Description;
                    
            }
        }

        /// <summary>
        ///     Selected double value
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }


        /// <summary>
        ///     Description displayed in Combobox
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        ///     What item collection to display
        /// </summary>
        public ObservableCollection<CollectionComboboxItem<double>> CollectionItemsSource
        {
            get { return (ObservableCollection<CollectionComboboxItem<double>>)GetValue(CollectionItemsSourceProperty); }
            // Only this CLR setter selects the first entry's number: assigning [{3,"A"},{7,"B"}]
            // sets Value to 3, which runs ValuePropertyChanged. A null or empty list leaves Value
            // as it was, and bindings or styles that set the property through WPF skip this step.
            set { SetValue(CollectionItemsSourceProperty, value); if (value != null && value.Count() > 0) Value = value[0].Value; }
        }

        /// <summary>
        ///     Brush of enabled labels IsSelected color EnableButton
        /// </summary>
        public Brush EnabledLabelsBrush
        {
            get { return (Brush)GetValue(EnabledLabelsBrushProperty); }
            set { SetValue(EnabledLabelsBrushProperty, value); }
        }

        /// <summary>
        ///     Brush of disabled labels (not available) color Disabled Button
        /// </summary>
        public Brush DisabledLabelsBrush
        {
            get { return (Brush)GetValue(DisabledLabelsBrushProperty); }
            set { SetValue(DisabledLabelsBrushProperty, value); }
        }

        #region Methods
        /// <summary>
        /// Subclasses fill or reset the entries here: DoubleCombobox calls it after its template is
        /// applied, EnumCombobox whenever ItemsType changes.
        /// </summary>
        protected abstract void setItemsSource();
        #endregion


    }
}
