/*
 * ComboboxBase variant for plain double values with no entry source of its own: once its template
 * is applied it shows NotFoundText, which stays until Value matches an entry in a
 * CollectionItemsSource supplied from outside.
 */
using System.ComponentModel;
using Fenlato.UI.Framework.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    public class DoubleCombobox : ComboboxBase
    {
        static DoubleCombobox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DoubleCombobox), new FrameworkPropertyMetadata(typeof(DoubleCombobox)));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            setItemsSource();
        }

        /// <summary>
        /// Only resets the shown text; CollectionItemsSource is left as it is.
        /// </summary>
        protected override void setItemsSource()
        {
            this.Description = this.NotFoundText;
        }

    }
}
