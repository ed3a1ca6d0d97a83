/*
 * A WPF control for typing a dotted address of four parts into one inner TextBox, with each part
 * centered in a fixed-width slot by padding it with spaces. The template must supply a TextBox
 * named PART_TxtValue, whose key, selection and size events are then routed to the handlers here.
 * The size handler measures digit, space and dot widths, derives the slot width that formatPart
 * pads to, and redraws the text from Ip. Key, paste and selection handlers edit the padded text,
 * rebuild all four parts through formatPart and write the space-free result into Ip, whose change
 * callback redraws the display through ValidateIP. The _handlingCaret flag is raised around
 * programmatic text and caret changes so the selection handler does not snap the caret while they
 * happen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;


namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Derives from Control rather than TextBox, so every edit goes through the inner template
    /// TextBox, and the handlers below decide which keys ever reach it.
    /// </summary>
    public class IPTextBox : Control
    {
        #region DependencyProperties

        /// <summary>
        /// Holds the address without padding spaces; the edit handlers write the space-free display
        /// text here, and the change callback redraws the display from it.
        /// </summary>
        public static DependencyProperty IpProperty = DependencyProperty.Register("Ip", typeof(string), typeof(IPTextBox), new PropertyMetadata(OnIpChangedCallback));        
        
        public static DependencyProperty IpTextBoxForeBrushProperty = DependencyProperty.Register("IpTextBoxForeBrush", typeof(System.Windows.Media.Brush), typeof(IPTextBox), new PropertyMetadata());
        public static DependencyProperty IpTextBoxBackgroundBrushProperty = DependencyProperty.Register("IpTextBoxBackgroundBrush", typeof(System.Windows.Media.Brush), typeof(IPTextBox), new PropertyMetadata());
        public static DependencyProperty IpTextBoxBordersBrushProperty = DependencyProperty.Register("IpTextBoxBordersBrush", typeof(System.Windows.Media.Brush), typeof(IPTextBox), new PropertyMetadata());

        #endregion

        #region Private property

        //this variable will be used when we need to change the index of the caret
        //without invoking the cararet changed event recursively 
        bool _handlingCaret = false;
        
        /// <summary>
        /// Pixel width given to each of the four parts, which formatPart pads to; it is set in
        /// IPTextBox_SizeChanged.
        /// </summary>
        double _perPart = 0;
        /// <summary>
        /// Measured widths of a digit, a space and a dot in the current font; the digit width is
        /// the unit in which formatPart counts padding.
        /// </summary>
        double _nbrWidth = 0;
        double _spaceWidth = 0;
        double _dotWidth = 0;
        /// <summary>
        /// Number of spaces formatPart puts before a full three-digit part; Backspace subtracts it
        /// to find where a part's digits begin.
        /// </summary>
        int _spaceCount = 0;

        /// <summary>
        /// Scratch state for the key handlers, recomputed from the current text at the start of
        /// each use; MoveCaretToNextPart also overwrites _index, _countDots and _firstDotIndex when
        /// a handler calls it.
        /// </summary>
        private string _part;
        private int _nextDot = 0;
        private int _prevDot = 0;
        private string _result;
        private int _caretIndex = 0;
        private int _currentPartIndex = 0;
        private int _index = 0;
        private int _countDots = 0;
        private int _firstDotIndex = 0;

        #endregion

        #region UI Children
        /// <summary>
        /// Inner editing TextBox from the template; it is null until OnApplyTemplate runs, which is
        /// why the Ip callback checks it.
        /// </summary>
        private TextBox TxtValue;
        #endregion

        /// <summary>
        /// Points the default style key at this type, so the control's template comes from a style
        /// keyed to IPTextBox.
        /// </summary>
        static IPTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IPTextBox), new FrameworkPropertyMetadata(typeof(IPTextBox)));
        }

        /// <summary>
        /// Pastes are intercepted by OnClipboardPaste, which cancels the default paste and applies
        /// its own part-aware insertion.
        /// </summary>
        public IPTextBox()
        {
            DataObject.AddPastingHandler(this, OnClipboardPaste);
            AllowDrop = false;
        }

        public System.Windows.Media.Brush IpTextBoxForeBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(IpTextBoxForeBrushProperty); }
            set { SetValue(IpTextBoxForeBrushProperty, value); }
        }
        public System.Windows.Media.Brush IpTextBoxBackgroundBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(IpTextBoxBackgroundBrushProperty); }
            set { SetValue(IpTextBoxBackgroundBrushProperty, value); }
        }
        public System.Windows.Media.Brush IpTextBoxBordersBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(IpTextBoxBordersBrushProperty); }
            set { SetValue(IpTextBoxBordersBrushProperty, value); }
        }

        /// <summary>
        /// Runs when Ip takes a new value, including the SetValue calls made by the edit handlers,
        /// and redraws the padded text from it. Before the template is applied there is no TextBox
        /// to draw into, so it returns; the first draw then happens in IPTextBox_SizeChanged.
        /// </summary>
        private static void OnIpChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var IPBox = (IPTextBox)d;
            var propName = e.Property.Name;

            switch (propName)
            {
                case "Ip":
                    if (IPBox.TxtValue == null)
                        return;
                    IPBox.ValidateIP();
                    break;
                default:
                    break;
            }
        }

        public string Ip
        {
            get { return (string)GetValue(IpProperty); }
            set { SetValue(IpProperty, value); }
        }

        public void setIP(String ip)
        {
            // When the value changes, OnIpChangedCallback already redraws through ValidateIP; the
            // assignment below writes the formatted text directly in either case.
            SetValue(IpProperty, ip.Replace(" ", ""));
            var NewIp = Ip.Split('.');
            TxtValue.Text = formatPart(NewIp[0]) + "." + formatPart(NewIp[1]) + "." + formatPart(NewIp[2]) + "." + formatPart(NewIp[3]);
        }
        public override void OnApplyTemplate()
        {
            // Handlers are detached from a TextBox found by an earlier template, so a re-applied
            // template does not leave the old box raising events here.
            if (TxtValue != null)
                TxtValue.SelectionChanged -= IPTextbox_SelectionChanged;
            if (TxtValue != null)
                TxtValue.PreviewKeyDown -= IPTextbox_PreviewKeyDown;

            base.OnApplyTemplate();

            // If the template has no TextBox named PART_TxtValue, TxtValue is null and the
            // following line throws.
            TxtValue = GetTemplateChild("PART_TxtValue") as TextBox;

            // Removing before adding keeps a single subscription even when the same TextBox
            // instance comes back.
            TxtValue.SelectionChanged -= IPTextbox_SelectionChanged;
            TxtValue.SelectionChanged += IPTextbox_SelectionChanged;

            TxtValue.PreviewKeyDown -= IPTextbox_PreviewKeyDown;
            TxtValue.PreviewKeyDown += IPTextbox_PreviewKeyDown;

            // The size handler is what measures the font and first draws the text, so the box
            // shows nothing formatted until layout gives it a size.
            this.SizeChanged -= IPTextBox_SizeChanged;
            this.SizeChanged += IPTextBox_SizeChanged;
        }

        /// <summary>
        /// Focus landing on the outer control is passed on to the inner TextBox, where typing is
        /// handled.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            TxtValue.Focus();
        }

        /// <summary>
        /// Runs on every size change, so the padding of each part follows the control's current
        /// width and font.
        /// </summary>
        private void IPTextBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            System.Windows.Media.Typeface typeface = new System.Windows.Media.Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            System.Windows.Media.FormattedText FormattedNTxt = new System.Windows.Media.FormattedText("9", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, FontSize, System.Windows.Media.Brushes.Black);
            System.Windows.Media.FormattedText FormattedSTxt = new System.Windows.Media.FormattedText(" ", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, FontSize, System.Windows.Media.Brushes.Black);
            System.Windows.Media.FormattedText FormattedDTxt = new System.Windows.Media.FormattedText(".", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, FontSize, System.Windows.Media.Brushes.Black);

            _nbrWidth = FormattedNTxt.Width;

            // A lone space's plain Width leaves out trailing whitespace, so the width including it
            // is taken.
            _spaceWidth = FormattedSTxt.WidthIncludingTrailingWhitespace;

            _dotWidth = FormattedDTxt.Width;
            // If the box is wider than four three-digit parts plus three dots, the width left
            // after the dots is shared equally: a 130-pixel box with 7-pixel digits and 4-pixel
            // dots needs 84 + 12 = 96, so each part gets (130 - 12) / 4 = 29.5 pixels. Otherwise
            // each part gets exactly three digit widths, leaving a full part unpadded.
            if (TxtValue.ActualWidth > _nbrWidth * 12 + _dotWidth * 3)
            {
                _perPart = (TxtValue.ActualWidth - 3 * _dotWidth) / 4;
            }
            else
            {
                _perPart = _nbrWidth * 3;
            }

            // A sample full address is formatted only to count the leading spaces of a three-digit
            // part: with the 29.5-pixel slot above, (29.5 - 21) / 7 truncates to 1, so _spaceCount
            // is 1. The text is then cleared and redrawn from Ip.
            TxtValue.Text = formatPart("111") + "." + formatPart("111") + "." + formatPart("111") + "." + formatPart("111");
            _spaceCount = TxtValue.Text.TakeWhile(c => c == ' ').Count();
            TxtValue.Text = null;

            ValidateIP();
        }

        /// <summary>
        /// Decides every key press for the inner TextBox: digits, separators, Backspace, Delete,
        /// arrows and clipboard shortcuts are applied here to the padded text, and keys not listed,
        /// other than Return, are marked handled so the TextBox never sees them.
        /// </summary>
        private void IPTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key current_key;
            switch (e.Key)
            {
                // Space, the numpad decimal and the period act as separators: they are used to
                // move the caret past the current part rather than to type.
                case Key.Space:
                case Key.Decimal:
                case Key.OemPeriod:
                    if (TxtValue.SelectionLength == 0)
                    {
                        _index = TxtValue.CaretIndex;
                        // moveToNextPart is false only when the caret sits on the last character.
                        bool moveToNextPart = _index < TxtValue.Text.Length - 1;
                        _nextDot = TxtValue.Text.IndexOf('.', _index);
                        // Swallowed in the last part, which has no following dot, and in a part
                        // with no digits, so a separator cannot skip an empty part.
                        if (_nextDot == -1 || IsEmptyPart(_index))
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            // Walks right over padding until a dot or the last character; stopping
                            // on a digit instead means the caret was before some of this part's
                            // digits, so the separator is swallowed without moving.
                            while (TxtValue.Text[_index] == ' ' || TxtValue.Text[_index] == '.')
                            {
                                if (TxtValue.Text[_index] == '.')
                                    break;
                                if (_index == TxtValue.Text.Length - 1)
                                    break;
                                _index++;
                            }

                            if (TxtValue.Text[_index] != ' ' && TxtValue.Text[_index] != '.')
                            {
                                moveToNextPart = false;
                                e.Handled = true;
                            }

                            if (moveToNextPart)
                                MoveCaretToNextPart(e);
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }

                    return;
            }
            // Digit keys from either row are typed by rebuilding the whole text here, not by
            // letting the TextBox insert them.
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
                // NumPad0 to NumPad9 sit 40 values above D0 to D9 in the Key enumeration, so
                // subtracting 40 turns a numpad digit into the matching top-row key and both are
                // handled the same.
                if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                    current_key = e.Key - 40;
                else
                    current_key = e.Key;

                _handlingCaret = true;
                // A selection that starts in padding is shrunk from the left until it starts on a
                // non-space, so the typed digit replaces from the first real character; the guard
                // keeps the selection handler from moving the caret meanwhile.
                while (TxtValue.SelectionStart < TxtValue.Text.Length && TxtValue.Text[TxtValue.SelectionStart] == ' ' && TxtValue.SelectionLength > 0)
                {
                    TxtValue.SelectionStart += 1;
                    TxtValue.SelectionLength -= 1;
                }

                _handlingCaret = false;
                _caretIndex = TxtValue.SelectionStart;
                // The dots on either side of the selection start bound the part being typed into;
                // in the last part the text's final index is used as its end.
                _nextDot = TxtValue.Text.IndexOf('.', TxtValue.SelectionStart);
                if (_nextDot == -1)
                    _nextDot = TxtValue.Text.Length - 1;
                _prevDot = StringExtensions.IndexOfReversed(TxtValue.Text, '.', TxtValue.SelectionStart);
                // A next dot at or before the previous dot means no part could be bounded around
                // the caret, and the key is dropped.
                if (_nextDot <= _prevDot)
                {
                    e.Handled = true;
                    return;
                }
                _part = TxtValue.Text.Substring(_prevDot + 1, _nextDot - _prevDot - 1).Trim();

                // Number of dots before the selection start, which is the index (0 to 3) of the
                // part being edited.
                int dot_Count = TxtValue.Text.Substring(0, TxtValue.SelectionStart).Count(c => c == '.'); 
                // A digit is inserted when the part has room for one or when a selection is to be
                // replaced; a full part with no selection skips insertion and only reaches the
                // auto-advance below.
                if (_part.Trim().Length < 3 || TxtValue.SelectionLength > 0)
                {
                    int shift = 1;
                    this._result = TxtValue.Text;
                    if (TxtValue.SelectionLength == 0)
                    {
                        if (this._part.Trim().Length < 3)
                        {
                            // Adding 14 to a top-row digit key gives its character, since D0 is 34
                            // and '0' is 48, so D7 gives '7'; the digit is inserted at the caret.
                            this._result = this._result.Substring(0, TxtValue.SelectionStart) + new string((char)((int)current_key + 14), 1) + this._result.Substring(TxtValue.SelectionStart);
                            string[] oldParts = TxtValue.Text.Split('.');
                            string[] newParts = this._result.Split('.');
                            // shift starts at 1 for the inserted digit and is corrected by the
                            // change in the part's left padding after reformatting. With
                            // three-digit slots, part "1" is "  1  " with 2 leading spaces and
                            // "12" becomes " 12 " with 1, so shift is 1 + 1 - 2 = 0 and the caret
                            // lands just after the new 2.
                            if (oldParts[dot_Count].Trim(' ').Length > 0)
                            {
                                string strOrijPart = formatPart(oldParts[dot_Count].Replace(" ", ""));
                                string strFormattedPart = formatPart(newParts[dot_Count].Replace(" ", ""));
                                shift += strFormattedPart.Length - strFormattedPart.TrimStart(' ').Length - (strOrijPart.Length - strOrijPart.TrimStart(' ').Length);
                            }
                        }
                        else
                            return;
                    }
                    else
                    {
                        // A selection is replaced by the digit followed by one ". " per dot it
                        // covered, so the text still splits into four parts.
                        string str = this._result;
                        string strSelectedText = this._result.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength);
                        int count = strSelectedText.Count(c => c == '.');
                        if (count > 0)
                        {
                            str = str.Substring(0, TxtValue.SelectionStart) + new string((char)((int)current_key + 14), 1);
                            for (int index = 0; index < count; ++index)
                                str += ". ";
                            str += this._result.Substring(TxtValue.SelectionStart + TxtValue.SelectionLength);
                            this._result = str;
                            string[] fields = this._result.Split('.');
                            // When the digit ends up alone in its part, all parts are reformatted
                            // at once, _caretIndex is set one before the following dot and shift
                            // is 0; otherwise the caret moves 2 past the selection start.
                            if (fields[dot_Count].Trim().Length == 1)
                            {
                                this._result = formatPart(fields[0].Trim()) + "." + formatPart(fields[1].Trim()) + "." + formatPart(fields[2].Trim()) + "." + formatPart(fields[3].Trim());
                                this._nextDot = this._result.IndexOf('.', TxtValue.SelectionStart);
                                this._caretIndex = this._nextDot - 1;
                                shift = 0;
                            }
                            else
                                shift = 2;
                        }
                        else
                        {
                            // A selection inside one part is replaced by the digit, with the same
                            // padding correction to shift as typing without a selection.
                            this._result = this._result.Substring(0, TxtValue.SelectionStart) + new string((char)((int)current_key + 14), 1) + this._result.Substring(TxtValue.SelectionStart + TxtValue.SelectionLength);
                            string[] oldParts = TxtValue.Text.Split('.');
                            string[] newParts = this._result.Split('.');
                            string strOrijPart = formatPart(oldParts[dot_Count].Replace(" ", ""));
                            string strFormattedPart = formatPart(newParts[dot_Count].Replace(" ", ""));
                            shift += strFormattedPart.Length - strFormattedPart.TrimStart(' ').Length - (strOrijPart.Length - strOrijPart.TrimStart(' ').Length);
                        }
                    }

                    // Each branch rebuilds all four parts from space-free text, so the padding
                    // matches formatPart however the edit shifted spaces.
                    string[] strArray = this._result.Split('.');
                    this._result = formatPart(strArray[0].Replace(" ", "")) + "." 
                                 + formatPart(strArray[1].Replace(" ", "")) + "." 
                                 + formatPart(strArray[2].Replace(" ", "")) + "." 
                                 + formatPart(strArray[3].Replace(" ", ""));
                    // The text is replaced under the guard so the selection handler ignores the
                    // interim caret; the following SetValue can redraw through OnIpChangedCallback
                    // with the same formatted string.
                    _handlingCaret = true;
                    TxtValue.Text = this._result;
                    SetValue(IpProperty, TxtValue.Text.Replace(" ", ""));
                    _handlingCaret = false;
                    // The caret is set with the guard lowered, so IPTextbox_SelectionChanged may
                    // still move it off padding onto the nearest digit.
                    TxtValue.CaretIndex = this._caretIndex + shift;
                    e.Handled = true;
                }
                // After an insertion, or with a full part and no selection, the part around the
                // caret is measured again; if it holds three digits and the caret is inside it,
                // the caret advances to the next part, so typing flows from one part into the
                // next.
                _nextDot = TxtValue.Text.IndexOf('.', TxtValue.CaretIndex);
                if (_nextDot == -1)
                    _nextDot = TxtValue.Text.Length - 1;
                _prevDot = StringExtensions.IndexOfReversed(TxtValue.Text, '.', TxtValue.CaretIndex);
                _part = TxtValue.Text.Substring(_prevDot + 1, _nextDot - _prevDot - 1);

                // Digit keys end here marked handled, so the text changes only through the rebuilt
                // string above.
                e.Handled = true;
                if (_part.Trim().Length >= 3 && TxtValue.CaretIndex > _prevDot && TxtValue.CaretIndex <= _nextDot)
                    MoveCaretToNextPart(e);
            }
            else
            {
                int countDots;
                switch (e.Key)
                {
                    // Backspace first bounds the part around the caret and counts its digits.
                    case Key.Back:
                        _nextDot = TxtValue.Text.IndexOf('.', TxtValue.CaretIndex);
                        if (_nextDot == -1)
                            _nextDot = TxtValue.Text.Length - 1;
                        _prevDot = StringExtensions.IndexOfReversed(TxtValue.Text, '.', TxtValue.CaretIndex);
                        _part = TxtValue.Text.Substring(_prevDot + 1, _nextDot - _prevDot - 1);
                        int trimLenth = _part.Trim().Length;

                        _currentPartIndex = TxtValue.Text.Substring(0, TxtValue.CaretIndex).Count(c => c == '.');
                        int padding = 0;

                        // padding is the number of empty digit slots in a three-digit field, so caretOffset is
                        // zero exactly when the caret sits just before the field's first digit.
                        switch (trimLenth)
                        {
                            case 1:
                                padding = 2;
                                break;
                            case 2:
                                padding = 1;
                                break;
                        }

                        // caretOffset counts positions from the part's first digit: with
                        // _spaceCount 1 and a one-digit part, padding is 2, and a caret at
                        // previous dot + 4 gives 4 - 1 - 1 - 2 = 0.
                        int caretOffset = TxtValue.CaretIndex - _prevDot - 1 - _spaceCount - padding;

                        // At the start of a part's digits, or in an empty part, Backspace deletes
                        // nothing; it only walks the caret left over spaces and dots to just after
                        // the nearest digit on its left, or to index 0.
                        if ((string.IsNullOrEmpty(_part.Trim()) || caretOffset == 0) && string.IsNullOrEmpty(TxtValue.SelectedText))
                        {
                            _index = TxtValue.CaretIndex - 1;
                            _countDots = 0;
                            _firstDotIndex = _index;
                            while (_index >= 0 && (TxtValue.Text[_index] < '0' || TxtValue.Text[_index] > '9'))
                            {
                                if (TxtValue.Text[_index] == '.' || _index == 0)
                                {
                                    _countDots++;
                                    if (_countDots == 1)
                                        _firstDotIndex = _index;
                                }

                                _index--;
                            }

                            TxtValue.CaretIndex = _index + 1;
                            _handlingCaret = false;
                        }
                        else
                        {
                            _result = TxtValue.Text;
                            var lenth = TxtValue.SelectionLength;
                            if (TxtValue.SelectionLength == 0)
                            {
                                // Without a selection the character before the caret is removed;
                                // the reformat below restores the part's padding.
                                _result = _result.Substring(0, TxtValue.SelectionStart - 1) + _result.Substring(TxtValue.SelectionStart);
                            }
                            else
                            {
                                // A selection is cut down to one ". " per dot it covered, keeping
                                // four parts, and lenth is set to 2 for the caret step below.
                                string str = _result;
                                string strSelectedText = _result.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength);
                                int count = strSelectedText.Count(c => c == '.');
                                str = str.Substring(0, TxtValue.SelectionStart);
                                for (int index = 0; index < count; ++index)
                                    str += ". ";
                                str += _result.Substring(TxtValue.SelectionStart + TxtValue.SelectionLength);
                                _result = str;
                                lenth = 2;
                            }

                            string[] strArray = _result.Split('.');
                            _result = formatPart(strArray[0].Trim()) + "." 
                                    + formatPart(strArray[1].Trim()) + "."
                                    + formatPart(strArray[2].Trim()) + "." 
                                    + formatPart(strArray[3].Trim());
                            // The text is swapped under the guard, Ip is updated from the
                            // space-free text, and the caret goes lenth past its old index, which
                            // is 0 when nothing was selected.
                            _handlingCaret = true;
                            _caretIndex = TxtValue.CaretIndex;
                            TxtValue.Text = _result;
                            SetValue(IpProperty, TxtValue.Text.Replace(" ", ""));
                            _handlingCaret = false;
                            TxtValue.CaretIndex = _caretIndex + lenth;
                        }

                        e.Handled = true;
                        return;
                    // Delete mirrors Backspace on the right of the caret.
                    case Key.Delete:
                        _nextDot = TxtValue.Text.IndexOf('.', TxtValue.CaretIndex);
                        _prevDot = StringExtensions.IndexOfReversed(TxtValue.Text, '.', TxtValue.CaretIndex);
                        if (_nextDot == -1)
                            _nextDot = TxtValue.Text.Length - 1;
                        _part = TxtValue.Text.Substring(_prevDot + 1, _nextDot - _prevDot - 1);
                        _currentPartIndex = TxtValue.Text.Substring(0, TxtValue.CaretIndex).Count(c => c == '.');

                        // On a blank part Delete removes nothing and instead steps forward through
                        // following blank parts, moving the caret along, until a part with digits
                        // or the last part is reached; a next dot equal to the previous one means
                        // the end of the text was hit.
                        if (string.IsNullOrWhiteSpace(_part))
                        {
                            while (_currentPartIndex < 3 && string.IsNullOrEmpty(_part.Trim()))
                            {
                                _prevDot = _nextDot;
                                _nextDot = TxtValue.Text.IndexOf(".", _nextDot + 1);
                                if (_nextDot == -1)
                                    _nextDot = TxtValue.Text.Length - 1;
                                if (_nextDot == _prevDot)
                                {
                                    TxtValue.CaretIndex = _prevDot;
                                    break;
                                }

                                _part = TxtValue.Text.Substring(_prevDot + 1, _nextDot - _prevDot - 1);
                                _currentPartIndex = TxtValue.Text.Substring(0, _prevDot).Count(c => c == '.');
                                TxtValue.CaretIndex = _prevDot + _part.Trim().Length;
                            }
                        }
                        else
                        {
                            _result = TxtValue.Text;
                            var keyLength = TxtValue.SelectionLength;
                            if (TxtValue.SelectionLength == 0)
                            {
                                // Without a selection the character at the caret is removed.
                                _result = _result.Substring(0, TxtValue.CaretIndex) + _result.Substring(TxtValue.CaretIndex + 1);
                            }
                            else
                            {
                                string str = _result;
                                string strSelectedText = _result.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength);
                                int count = strSelectedText.Count(c => c == '.');

                                str = str.Substring(0, TxtValue.SelectionStart);
                                for (int index = 0; index < count; ++index)
                                    str += ". ";
                                str += _result.Substring(TxtValue.SelectionStart + TxtValue.SelectionLength);
                                _result = str;
                                keyLength = 2;
                            }

                            string[] strArray = _result.Split('.');
                            _result = formatPart(strArray[0].Trim()) + "." 
                                    + formatPart(strArray[1].Trim()) + "." 
                                    + formatPart(strArray[2].Trim()) + "."
                                    + formatPart(strArray[3].Trim());
                            // The caret goes to its old index plus keyLength plus 1, where
                            // keyLength is 0 without a selection and 2 with one.
                            _index = TxtValue.CaretIndex;
                            TxtValue.Text = _result;
                            SetValue(IpProperty, TxtValue.Text.Replace(" ", ""));
                            TxtValue.CaretIndex = _index + keyLength + 1;
                            _handlingCaret = false;
                        }

                        e.Handled = true;
                        return;
                    // Right jumps between parts only from padding or a dot; from a digit
                    // MoveCaretToNextPart leaves the key unhandled and the TextBox moves one
                    // character.
                    case Key.Right:
                        MoveCaretToNextPart(e);
                        return;
                    case Key.Left:
                        // Left mirrors MoveCaretToNextPart: it scans left over non-digits from
                        // just before the caret, counting dots and index 0 as boundaries.
                        if (TxtValue.CaretIndex == 0)
                            return;
                        _index = TxtValue.CaretIndex - 1;
                        countDots = 0;
                        _firstDotIndex = _index;
                        while (_index >= 0 && (TxtValue.Text[_index] < '0' || TxtValue.Text[_index] > '9'))
                        {
                            if (TxtValue.Text[_index] == '.' || _index == 0)
                            {
                                countDots++;
                                if (countDots == 1)
                                    _firstDotIndex = _index;
                            }

                            // Crossing two boundaries means a whole empty part lies between them,
                            // so the caret stops in its middle: boundaries at 10 and 4 give _index
                            // 10 - 3 - 1 = 6 and a caret of 7.
                            if (countDots == 2)
                            {
                                _index = _firstDotIndex - (_firstDotIndex - _index) / 2 - 1;
                                _handlingCaret = true;
                                break;
                            }

                            _index--;
                        }

                        // When the character before the caret is a digit nothing was skipped, and
                        // the key is left to the TextBox's own one-step move.
                        if (_index == TxtValue.CaretIndex - 1)
                            return;
                        TxtValue.CaretIndex = _index + 1;
                        _handlingCaret = false;
                        e.Handled = true;
                        return;
                    // Accepted only with Control as the sole modifier; TextBox.Paste raises the
                    // pasting event that OnClipboardPaste handles. A plain V is swallowed like any
                    // other letter.
                    case Key.V:
                        if (Keyboard.Modifiers != ModifierKeys.Control)
                        {
                            e.Handled = true;
                            return;
                        }
                        TxtValue.Paste();
                        e.Handled = true;
                        return;
                    case Key.C:
                        if (Keyboard.Modifiers != ModifierKeys.Control)
                        {
                            e.Handled = true;
                            return;
                        }
                        // Copies the selection without padding spaces; with no selection the key
                        // is left unhandled.
                        if (TxtValue.SelectionLength != 0)
                        {
                            _result = TxtValue.Text.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength).Replace(" ", "");
                            Clipboard.SetText(_result);
                            e.Handled = true;
                        }

                        return;
                    case Key.X:
                        if (Keyboard.Modifiers != ModifierKeys.Control)
                        {
                            e.Handled = true;
                            return;
                        }
                        // Cut copies the space-free selection, keeps one dot per selected dot so
                        // four parts remain, reformats, and puts the caret one past the selection
                        // start; with no selection the key is left unhandled.
                        _handlingCaret = false;
                        _index = TxtValue.SelectionStart + 1;
                        _result = TxtValue.Text;
                        if (TxtValue.SelectionLength != 0)
                        {
                            Clipboard.SetText(_result.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength).Replace(" ", ""));
                            string str = _result.Substring(0, TxtValue.SelectionStart);
                            string strSelectedText = _result.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength);
                            int count = strSelectedText.Count(c => c == '.');
                            for (int index = 0; index < count; ++index)
                                str += ".";
                            str += _result.Substring(TxtValue.SelectionStart + TxtValue.SelectionLength);
                            string[] strArray = str.Replace(" ", "").Split('.');
                            _result = formatPart(strArray[0]) + "." 
                                    + formatPart(strArray[1]) + "." 
                                    + formatPart(strArray[2]) + "." 
                                    + formatPart(strArray[3]);
                            TxtValue.Text = _result;
                            SetValue(IpProperty, TxtValue.Text.Replace(" ", ""));
                            _handlingCaret = false;
                            TxtValue.CaretIndex = _index;
                        }

                        return;
                    case Key.A:
                        if (Keyboard.Modifiers != ModifierKeys.Control)
                        {
                            e.Handled = true;
                            return;
                        }
                        // Select-all runs under the guard so the selection handler does not move
                        // the caret while everything is selected.
                        _handlingCaret = true;
                        TxtValue.SelectAll();
                        _handlingCaret = false;
                        return;
                    // Return passes through unhandled; every other key reaching the default is
                    // swallowed.
                    case Key.Return:
                        return;
                    default:
                        e.Handled = true;
                        return;
                }
            }
        }

        /// <summary>
        /// Moves the caret from padding or a dot to the first digit on its right, or into the
        /// middle of the next part if that part is empty. If only spaces follow the caret the key
        /// is swallowed; if the caret is on a digit or the last character, nothing happens.
        /// </summary>
        private void MoveCaretToNextPart(KeyEventArgs e)
        {
            bool onlyPadding = true;
            for (int i = TxtValue.CaretIndex; i < TxtValue.Text.Length; i++)
            {
                if (TxtValue.Text[i] != ' ')
                {
                    onlyPadding = false;
                    break;
                }
            }

            if (onlyPadding)
            {
                e.Handled = true;
            }
            else if (TxtValue.CaretIndex + 1 < TxtValue.Text.Length && (TxtValue.Text[TxtValue.CaretIndex] < '0' || TxtValue.Text[TxtValue.CaretIndex] > '9'))
            {
                _index = TxtValue.CaretIndex;
                _countDots = 0;
                _firstDotIndex = _index;
                while (_index < TxtValue.Text.Length && (TxtValue.Text[_index] < '0' || TxtValue.Text[_index] > '9'))
                {
                    if (TxtValue.Text[_index] == '.' || _index == TxtValue.Text.Length - 1)
                    {
                        _countDots++;
                        if (_countDots == 1)
                            _firstDotIndex = _index;
                    }

                    // Two boundaries crossed, counting the text's last index as one, means an
                    // empty part was passed over: with dots at 4 and 10, _index becomes 4 + 3 + 1
                    // = 8.
                    if (_countDots == 2)
                    {
                        _index = _firstDotIndex + (_index - _firstDotIndex) / 2 + 1;
                        _handlingCaret = true;
                        break;
                    }

                    _index++;
                }

                // Running off the end without finding a digit or a second boundary leaves both the
                // caret and the key untouched.
                if (_index >= TxtValue.Text.Length)
                    return;
                TxtValue.CaretIndex = _index;
                _handlingCaret = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs on every caret or selection change in the inner TextBox. Text without exactly three
        /// dots is first reset to four formatted "0" parts; then, unless the guard is set, the
        /// caret is kept off the end and off padding.
        /// </summary>
        private void IPTextbox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            int con= TxtValue.Text.Count(c => c == '.');
            if (con != 3)
            {
                TxtValue.Text = formatPart("0") + "." + formatPart("0") + "." + formatPart("0") + "." + formatPart("0");
            }
                if (_handlingCaret)
                return;
            // A caret after the last character is pulled back one, so indexing Text[CaretIndex]
            // below stays in range.
            if (TxtValue.CaretIndex == TxtValue.Text.Length && TxtValue.Text.Length > 0)
            {
                _handlingCaret = true;
                TxtValue.CaretIndex--;
                _handlingCaret = false;
            }
            // Only a caret without a selection is snapped; a caret on a digit, or on any character
            // other than a space or dot, is left alone.
            if (TxtValue.SelectionLength == 0)
            {
                if (TxtValue.Text[TxtValue.CaretIndex] >= '0' && TxtValue.Text[TxtValue.CaretIndex] < '9')
                    return;
                if (TxtValue.Text[TxtValue.CaretIndex] != ' ' && TxtValue.Text[TxtValue.CaretIndex] != '.')
                    return;
                int nextDot = TxtValue.Text.IndexOf('.', TxtValue.CaretIndex);
                int prevDot = TxtValue.CaretIndex - 1;
                for (; prevDot >= 0; --prevDot)
                {
                    if (TxtValue.Text[prevDot] == '.')
                        break;
                }

                if (nextDot == -1)
                    nextDot = TxtValue.Text.Length - 1;
                int partStart = prevDot + 1;
                // An empty part gets the caret at its midpoint: a part starting at index 5 with
                // its dot at 11 puts the caret at 8.
                if (TxtValue.Text.Substring(partStart, nextDot - partStart - 1).Trim() == "")
                {
                    _handlingCaret = true;
                    TxtValue.CaretIndex = (nextDot + partStart) / 2;
                    _handlingCaret = false;
                }
                else
                {
                    // left and right step outward together, and the first digit or dot met decides
                    // the flags: digit on the left puts the caret after it; dot on the left or
                    // index 0 puts it before the first digit to the right; digit on the right puts
                    // it before that digit; dot on the right or the end puts it after the last
                    // digit to the left. Left is tested first.
                    int left = TxtValue.CaretIndex; 
                    int right = TxtValue.CaretIndex;

                    bool lflag = false;
                    bool rflag = false;

                    while (true)
                    {
                        if (left <= 0)
                        {
                            lflag = true;
                            rflag = false;
                            break;
                        }
                        if (right >= TxtValue.Text.Length - 1)
                        {
                            lflag = false;
                            rflag = true;
                            break;
                        }

                        left--;
                        right++;

                        if (TxtValue.Text[left] >= '0' && TxtValue.Text[left] <= '9')
                        {
                            lflag = false;
                            rflag = false;
                            break;
                        }

                        if (TxtValue.Text[left] == '.')
                        {
                            lflag = true;
                            rflag = false;
                            break;
                        }

                        if (TxtValue.Text[right] >= '0' && TxtValue.Text[right] <= '9')
                        {
                            lflag = true;
                            rflag = true;
                            break;
                        }

                        if (TxtValue.Text[right] == '.')
                        {
                            lflag = false;
                            rflag = true;
                            break;
                        }
                    }

                    int index;
                    if (rflag)
                        index = right;
                    else
                        index = left;
                    // step walks from the chosen side to the nearest digit, and lflag also decides
                    // whether the caret lands before that digit (offset 0) or after it (offset 1).
                    int step = lflag ? 1 : -1;
                    while (TxtValue.Text[index] < '0' || TxtValue.Text[index] > '9')
                        index += step;
                    _handlingCaret = true;
                    TxtValue.CaretIndex = index + (lflag ? 0 : 1);
                    _handlingCaret = false;
                }
            }
        }

        /// <summary>
        /// Centers a part with equal spaces on both sides, one pair per whole digit width left over
        /// in the slot. With a slot of three digit widths, "1" becomes "  1  ", "12" becomes " 12 "
        /// and an empty part becomes six spaces.
        /// </summary>
        private string formatPart(string part)
        {
            double padCount = (int)((this._perPart - part.Length * this._nbrWidth) / this._nbrWidth);
            string padded = part;
            // When the part is wider than the slot, padCount is zero or negative and the part is
            // returned unpadded.
            for (int index = 0; index < padCount; ++index)
                padded = " " + padded + " ";
            return padded;
        }

        /// <summary>
        /// True when the text between the dots around index holds only spaces; callers pass an
        /// index that has a following dot, since nextDot enters the length directly.
        /// </summary>
        private bool IsEmptyPart(int index)
        {
            int nextDot = TxtValue.Text.IndexOf('.', index);
            int prevDot = StringExtensions.IndexOfReversed(TxtValue.Text, '.', index);
            return TxtValue.Text.Substring(prevDot + 1, nextDot - prevDot - 1).Trim().Length == 0;
        }

        /// <summary>
        /// Replaces the default paste with one that keeps four padded parts: the command is
        /// cancelled first, and the clipboard text is applied only if it fits the part structure,
        /// so rejected text leaves the box unchanged.
        /// </summary>
        private void OnClipboardPaste(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
            _handlingCaret = false;
            string text = TxtValue.Text;
            string[] parts = text.Split('.');
            // Number of dots before the caret, which is the index of the part being pasted into.
            int partIndex = text.Substring(0, TxtValue.CaretIndex).Count(c => c == '.');
            int caretIndex = TxtValue.CaretIndex;
            string pasted = Clipboard.GetText();
            // Only digits and dots can be pasted, as only they can be typed.
            if (!pasted.Replace(" ", "").All(c => (c >= '0' && c <= '9') || c == '.'))
                return;
            if (pasted.Contains('.'))
            {
                if (TxtValue.SelectionLength == 0)
                {
                    string[] pastedParts = pasted.Split('.');
                    if (pastedParts.Length == 4 && pastedParts.All(p => p.Trim().Length <= 3))
                    {
                        for (int index = 0; index < pastedParts.Length; ++index)
                            parts[index] = pastedParts[index].Trim();
                        text = formatPart(parts[0]) + "." + formatPart(parts[1]) + "." + formatPart(parts[2]) + "." + formatPart(parts[3]);
                    }

                    caretIndex = TxtValue.Text.Length;
                }
                else
                {
                    // Into a selection, dotted text must carry exactly as many dots as the
                    // selection covers so four parts remain, and the part under the caret must
                    // then hold at most three digits.
                    int selectedDots = text.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength).Count(c => c == '.');
                    int count = pasted.Count(c => c == '.');
                    if (count != selectedDots)
                        return;
                    string merged = text.Substring(0, TxtValue.SelectionStart) + pasted + text.Substring(TxtValue.SelectionStart + TxtValue.SelectionLength);
                    parts = merged.Replace(" ", "").Split('.');
                    if (parts[partIndex].Length > 3)
                        return;
                    text = formatPart(parts[0]) + "." + formatPart(parts[1]) + "." + formatPart(parts[2]) + "." + formatPart(parts[3]);
                    caretIndex = TxtValue.SelectionLength + TxtValue.SelectionStart;
                }
            }
            else
            {
                // Digits without dots go in at the caret only if the current part has fewer than
                // three digits and at most three afterwards: "7" into "12" gives "127", while "34"
                // into "12" is refused.
                if (TxtValue.SelectionLength == 0)
                {
                    if (parts[partIndex].Trim().Length >= 3)
                        return;
                    text = text.Substring(0, TxtValue.CaretIndex) + pasted.Replace(" ", "") + text.Substring(TxtValue.CaretIndex);
                    parts = text.Replace(" ", "").Split('.');
                    if (parts[partIndex].Trim().Length > 3)
                        return;
                    text = formatPart(parts[0]) + "." + formatPart(parts[1]) + "." + formatPart(parts[2]) + "." + formatPart(parts[3]);
                }
                else
                {
                    // A digit-only paste over a selection keeps one dot per selected dot, so the
                    // pieces on both sides stay separate.
                    int count = text.Substring(TxtValue.SelectionStart, TxtValue.SelectionLength).Count(c => c == '.');
                    string head = text.Substring(0, TxtValue.SelectionStart) + pasted.Replace(" ", "");
                    for (int index = 0; index < count; ++index)
                        head += ".";
                    string merged = head + text.Substring(TxtValue.SelectionStart + TxtValue.SelectionLength);
                    parts = merged.Replace(" ", "").Split('.');
                    if (parts[partIndex].Length > 3)
                        return;
                    text = formatPart(parts[0]) + "." + formatPart(parts[1]) + "." + formatPart(parts[2]) + "." + formatPart(parts[3]);
                }
            }

            // Ip is updated from the space-free text, then the caret moves forward by the pasted
            // text's length from caretIndex.
            TxtValue.Text = text;
            SetValue(IpProperty, TxtValue.Text.Replace(" ", ""));
            TxtValue.CaretIndex = caretIndex + pasted.Length;
        }

        /// <summary>
        /// Draws Ip into the inner TextBox, padding each dot-separated piece with formatPart; a
        /// null, empty or not-four-piece Ip is drawn as four empty slots.
        /// </summary>
        private void ValidateIP()
        {
            string[] parts;
            if (string.IsNullOrEmpty(Ip))
            {
                parts = new string[] { "", "", "", "" };
            }
            else
            {
                parts = Ip.Split('.');
                if (parts.Length != 4)
                    parts = new string[] { "", "", "", "" };
            }

            TxtValue.Text = (formatPart(parts[0]) + "." + formatPart(parts[1]) + "." + formatPart(parts[2]) + "." + formatPart(parts[3]));
        }
    }
}
