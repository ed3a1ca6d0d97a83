/*
 * Lists the members of an enum type as drop-down entries and runs a command from a templated
 * button. Setting ItemsType calls setItemsSource, which builds one DropDownButtonItem per member
 * into CollectionItemsSource. Clicking an entry control raises a bubbling ItemSelectionChanged
 * event that this control handles by copying the entry into SelectedItem, SelectedIndex and
 * IconPath and closing the list. Setting SelectedIndex on its own looks up the entry whose Index
 * matches. Clicking PART_Button closes the list and runs Command with CommandParameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Fenlato.UI.Framework.Helpers;

namespace Fenlato.UI.Framework
{
    public class DropDownButton:ComboBox
    {
        /// <summary>
        /// The template's PART_Button, kept so its Click handler can be removed when the template
        /// is applied again.
        /// </summary>
        private Button button;
        public static DependencyProperty ItemsTypeProperty;
        public static DependencyProperty IconHeightProperty;
        public static DependencyProperty IconWidthProperty;
        public static DependencyProperty SelectedItemProperty;
        public static DependencyProperty CollectionItemsSourceProperty;
        public static DependencyProperty SelectedIndexProperty;
        public static DependencyProperty IconPathProperty;
        public static DependencyProperty CommandProperty;
        public static DependencyProperty CommandParameterProperty;
        public string IconPath
        {
            get { return (string)GetValue(IconPathProperty); }
            set { SetValue(IconPathProperty, value); }
        }


        public Type ItemsType {
           
            get { return (Type)GetValue(ItemsTypeProperty); }
            set { SetValue(ItemsTypeProperty, value); } }

        public double IconHeight {

            get { return (double)GetValue(IconHeightProperty); }
            set { SetValue(IconHeightProperty, value); }
        }

        public double IconWidth
        {
            get { return (double)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }



        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }


        public DropDownButtonItem SelectedItem
        {
            get { return (DropDownButtonItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public ObservableCollection<DropDownButtonItem> CollectionItemsSource
        {
            get { return (ObservableCollection<DropDownButtonItem>)GetValue(CollectionItemsSourceProperty); }
            set { SetValue(CollectionItemsSourceProperty, value); }
        }
        private int ct = 0;
        static DropDownButton()
        {
            // Makes WPF look up a default style keyed by DropDownButton instead of the ComboBox
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton), new FrameworkPropertyMetadata(typeof(DropDownButton)));
            // Each change of ItemsType rebuilds CollectionItemsSource through OnItemsTypeChanged.
            ItemsTypeProperty = DependencyProperty.Register("ItemsType", typeof(Type), typeof(DropDownButton),new PropertyMetadata(OnItemsTypeChanged));
            IconHeightProperty = DependencyProperty.Register("IconHeight", typeof(double), typeof(DropDownButton), new PropertyMetadata());
            IconWidthProperty = DependencyProperty.Register("IconWidth", typeof(double), typeof(DropDownButton), new PropertyMetadata());
            SelectedItemProperty = DependencyProperty.Register("SelectedItem",typeof(DropDownButtonItem),typeof(DropDownButton));
            // WPF runs this callback only when the value really changes, so setting SelectedIndex
            // to its current value does not look the item up again.
            SelectedIndexProperty = DependencyProperty.Register("SelectedIndex",typeof(int),typeof(DropDownButton), new PropertyMetadata(OnSelectedIndexPropertyChanged));
            CollectionItemsSourceProperty = DependencyProperty.Register("CollectionItemsSource",typeof(ObservableCollection<DropDownButtonItem>),typeof(DropDownButton));
            IconPathProperty = DependencyProperty.Register("IconPath",typeof(string), typeof(DropDownButton));
            CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(DropDownButton));
            CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(DropDownButton));
        }

        public DropDownButton():base()
        {
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Handling the event here catches it as it bubbles up from every entry control inside
            // the drop-down.
            AddHandler(DropDownButtonItemBase.ItemSelectionChangedEvent, new RoutedEventHandler(OnItemSelectionChanged));
            if (button != null)
            {
                // Detaches from the previous button so a reapplied template does not leave the
                // handler on the old part.
                button.Click -= Button_Click;
            }
            // The template must contain a Button named PART_Button, or button is null on the next
            // line.
            button = GetTemplateChild("PART_Button") as Button;
            button.Click += Button_Click;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Reads the property once so the null check, CanExecute and Execute all use the same
            // command instance.
            var command = Command;
            this.IsDropDownOpen = false;
            // If Command is null or CanExecute returns false, the click only closes the list.
            if (command != null && command.CanExecute(CommandParameter))
                command.Execute(CommandParameter);
        }

        private void OnItemSelectionChanged(object sender, RoutedEventArgs args)
        {
            // The cast assumes the event came from a DropDownButtonItemBase, which is the only
            // type shown that raises it.
            DropDownButtonItemBase di = (DropDownButtonItemBase)args.OriginalSource;
            // DropDownButtonItemBase sets IsSelected to true and then false on each click, so this
            // handler runs twice per click. The first pass sets all three values. The second pass
            // finds the same item and clears SelectedItem, which leaves SelectedIndex and IconPath
            // in place.
            if (di.IsSelected)
            {
                SelectedItem = di.Item;
                // If the index changes, OnSelectedIndexPropertyChanged also runs and sets
                // SelectedItem and IconPath again from CollectionItemsSource.
                SelectedIndex = di.Item.Index;
                IconPath = di.Item.IconPath;
                
            }
            else
            {
                // This is a reference comparison, so SelectedItem is cleared only when the
                // deselected entry is the current one.
                if (di.Item == SelectedItem)
                {
                    SelectedItem = null;

                }
            }
            IsDropDownOpen = false; // close the list
        }

        /// <summary>
        /// Finds the first item whose Index equals the new value. If no item matches, or no source
        /// has been built yet, nothing is selected and there is no icon.
        /// </summary>
        private static void OnSelectedIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DropDownButton)d).SelectedItem = ((DropDownButton)d).CollectionItemsSource?.Where(x => x.Index == ((DropDownButton)d).SelectedIndex).FirstOrDefault();
            ((DropDownButton)d).IconPath = ((DropDownButton)d).SelectedItem?.IconPath;
        }


        private static void OnItemsTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DropDownButton)d).setItemsSource();

        }
        //added a common function so call wherevever required
        protected void setItemsSource()
        {
            // With no type there is nothing to list, so the source is cleared.
            if (ItemsType == null) {
                CollectionItemsSource = null;
            }else if (!ItemsType.IsEnum) {
                // A type that is not an enum also clears the source, and nothing is thrown.
                CollectionItemsSource = null;
            }
            else
            {
                // A new collection is built each time and then assigned whole, so existing entries
                // are never changed in place.
                ObservableCollection<DropDownButtonItem> collectionItems = new ObservableCollection<DropDownButtonItem>();

                // Enum.GetNames and Enum.GetValues list the members in the same order, aliases
                // included, so ItemsName[i] and ItemsValue[i] describe the same member. A member
                // value outside the int range makes Convert.ToInt32 throw an OverflowException.
                List<string> ItemsName = new List<string>(Enum.GetNames(ItemsType));

                // Each member is converted from its underlying type, so long- or byte-based
                // enumerations are listed too.
                List<int> ItemsValue = Enum.GetValues(ItemsType).Cast<object>().Select(v => System.Convert.ToInt32(v)).ToList<int>();

                EnumConverter cnv = new EnumConverter(ItemsType);

                for (int i = 0; i < ItemsName.Count; i++)
                {

                    DropDownButtonItem dbi = new DropDownButtonItem();

                    // The member's public static field carries its attributes.
                    FieldInfo fInfo = ItemsType.GetField(ItemsName[i]);

                    var attributes = fInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

                    var attrIcon = fInfo.GetCustomAttributes(typeof(ImagePathAttribute), false) as ImagePathAttribute[];

                    if (attributes != null)
                    {
                        // A member without a Description attribute shows its name. For example, a
                        // plain member Zoom gets Description "Zoom".
                        if (!attributes.Any())
                            dbi.Description = ItemsName[i];
                        else
                            dbi.Description = attributes.First().Description;
                        // Without an ImagePath attribute, the member name is used as the icon path
                        // as well.
                        if (!attrIcon.Any())
                            dbi.IconPath = ItemsName[i];
                        else
                            dbi.IconPath = attrIcon.First().ImagePath;
                        // Index holds the member's numeric value, not its position in the list.
                        // For enum { A = 1, B = 5 }, setting SelectedIndex to 5 selects B and
                        // setting it to 1 selects A.
                        dbi.Index = ItemsValue[i];
                    }
                    collectionItems.Add(dbi);
                }

                // SelectedItem and SelectedIndex are not recomputed here, so they can still refer
                // to entries from the previous type.
                CollectionItemsSource = collectionItems;


                this.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Changes only the displayed icon and leaves the selection alone.
        /// </summary>
        public void SetIcon(string path) {
            IconPath = path;
        }

    }

}
