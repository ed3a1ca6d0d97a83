/*
 * Templated control that exposes Text and CornerRadius as dependency properties for its style to
 * bind to. It has no behaviour of its own in code, and its default style is looked up under its
 * own type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    public class SelectableTextBlock : System.Windows.Controls.Control
    {
        #region WPF
        public SelectableTextBlock()
        {
        }

        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty CornerRadiusProperty;

        static SelectableTextBlock()
        {
            // Registering with null metadata gives Text a default value of null.
            TextProperty = DependencyProperty.Register("Text", typeof(String), typeof(SelectableTextBlock), null);
            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(SelectableTextBlock), new PropertyMetadata());

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectableTextBlock), new FrameworkPropertyMetadata(typeof(SelectableTextBlock)));
        }


        /// <summary>
        /// The override does not call base.OnApplyTemplate and does nothing else.
        /// </summary>
        public override void OnApplyTemplate()
        {
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }



        #endregion

    }
}
