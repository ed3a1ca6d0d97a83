using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// The control template has to provide this part. OnApplyTemplate looks it up by name and wires
    /// the key filtering and change notification to it.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    public class InputTextBox : Control
    {
        private TextBox textBox;

        public static DependencyProperty InputTextProperty;

        public static DependencyProperty IsReadOnlyProperty;
        public static DependencyProperty InputTypeProperty;
        public static DependencyProperty TextAlignmentProperty;
        public static DependencyProperty InputTextBoxForeBrushProperty;
        public static DependencyProperty EnabledLabelsBrushProperty;
        public static DependencyProperty DisabledLabelsBrushProperty;
        public static DependencyProperty TextWrappingProperty;
        public static DependencyProperty VerticalContentAlignementProperty;
        public static DependencyProperty HorizontalContentAlignementProperty;

        public static DependencyProperty BorderStyleProperty;

        public event EventHandler InputTextChanged;

        public Brush InputTextBoxForeBrush
        {
            get { return (Brush)GetValue(InputTextBoxForeBrushProperty); }
            set { SetValue(InputTextBoxForeBrushProperty, value); }
        }

        public string InputText
        {
            get { return (string)GetValue(InputTextProperty); }
            set { SetValue(InputTextProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public Input InputType
        {
            get { return (Input)GetValue(InputTypeProperty); }
            set { SetValue(InputTypeProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public TextWrapping TextBoxTextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        public VerticalAlignment TextBoxVerticalContentAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalContentAlignementProperty); }
            set { SetValue(VerticalContentAlignementProperty, value); }
        }
        public HorizontalAlignment TextBoxHorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignementProperty); }
            set { SetValue(HorizontalContentAlignementProperty, value); }
        }

        public Style BorderStyle
        {
            get { return (Style)GetValue(BorderStyleProperty); }
            set { SetValue(BorderStyleProperty, value); }
        }

        static InputTextBox()
        {
			InputTextBoxForeBrushProperty = DependencyProperty.Register(nameof(InputTextBoxForeBrush), typeof(Brush), typeof(InputTextBox));
			// Overriding the default style key makes the theme style keyed on InputTextBox apply,
			// including its template.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(InputTextBox), new FrameworkPropertyMetadata(typeof(InputTextBox)));
            InputTextProperty = DependencyProperty.Register(nameof(InputText), typeof(string), typeof(InputTextBox));
            IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(InputTextBox));
            InputTypeProperty = DependencyProperty.Register(nameof(InputType), typeof(Input), typeof(InputTextBox), null);
            TextAlignmentProperty = DependencyProperty.Register(nameof(TextAlignment), typeof(TextAlignment), typeof(InputTextBox));
            EnabledLabelsBrushProperty = DependencyProperty.Register(nameof(EnabledLabelsBrush), typeof(Brush), typeof(InputTextBox));
            DisabledLabelsBrushProperty = DependencyProperty.Register(nameof(DisabledLabelsBrush), typeof(Brush), typeof(InputTextBox));

            // These registered names match the CLR wrapper property names rather than the field
            // names. XAML and bindings resolve by the registered name. Defaults are NoWrap here
            // and Center for both content alignments.
            TextWrappingProperty = DependencyProperty.Register("TextBoxTextWrapping", typeof(TextWrapping), typeof(InputTextBox), new PropertyMetadata(TextWrapping.NoWrap));
            VerticalContentAlignementProperty = DependencyProperty.Register("TextBoxVerticalContentAlignment", typeof(VerticalAlignment), typeof(InputTextBox),
                new PropertyMetadata(VerticalAlignment.Center));

            HorizontalContentAlignementProperty = DependencyProperty.Register("TextBoxHorizontalContentAlignment", typeof(HorizontalAlignment), typeof(InputTextBox),
                new PropertyMetadata(HorizontalAlignment.Center));

            BorderStyleProperty = DependencyProperty.Register("BorderStyle", typeof(Style), typeof(InputTextBox));
        }

		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

			// Handlers are detached from the previous template's TextBox so a re-applied template
			// does not leave it raising events here.
			if (textBox != null)
            {
                textBox.TextChanged -= TextBox_TextChanged;
                textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
            }

            // The template must supply a TextBox named PART_TextBox, because its events are
            // subscribed right after.
            textBox = GetTemplateChild("PART_TextBox") as TextBox;
            textBox.TextChanged += TextBox_TextChanged;
            textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
            // Selecting everything on focus makes the first keystroke replace the whole content.
            textBox.GotFocus += (_, __) =>
            {
                textBox.SelectAll();  // <── select everything
                            };

		}

		

		/// <summary>
		/// PreviewKeyDown fires before the inner TextBox inserts the character. Setting Handled
		/// suppresses the keystroke, and returning without it lets the key through.
		/// </summary>
		private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;

            // Key.System (Alt combinations) always passes through, whatever the InputType.
            if (e.Key == Key.System)
                return;

            switch (InputType)
            {
                // Whole numbers accept digits and the editing and navigation keys.
                // Ctrl+C and Ctrl+V pass only when the left Ctrl is held.
                case Input.Long:

                    // Check whether key ctrl + c / v has been pressed
                    if (Keyboard.IsKeyDown(Key.LeftCtrl))
                    {
                        if ((Keyboard.IsKeyDown(Key.C) || Keyboard.IsKeyDown(Key.V)))
                            return;
                    }

                    if ((e.Key < Key.D0 || e.Key > Key.D9) && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9) && e.Key != Key.Return && e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Tab && e.Key != Key.Home && e.Key != Key.End)
                    {
                        e.Handled = true;
                    }
                    break;
                // Text accepts letters, numpad digits, period, numpad minus and the editing keys.
                // Top-row digits are not in this list, so they are refused.
                case Input.String:

                    if ((e.Key < Key.A || e.Key > Key.Z) && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9) && e.Key != Key.OemPeriod && e.Key != Key.Decimal && e.Key != Key.Return && e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Tab && e.Key != Key.Home && e.Key != Key.End && e.Key != Key.Subtract)
                    {
                        e.Handled = true;
                    }
                    break;
                // The branches below are checked in order, and only the first match applies. The
                // minus cases come before the general key filter, so a minus key is never
                // swallowed there. Backspace on a single character comes before the "0"
                // replacement.
                case Input.Double:

                    // Check whether key ctrl + c / v has been pressed
                    if (Keyboard.IsKeyDown(Key.LeftCtrl))
                    {
                        if ((Keyboard.IsKeyDown(Key.C) || Keyboard.IsKeyDown(Key.V)))
                            return;
                    }

                    // Only one decimal separator is allowed, and '.' and ',' count as the same
                    // separator. Typing either is refused once the text already holds one.
                    if ((e.Key == Key.OemPeriod || e.Key == Key.Decimal || e.Key == Key.OemComma) && (textBox.Text.Contains(".") || textBox.Text.Contains(",")))
                    {
                        // Cannot add more than 1
                        e.Handled = true;
                    }
                    else if ((e.Key == Key.Subtract || e.Key == Key.OemMinus) && !textBox.Text.Contains("-") && textBox.Text == "0")
                    {
                        // A null text can still be prefixed with a -
                        // This operation is legit
                        textBox.Text = null;
                    }
                    else if ((e.Key == Key.Subtract || e.Key == Key.OemMinus) && !textBox.Text.Contains("-"))
                    {
                        // A string without a - can still be prefixed with one
                        textBox.CaretIndex = 0;
                    }
                    else if ((e.Key < Key.D0 || e.Key > Key.D9) && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9) && e.Key != Key.OemPeriod && e.Key != Key.Decimal && e.Key != Key.Return && e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Tab && e.Key != Key.Home && e.Key != Key.End && e.Key != Key.OemComma)
                    {
                        // this is not a legit operation, we ignore it ;-)
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Back && textBox.Text.Length == 1 && textBox.Text != "0")
                    {
                        // when the last character is removed, we put the default value '0'
                        textBox.Text = "0";
                        // The caret goes after the "0" so the next digit is typed behind it. That
                        // keypress is then caught by the "0" replacement rule.
                        textBox.CaretIndex = textBox.Text.Length;
                        e.Handled = true;
                    }
                    else if (InputText == "0" && e.Key != Key.Back && e.Key != Key.OemPeriod && e.Key != Key.OemComma && e.Key != Key.Tab && e.Key != Key.Left && e.Key != Key.Right)
                    {
                        // On a box a double, we don't have a "0" followed by another value without a period
                        // so we put a null value in it to add the current value
                        textBox.Text = null;
                    }
                    break;
                // Any InputType other than Long, String or Double swallows every key, so the box
                // accepts no typed input.
                default:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// The TextBox's TextChanged is re-raised as InputTextChanged with this control as sender.
        /// The original TextChangedEventArgs are passed along.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            InputTextChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Does nothing until a template has been applied and the part has been found.
        /// </summary>
        public void SelectAll()
        {
            if (textBox != null)
                textBox.SelectAll();
        }

        public Brush EnabledLabelsBrush
        {
            get { return (Brush)GetValue(EnabledLabelsBrushProperty); }
            set { SetValue(EnabledLabelsBrushProperty, value); }
        }

        public Brush DisabledLabelsBrush
        {
            get { return (Brush)GetValue(DisabledLabelsBrushProperty); }
            set { SetValue(DisabledLabelsBrushProperty, value); }
        }
    }
}
