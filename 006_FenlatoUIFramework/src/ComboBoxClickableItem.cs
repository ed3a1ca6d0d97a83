/*
 * A WPF control pairs a text box, or an input element the caller supplies, with a list of items,
 * and keeps the typed text and the chosen item in step. Setting SelectedValue copies the item's
 * DisplayMemberPath value into Text unless KeepText is true. Assigning ItemsSource, changing
 * Items, or switching ClosePopup to false goes the other way and selects the first item whose
 * DisplayMemberPath value, as a string, equals Text. Items feeds ItemsSource whenever ItemsSource
 * has no binding, so both routes end in the same matching scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Fenlato.UI.Framework
{
    public class ComboBoxClickableItem : System.Windows.Controls.Control, INotifyPropertyChanged
    {
        #region dependency properties
        public static DependencyProperty ItemsTemplateProperty = DependencyProperty.Register("ItemsTemplate", typeof(DataTemplate), typeof(ComboBoxClickableItem));
        /// <summary>
        /// Only SelectedValue, ItemsSource and ClosePopup have change callbacks; the other
        /// properties just hold values, with no logic of their own in this class.
        /// </summary>
        public static DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(object), typeof(ComboBoxClickableItem), new PropertyMetadata(OnPropertyChangedCallback));
        /// <summary>
        /// Defaults to true, and only a change to false runs a new match. A change callback fires
        /// only when the value actually changes, so setting false when it is already false does
        /// nothing.
        /// </summary>
        public static DependencyProperty ClosePopupProperty = DependencyProperty.Register("ClosePopup", typeof(bool), typeof(ComboBoxClickableItem), new PropertyMetadata(true, OnCloseChanged));
        public static DependencyProperty KeepTextProperty = DependencyProperty.Register("KeepText", typeof(bool), typeof(ComboBoxClickableItem), new PropertyMetadata(false));
        public static DependencyProperty LabelContentProperty = DependencyProperty.Register("LabelContent", typeof(string), typeof(ComboBoxClickableItem));
        public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ComboBoxClickableItem));
        /// <summary>
        /// This metadata default is a single collection shared by every control that never sets
        /// Items. The constructor gives each instance its own collection instead.
        /// </summary>
        public static DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<object>), typeof(ComboBoxClickableItem), new PropertyMetadata(new ObservableCollection<object>()));
        /// <summary>
        /// Any new ItemsSource value runs a match of Text against its items.
        /// </summary>
        public static DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ComboBoxClickableItem), new PropertyMetadata(ItemsSourceChanged));
        public static DependencyProperty HeaderContentProperty = DependencyProperty.Register("HeaderContent", typeof(object), typeof(ComboBoxClickableItem));
        public static DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(ComboBoxClickableItem));
        public static DependencyProperty LabelStyleProperty = DependencyProperty.Register("LabelStyle", typeof(Style), typeof(ComboBoxClickableItem));
        public static DependencyProperty ToggleButtonStyleProperty = DependencyProperty.Register("ToggleButtonStyle", typeof(Style), typeof(ComboBoxClickableItem));
        public static DependencyProperty PopupBorderStyleProperty = DependencyProperty.Register("PopupBorderStyle", typeof(Style), typeof(ComboBoxClickableItem));
        public static DependencyProperty DropdownPopupBorderColorProperty = DependencyProperty.Register("DropdownPopupBorderColor", typeof(Brush), typeof(ComboBoxClickableItem));
        public static DependencyProperty DropdownPopupBackgroundProperty = DependencyProperty.Register("DropdownPopupBackground", typeof(Brush), typeof(ComboBoxClickableItem));
        public static DependencyProperty DropdownPopupBorderThicknessProperty = DependencyProperty.Register("DropdownPopupBorderThickness", typeof(Thickness), typeof(ComboBoxClickableItem));
        public static DependencyProperty ItemHoverColorProperty = DependencyProperty.Register("ItemHoverColor", typeof(SolidColorBrush), typeof(ComboBoxClickableItem));
        public static DependencyProperty ItemHoverBorderColorProperty = DependencyProperty.Register("ItemHoverBorderColor", typeof(SolidColorBrush), typeof(ComboBoxClickableItem));
        public static DependencyProperty SelectedItemColorProperty = DependencyProperty.Register("SelectedItemColor", typeof(SolidColorBrush), typeof(ComboBoxClickableItem));
        public static DependencyProperty InputControlProperty = DependencyProperty.Register("InputControl", typeof(UIElement), typeof(ComboBoxClickableItem));
        #endregion dependency properties
        #region static constructors
        static ComboBoxClickableItem()
        {
            // Makes the control take its template from the default style keyed to this type. That
            // template must supply the parts named txt and userInput.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboBoxClickableItem), new FrameworkPropertyMetadata(typeof(ComboBoxClickableItem)));
        }
        #endregion static constructors
        #region constructors
        public ComboBoxClickableItem()
        {
            // This must run before the handler below is attached, because Items reads this
            // instance value. The handler stays on this collection, so a collection later assigned
            // to Items is not watched.
            SetValue(ItemsProperty, new ObservableCollection<object>());
            Items.CollectionChanged += (sender, args) =>
            {
                if (sender is INotifyCollectionChanged)
                {
                    // While ItemsSource is bound, the binding owns it and Items changes are
                    // ignored here. Otherwise the Items collection itself becomes the ItemsSource.
                    if (!BindingOperations.IsDataBound(this, ItemsSourceProperty))
                    {
                        // The same collection set again raises no change, so the match is run
                        // directly.
                        if (ItemsSource == sender)
                            ItemsSourceChanged(this, new DependencyPropertyChangedEventArgs());
                        else
                            SetValue(ItemsSourceProperty, sender);
                    }
                }
            };
        }
        #endregion constructors
        #region defining controls
        /// <summary>
        /// These are filled in OnApplyTemplate. They stay null until the template is applied, or if
        /// the template lacks a part of that name or type.
        /// </summary>
        private TextBox _txt;
        private ContentControl _userInputHost;
        #endregion defining controls
        #region overriding methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _txt = GetTemplateChild("txt") as TextBox;
            _userInputHost = GetTemplateChild("userInput") as ContentControl;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // When InputControl is set, focus goes to whatever Control the userInput part
            // currently shows, not to InputControl itself. Content that is not a Control gets no
            // focus. Both branches need OnApplyTemplate to have run first.
            if (InputControl != null)
            {
                if (_userInputHost.Content is Control)
                {
                    (_userInputHost.Content as Control).Focus();
                }
            }
            else
            {
                _txt.Focus();
            }
        }

        #endregion overriding methods
        #region events
        /// <summary>
        /// Runs on every SelectedValue change and writes the display text of the new value into
        /// Text. It does nothing for a non-matching owner or while KeepText is true.
        /// </summary>
        private static void OnPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if ((obj == null))
            {
                return;
            }
            if (!(obj is ComboBoxClickableItem))
            {
                return;
            }
            if ((obj as ComboBoxClickableItem).KeepText)
            {
                return;
            }
            // A cleared selection leaves Text as it is. This lets OnCloseChanged reset
            // SelectedValue to null without losing the text it is about to match.
            if (e.NewValue == null) return;
            // Example: with DisplayMemberPath "Name" and a new value whose Name is "Blue", Text
            // becomes "Blue". The property is read by reflection from the value's runtime type,
            // and its result is cast rather than converted, so that property must be a string.
            if (e.NewValue is string) (obj as ComboBoxClickableItem).Text = (string)e.NewValue;
            else (obj as ComboBoxClickableItem).Text = (string)e.NewValue.GetType().GetProperty((
                        obj as ComboBoxClickableItem).DisplayMemberPath).GetValue((obj as ComboBoxClickableItem).SelectedValue);
        }
        /// <summary>
        /// Selects the first item in ItemsSource whose display value equals Text. A null
        /// ItemsSource leaves the selection untouched.
        /// </summary>
        private static void ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d==null))return;            
            if (!(d is ComboBoxClickableItem))return;
            ComboBoxClickableItem cc = ((ComboBoxClickableItem)d);
            if(cc.ItemsSource == null) return;
            // The property is looked up on each item's runtime type, since the sequence's element
            // type may be object.
            foreach(var item in cc.ItemsSource)
            {
                // Example: with Text "Blue" and items named Red, Blue, Blue, the first Blue item
                // is chosen and the scan stops. With no match, SelectedValue keeps its old value.
                // Setting it runs OnPropertyChangedCallback, which writes the same name back into
                // Text.
                if((item.GetType().GetProperty(cc.DisplayMemberPath).GetValue(item).ToString()).Equals(cc.Text))
                {
                    cc.SelectedValue = item;
                    return;
                }
            }
        }
        /// <summary>
        /// Re-runs the Text match each time ClosePopup turns false. Unlike ItemsSourceChanged, it
        /// clears the selection first.
        /// </summary>
        private static void OnCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue) return;
            if ((d == null)) return;            
            if (!(d is ComboBoxClickableItem)) return;

            ComboBoxClickableItem cc = ((ComboBoxClickableItem)d);
            if (cc.ItemsSource == null) return;
            // Because the selection is cleared first, it stays null when no item matches Text. The
            // null value does not change Text.
            cc.SelectedValue = null;
            foreach (var item in cc.ItemsSource)
            {
                // Each item examined is written to the console as the scan goes.
                Console.WriteLine(item);
                if ((item.GetType().GetProperty(cc.DisplayMemberPath).GetValue(item).ToString()).Equals(cc.Text))
                {
                    cc.SelectedValue = item;
                    return;
                }
            }
        }
        #endregion events
        #region properties
        public event PropertyChangedEventHandler PropertyChanged; public Brush DropdownPopupBorderColor
        {
            get
            {
                return (Brush)GetValue(DropdownPopupBorderColorProperty);
            }

            set
            {
                SetValue(DropdownPopupBorderColorProperty, value);
            }
        }

        public Thickness DropdownPopupBorderThickness
        {
            get
            {
                return (Thickness)GetValue(DropdownPopupBorderThicknessProperty);
            }

            set
            {
                SetValue(DropdownPopupBorderThicknessProperty, value);
            }
        }

        public Brush DropdownPopupBackground
        {
            get
            {
                return (Brush)GetValue(DropdownPopupBackgroundProperty);
            }

            set
            {
                SetValue(DropdownPopupBackgroundProperty, value);
            }
        }
        
        /// <summary>
        /// A plain CLR property, so it cannot be a binding target, and changing it runs no callback
        /// or new match. Every lookup passes it to GetProperty, so it must name a public property
        /// on the items before any match or selection happens.
        /// </summary>
        public string DisplayMemberPath { get; set; }

        /// <summary>
        /// The collection the constructor watches: adding or removing items makes it the
        /// ItemsSource, or re-runs the match if it already is.
        /// </summary>
        public ObservableCollection<object> Items
        {
            get
            {
                return (ObservableCollection<object>)GetValue(ItemsProperty);
            }
            set
            {
                SetValue(ItemsProperty, value);
            }
        }

        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public DataTemplate ItemsTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ItemsTemplateProperty);
            }
            set
            {
                SetValue(ItemsTemplateProperty, value);
            }
        }

        /// <summary>
        /// Holds the chosen item. Setting it copies the item's display text into Text unless
        /// KeepText is true.
        /// </summary>
        public object SelectedValue
        {
            get
            {
                return GetValue(SelectedValueProperty);
            }
            set
            {
                SetValue(SelectedValueProperty, value);
            }
        }

        public string LabelContent
        {
            get
            {
                return ((string)(GetValue(LabelContentProperty)));
            }
            set
            {

                SetValue(LabelContentProperty, value);
            }
        }

        /// <summary>
        /// Every match against the items reads this value, and new selections write to it. Setting
        /// Text by itself runs no match; the match waits for the next ItemsSource, Items or
        /// ClosePopup change.
        /// </summary>
        public string Text
        {
            get
            {
                return ((string)(GetValue(TextProperty)));
            }
            set
            {

                SetValue(TextProperty, value);
            }
        }

        public object HeaderContent
        {
            get
            {
                return GetValue(HeaderContentProperty);
            }
            set
            {

                SetValue(HeaderContentProperty, value);
            }
        }

        public Style TextStyle
        {
            get
            {
                return ((Style)(GetValue(TextStyleProperty)));
            }
            set
            {

                SetValue(TextStyleProperty, value);
            }
        }

        public Style LabelStyle
        {
            get
            {
                return ((Style)(GetValue(LabelStyleProperty)));
            }
            set
            {

                SetValue(LabelStyleProperty, value);
            }
        }

        public Style ToggleButtonStyle
        {
            get
            {
                return ((Style)(GetValue(ToggleButtonStyleProperty)));
            }
            set
            {

                SetValue(ToggleButtonStyleProperty, value);
            }
        }

        public Style PopupBorderStyle
        {
            get
            {
                return ((Style)(GetValue(PopupBorderStyleProperty)));
            }
            set
            {

                SetValue(PopupBorderStyleProperty, value);
            }
        }

        public SolidColorBrush ItemHoverColor
        {
            get
            {
                return (SolidColorBrush)(GetValue(ItemHoverColorProperty));
            }
            set
            {
                SetValue(ItemHoverColorProperty, value);
            }
        }

        public SolidColorBrush ItemHoverBorderColor
        {
            get
            {
                return (SolidColorBrush)(GetValue(ItemHoverBorderColorProperty));
            }
            set
            {
                SetValue(ItemHoverBorderColorProperty, value);
            }
        }

        public SolidColorBrush SelectedItemColor
        {
            get
            {
                return (SolidColorBrush)(GetValue(SelectedItemColorProperty));
            }
            set
            {
                SetValue(SelectedItemColorProperty, value);
            }
        }

        /// <summary>
        /// Only the move to false has an effect here, through OnCloseChanged.
        /// </summary>
        public bool ClosePopup
        {
            get
            {
                return (bool)(GetValue(ClosePopupProperty));
            }
            set
            {
                SetValue(ClosePopupProperty, value);
            }
        }

        /// <summary>
        /// When true, a new SelectedValue leaves Text as it is. Matching from Text to SelectedValue
        /// still runs.
        /// </summary>
        public bool KeepText
        {
            get
            {
                return (bool)(GetValue(KeepTextProperty));
            }
            set
            {
                SetValue(KeepTextProperty, value);
            }
        }

        /// <summary>
        /// When non-null, OnGotFocus sends focus to the content of the userInput part instead of
        /// the txt box.
        /// </summary>
        public UIElement InputControl
        {
            get
            {
                return (UIElement)GetValue(InputControlProperty);
            }
            set
            {
                SetValue(InputControlProperty, value);
            }
        }
        #endregion properties
    }
}
