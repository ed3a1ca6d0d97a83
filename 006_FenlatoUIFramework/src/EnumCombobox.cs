/*
 * Fills the combobox from an enum type: setting ItemsType rebuilds CollectionItemsSource with one
 * entry per enum member, holding the member's number as a double and, as its text, the member's
 * Description attribute or otherwise its name. Members marked [Browsable(false)] are left out. A
 * null or non-enum ItemsType clears the list. Because the list is assigned through the CLR setter,
 * the first kept member's number becomes Value and its text the Description.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using Fenlato.UI.Framework.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    public class EnumCombobox : ComboboxBase
    {
        #region Members
        public static DependencyProperty ItemsTypeProperty;
        #endregion

        #region Members
        static EnumCombobox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EnumCombobox), new FrameworkPropertyMetadata(typeof(EnumCombobox)));
            ItemsTypeProperty =
                DependencyProperty.Register("ItemsType", typeof(Type), typeof(EnumCombobox),
                    new PropertyMetadata(itemsTypePropertyChanged));
        }
        /// <summary>
        /// Expects the template to contain a TextBox named _textBox; the as-cast yields null when
        /// it does not.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            TextBox Txt = GetTemplateChild("_textBox") as TextBox;
            Txt.TextChanged += Txt_TextChanged;
        }

        private void Txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            double parsedValue = 0d;
            try
            {
                double.TryParse((sender as TextBox).Text, out parsedValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the entries as soon as ItemsType changes, even before the template is applied.
        /// </summary>
        private static void itemsTypePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            ((EnumCombobox)d).setItemsSource();
        }
        #endregion

        #region Properties


        public Type ItemsType
        {
            get { return (Type)GetValue(ItemsTypeProperty); }
            set { SetValue(ItemsTypeProperty, value); }
        }

        /// <summary>
        /// Example: for enum Color { Red = 1, [Description("Deep blue")] Blue = 4,
        /// [Browsable(false)] Hidden = 9 } the list becomes {1:"Red", 4:"Deep blue"} and Value
        /// becomes 1.
        /// </summary>
        protected override void setItemsSource()
        {
            if (ItemsType == null)
            {
                this.CollectionItemsSource = null;
            }
            else
            {
                if (!ItemsType.IsEnum)
                {
                    this.CollectionItemsSource = null;
                }
                else
                {
                    ObservableCollection<CollectionComboboxItem<double>> tmpColection = new ObservableCollection<CollectionComboboxItem<double>>();
                    List<string> Enumerations = new List<string>(Enum.GetNames(ItemsType)); // displayed
                    // Each member is converted from its underlying type, whatever that is.
                    // GetNames and GetValues use the same order, so index i pairs a name with its
                    // value.
                    List<int> values = Enum.GetValues(ItemsType).Cast<object>().Select(v => System.Convert.ToInt32(v)).ToList(); // returned  

                    // i indexes both lists and also names the field read for attributes below.
                    for (int i = 0; i < Enumerations.Count; ++i)
                    {
                        CollectionComboboxItem<double> tool = new CollectionComboboxItem<double>();

                        // GetField looks up, by name, the public static field that backs each enum
                        // member.
                        FieldInfo fieldInfo = ItemsType.GetField(Enumerations[i]);


                        // if the attribute [Browsable] was set to false , do not display it in Combobox
                        if (fieldInfo.GetCustomAttribute(typeof(BrowsableAttribute), false) is BrowsableAttribute browsableAtt &&
                            !browsableAtt.Browsable)
                        {
                            // Skipping happens before anything is added, and i still advances, so
                            // later names stay aligned with their values.
                            continue;
                        }

                        // Only attributes declared on this field are read; when the result is an
                        // array, an empty one means no Description and the name is shown.
                        DescriptionAttribute[] desctiptionAtribs =
                            fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) as
                            DescriptionAttribute[];

                        // The int is widened to double, so every int value is held exactly.
                        tool.Value = values[i];
                        if (desctiptionAtribs != null)
                            if (desctiptionAtribs.Length < 1)
                                tool.Description = Enumerations[i];
                            else
                                tool.Description = desctiptionAtribs[0].Description;
                        tmpColection.Add(tool);
                    }
                    // Going through the CLR setter also sets Value to the first kept member's
                    // number, which runs ValuePropertyChanged and updates Description; an
                    // all-hidden enum leaves an empty list and Value unchanged.
                    this.CollectionItemsSource = tmpColection;
                }
            }
        }
        #endregion

    }
}
