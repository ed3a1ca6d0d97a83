/*
 * Extends the WPF DatePicker so its text box shows and accepts dates in a custom DateFormat
 * pattern. When the selected date or the format changes, the text is rewritten from SelectedDate.
 * When the text box loses focus or Enter is pressed, the typed text is parsed back, first exactly
 * against DateFormat and then by the current culture's general rules. Text that parses neither way
 * is replaced by the text of the current selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;

namespace Fenlato.UI.Framework
{
    public class DatePicker : System.Windows.Controls.DatePicker
    {
        private System.Windows.Controls.Primitives.DatePickerTextBox _textBox;

        /// <summary>
        /// The default is a two-digit day, an abbreviated month name and a four-digit year
        /// separated by hyphens; a change reformats the text at once.
        /// </summary>
        public static readonly DependencyProperty DateFormatProperty =
            DependencyProperty.Register("DateFormat", typeof(string), typeof(DatePicker),
                new PropertyMetadata("dd-MMM-yyyy", OnDateFormatChanged));

        static DatePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DatePicker), new FrameworkPropertyMetadata(typeof(DatePicker)));
        }

        public DatePicker()
        {
            // Local null values take precedence over style setters for these two properties.
            this.Background = null;
            this.Foreground = null;
        }

        public string DateFormat
        {
            get => (string)GetValue(DateFormatProperty);
            set => SetValue(DateFormatProperty, value);
        }

        private static void OnDateFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DatePicker dp)
            {
                dp.UpdateTextFromSelectedDate();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers come off the previous text box before the template's new one replaces it.
            if (_textBox != null)
            {
                _textBox.LostFocus -= TextBox_LostFocus;
                _textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
            }

            _textBox = GetTemplateChild("PART_TextBox") as System.Windows.Controls.Primitives.DatePickerTextBox;

            if (_textBox != null)
            {
                // The text is written once the part is known, because format or date changes made
                // earlier returned early while _textBox was null.
                UpdateTextFromSelectedDate();

                _textBox.LostFocus += TextBox_LostFocus;
                _textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
            }

            // Removing before adding keeps one SizeChanged handler across repeated template
            // applications.
            this.SizeChanged -= CustomDatePicker_SizeChanged;
            this.SizeChanged += CustomDatePicker_SizeChanged;
        }

        private void CustomDatePicker_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_textBox != null)
            {
                // Copies the explicit Height, which is NaN when none was set, leaving the text box
                // to size itself.
                _textBox.Height = this.Height;
            }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            // Runs after the base handling so the text shows the new date in DateFormat.
            UpdateTextFromSelectedDate();
        }

        private void UpdateTextFromSelectedDate()
        {
            if (_textBox == null) return;

            if (SelectedDate.HasValue)
            {
                try
                {
                    // An invalid DateFormat makes ToString throw, and the culture's short date
                    // pattern is used instead.
                    _textBox.Text = SelectedDate.Value.ToString(DateFormat, CultureInfo.CurrentCulture);
                }
                catch
                {
                    _textBox.Text = SelectedDate.Value.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture);
                }
            }
            else
            {
                _textBox.Text = string.Empty;
            }
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ParseTextToDate();
                // Focus is cleared and the key marked handled, so the Enter press ends editing
                // here.
                Keyboard.ClearFocus();
                e.Handled = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ParseTextToDate();
        }

        private void ParseTextToDate()
        {
            if (_textBox == null) return;

            string text = _textBox.Text?.Trim();

            // Blank or whitespace-only text clears the selection.
            if (string.IsNullOrEmpty(text))
            {
                SelectedDate = null;
                return;
            }

            // An empty DateFormat skips the exact parse.
            if (!string.IsNullOrEmpty(DateFormat))
            {
                if (DateTime.TryParseExact(text, DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime result))
                {
                    SelectedDate = result;
                    UpdateTextFromSelectedDate();
                    return;
                }
            }

            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime fallbackResult))
            {
                SelectedDate = fallbackResult;
                // The text is rewritten, so input accepted by the general parse is still shown in
                // the DateFormat pattern.
                UpdateTextFromSelectedDate();
            }
            else
            {
                // Unparseable text is discarded, and the last selected date's text is restored, or
                // blank if there is none.
                UpdateTextFromSelectedDate();
            }
        }
    }
}
