/*
 * Implements a numeric entry control built from a template TextBox and two repeat buttons, with
 * Value stepped by Step and kept between Min and Max by the typing and spin paths. Preview key
 * handlers filter keystrokes before the TextBox sees them, then parse the resulting text into
 * Value on key-up. The arrow buttons and Up/Down keys go through increment and decrement, which
 * first raise cancellable SpinUp and SpinDown events. Value's change callback rewrites the text
 * unless _internalChange is set, so numbers parsed from the user's own typing leave the text as
 * typed. The Value setter also raises ValueChanged with the old and new number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Linq;
using System.ComponentModel;
using System.Windows.Media;
namespace Fenlato.UI.Framework
{
  public class NumericTextBox : Control
  {
    private RepeatButton ArrowUp;
    private RepeatButton ArrowDown;
    private TextBox TxtValue;
    /// <summary>
    /// True while Value is being set from the user's own text. It tells valueChangedCallback to
    /// leave TxtValue.Text alone, so partial input and the caret survive.
    /// </summary>
    private bool _internalChange = false;

    /// <summary>
    /// Because the control itself is not focusable, keyboard focus goes to the inner TextBox.
    /// </summary>
    public NumericTextBox()
    {
      BorderThickness = new Thickness(1);
      Focusable = false;
    }

    /// <summary>
    /// Unhooks the previous template's parts before looking up new ones. The template must contain
    /// all three PART_ names, because the lines that follow use them without a null check. The
    /// paired -= and += keep each handler attached only once, even if the same part instance comes
    /// back.
    /// </summary>
    public override void OnApplyTemplate()
    {
      if (ArrowUp != null)
        ArrowUp.Click -= Arrow_Up_Button_Click;
      if (ArrowDown != null)
        ArrowDown.Click -= Arrow_Down_Button_Click;
      if (TxtValue != null)
      {
        TxtValue.PreviewKeyDown -= TxtValue_PreviewKeyDown;
        TxtValue.PreviewKeyUp -= TxtValue_PreviewKeyUp;
      }

      base.OnApplyTemplate();
      ArrowUp = this.GetTemplateChild("PART_btnArrowUp") as RepeatButton;
      ArrowDown = this.GetTemplateChild("PART_btnArrowDown") as RepeatButton;
      TxtValue = this.GetTemplateChild("PART_TxtValue") as TextBox;
      // Any paste inside this control, including one started by Ctrl+V below, is routed to
      // OnClipboardPaste.
      DataObject.AddPastingHandler(this, OnClipboardPaste);

      ArrowUp.Click -= Arrow_Up_Button_Click;
      ArrowUp.Click += Arrow_Up_Button_Click;
      ArrowDown.Click -= Arrow_Down_Button_Click;
      ArrowDown.Click += Arrow_Down_Button_Click;
      TxtValue.PreviewKeyDown -= TxtValue_PreviewKeyDown;
      TxtValue.PreviewKeyDown += TxtValue_PreviewKeyDown;
      TxtValue.PreviewKeyUp -= TxtValue_PreviewKeyUp;
      TxtValue.PreviewKeyUp += TxtValue_PreviewKeyUp;
      TxtValue.LostFocus -= TxtValue_LostFocus;
      TxtValue.LostFocus += TxtValue_LostFocus;
      TxtValue.GotFocus -= TxtValue_GotFocus;
      TxtValue.GotFocus += TxtValue_GotFocus;
      // Value starts as NaN, so a control that has never been set shows NaN's string form until a
      // number arrives.
      TxtValue.Text = Value.ToString();
    }

    /// <summary>
    /// Cancels the normal text insertion and parses the whole clipboard text as a double in the
    /// current culture. A number replaces Value outright instead of being inserted at the caret,
    /// and with _internalChange false the change callback rewrites the text. Text that does not
    /// parse is ignored. Min and Max are not applied on this path.
    /// </summary>
    private void OnClipboardPaste(object sender, DataObjectPastingEventArgs e)
    {
      e.CancelCommand(); // disable pasting text
      String text = Clipboard.GetText(); //get paste text for parsing

      try
      {
        double number = Double.Parse(text);
        _internalChange = false;
        Value = number;
        _internalChange = false;
      }
      catch { }
    }

    /// <summary>
    /// Selecting all the text on focus means the first digit typed replaces the whole number.
    /// </summary>
    private void TxtValue_GotFocus(object sender, RoutedEventArgs e)
    {
      TxtValue.SelectAll();
    }

    /// <summary>
    /// Leaving the box reverts any text that did not become Value. For example, typing only "-"
    /// makes the key-up parse fail and sets Value to NaN, so losing focus shows NaN's text.
    /// </summary>
    private void TxtValue_LostFocus(object sender, RoutedEventArgs e)
    {
      TxtValue.Text = Value.ToString();
    }

    /// <summary>
    /// Runs before the TextBox sees the key, and setting Handled drops it. When the TextBox is
    /// read-only, every key is swallowed. Up and Down spin only while ShowSpinButtons is true. C,
    /// A, X and V are outside the whitelist, so the TextBox never sees them, and the Ctrl branches
    /// below perform copy, select-all, cut and paste by hand.
    /// </summary>
    private void TxtValue_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (TxtValue.IsReadOnly)
      {
        e.Handled = true;
        return;
      }

      if (e.Key == Key.Up && ShowSpinButtons)
      {
        increment();
        e.Handled = true;
        return;
      }

      if (e.Key == Key.Down && ShowSpinButtons)
      {
        decrement();
        e.Handled = true;
        return;
      }

      // Allows digits, minus, the decimal point and editing and navigation keys. Anything else is
      // dropped, but the later branches still check it.
      if (!(e.Key >= Key.D0 && e.Key <= Key.D9) &&
          !(e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) &&
          !(e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Decimal ||
           e.Key == Key.OemPeriod || e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.Return || e.Key == Key.Delete || e.Key == Key.Back || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Tab || e.Key == Key.Home || e.Key == Key.End || e.Key == Key.LeftAlt || e.Key == Key.RightAlt || e.Key == Key.System))
      {
        e.Handled = true;
      }

      // Refuses a second '.', and refuses any '.' when AllowDecimal is false. For example, once
      // "1.5" is typed, a further '.' is dropped.
      if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
      {
        if (TxtValue.Text.Contains('.') || !AllowDecimal)
          e.Handled = true;
      }

      //Copy / paste handing

      if (e.Key == Key.C && Keyboard.Modifiers == ModifierKeys.Control)
      {
        Clipboard.SetText(TxtValue.SelectedText.ToString());
        double copied;
        if (double.TryParse(TxtValue.Text, out copied))
          Value = copied;
      }

      if (e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control)
      {
        TxtValue.SelectAll();
      }

      // Cut copies the selection, removes it and puts the caret where the selection started, then
      // stores the remaining number without rewriting the text. For example, "12.5" with "2."
      // selected becomes "15", with the caret at 1 and Value 15. An empty or unparseable remainder
      // leaves Value unchanged.
      if (e.Key == Key.X && Keyboard.Modifiers == ModifierKeys.Control)
      {
        Clipboard.SetText(TxtValue.SelectedText.ToString());
        int selStart = TxtValue.SelectionStart;
        TxtValue.Text = TxtValue.Text.Remove(TxtValue.SelectionStart, TxtValue.SelectionLength);
        TxtValue.CaretIndex = selStart;
        if (!string.IsNullOrEmpty(TxtValue.Text))
        {
          double number;
          if (double.TryParse(TxtValue.Text, out number))
          {
            _internalChange = true;
            Value = number;
            _internalChange = false;
          }
        }
      }

      if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control)
      {
        // The TextBox's own paste raises the pasting event, which OnClipboardPaste cancels and
        // then handles.
        TxtValue.Paste();

      }
    }

    /// <summary>
    /// Runs after the key has changed the text and parses it into Value. This list is narrower than
    /// the one in PreviewKeyDown: Left, Right, Tab, Home, End, Alt and the Ctrl letters end here,
    /// so they never trigger a reparse.
    /// </summary>
    private void TxtValue_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (!(e.Key >= Key.D0 && e.Key <= Key.D9) &&
          !(e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) &&
          !(e.Key == Key.Up || e.Key == Key.Back || e.Key == Key.Down || e.Key == Key.Decimal ||
           e.Key == Key.OemPeriod || e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.Return || e.Key == Key.Delete))
      {
        e.Handled = true;
        return;
      }

      try
      {
        // Parses with the current culture's number format.
        double val = double.Parse(TxtValue.Text);
        // An in-range number is stored with _internalChange set, so the text stays exactly as
        // typed.
        if (val >= Min && val <= Max)
        {
          _internalChange = true;
          Value = val;
          _internalChange = false;
        }
        else
        {
          // An out-of-range number is clamped and stored with the callback active, so the text is
          // replaced. For example, with Min 0 and Max 10, typing "2" stores 2, and typing "25"
          // next stores 10 and shows "10".
          if (val < Min)
            val = Min;

          if (val > Max)
            val = Max;
          Value = val;
        }
      }
      catch
      {
        // An empty box, a lone "-" or "." or any other unparseable text sets Value to NaN but
        // leaves the typed text in place.
        _internalChange = true;
        Value = double.NaN;
        _internalChange = false;
      }
    }

    private void Arrow_Up_Button_Click(object sender, RoutedEventArgs e)
    {
      increment();
    }

    private void Arrow_Down_Button_Click(object sender, RoutedEventArgs e)
    {
      decrement();
    }

    /// <summary>
    /// Steps up by Step, to no more than Max, unless Value is already at or above Max; SpinUp
    /// listeners can cancel the step.
    /// </summary>
    private void increment()
    {
      // Without an applied template there is no text to update, so spinning does nothing.
      if (TxtValue == null)
        return;
      // The step is clamped, so Max 10 and Step 3 with Value 9 yields 10.
      if (Value >= Max)
        return;

      // Any SpinUp handler that sets Cancel stops the step before Value changes.
      if (SpinUp != null)
      {
        CancelEventArgs cea = new CancelEventArgs();
        cea.Cancel = false;
        SpinUp(this, cea);
        if (cea.Cancel)
          return;
      }

      int position = TxtValue.CaretIndex;

      // When Value is NaN, the comparison above fails and the step stays NaN: NaN + Step is NaN,
      // and Math.Min returns NaN. So an empty box cannot be spun into a number.
      Value = Math.Min(Value + Step, Max);
      TxtValue.Text = Value.ToString();
      TxtValue.CaretIndex = position;
      TxtValue.SelectAll();
      // Returning focus to the text keeps the Up and Down keys working after a button click.
      TxtValue.Focus();
    }

    /// <summary>
    /// Mirror of increment, stopping at or below Min and clamping the step to Min in the same
    /// way.
    /// </summary>
    private void decrement()
    {
      // Without an applied template there is no text to update, so spinning does nothing.
      if (TxtValue == null)
        return;

      if (Value <= Min)
        return;

      if (SpinDown != null)
      {
        CancelEventArgs cea = new CancelEventArgs();
        cea.Cancel = false;
        SpinDown(this, cea);
        if (cea.Cancel)
          return;
      }

      int position = TxtValue.CaretIndex;

      // For example, with Min 0, Step 3 and Value 2, this stores 0 instead of -1.
      Value = Math.Max(Value - Step, Min);
      TxtValue.Text = Value.ToString();
      TxtValue.CaretIndex = position;
      TxtValue.SelectAll();
      TxtValue.Focus();
    }

    /// <summary>
    /// Setting Value does not clamp it, because only the key-up and spin paths apply Min and Max.
    /// ValueChanged fires on every assignment through this setter, even when the number is
    /// unchanged. Bindings and direct SetValue calls skip this setter and raise no ValueChanged.
    /// </summary>
    public double Value
    {
      get { return (double)GetValue(ValueProperty); }
      set
      {
        double oldValue = Value;
        SetValue(ValueProperty, value);
        if (ValueChanged != null)
          ValueChanged(this, new ValueChangedEventArgs(oldValue,value));
      }
    }

    public double Max
    {
      get { return (double)GetValue(MaxProperty); }
      set { SetValue(MaxProperty, value); }
    }

    public double Min
    {
      get { return (double)GetValue(MinProperty); }
      set { SetValue(MinProperty, value); }
    }

    public double Step
    {
      get { return (double)GetValue(StepProperty); }
      set { SetValue(StepProperty, value); }
    }

    /// <summary>
    /// This only blocks typing '.', so a pasted value or a fractional Step can still produce
    /// decimals.
    /// </summary>
    public bool AllowDecimal
    {
      get { return (bool)GetValue(AllowDecimalProperty); }
      set { SetValue(AllowDecimalProperty, value); }
    }

    /// <summary>
    /// Also controls whether the Up and Down keys spin in PreviewKeyDown. The arrow buttons' clicks
    /// are not checked against it.
    /// </summary>
    public bool ShowSpinButtons
    {
      get { return (bool)GetValue(ShowSpinButtonsProperty); }
      set { SetValue(ShowSpinButtonsProperty, value); }
    }

    /// <summary>
    /// PreviewKeyDown checks the inner TextBox's IsReadOnly, not this property.
    /// </summary>
    public bool IsReadOnly
    {
      get { return (bool)GetValue(IsReadOnlyProperty); }
      set { SetValue(IsReadOnlyProperty, value); }
    }

    public Brush NumericTextBoxForeBrush
    {
      get { return (Brush)GetValue(NumericTextBoxForeBrushProperty); }
      set { SetValue(NumericTextBoxForeBrushProperty, value); }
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

    static NumericTextBox()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericTextBox), new FrameworkPropertyMetadata(typeof(NumericTextBox)));

      // Defaults: Value is NaN, Max and Min are double.MaxValue and double.MinValue, Step is 1,
      // AllowDecimal is false and ShowSpinButtons is true.
      ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(NumericTextBox), new PropertyMetadata(double.NaN, valueChangedCallback));
      MaxProperty = DependencyProperty.Register("Max", typeof(double), typeof(NumericTextBox), new PropertyMetadata(double.MaxValue));
      MinProperty = DependencyProperty.Register("Min", typeof(double), typeof(NumericTextBox), new PropertyMetadata(double.MinValue));
      StepProperty = DependencyProperty.Register("Step", typeof(double), typeof(NumericTextBox), new PropertyMetadata(1d));
      AllowDecimalProperty = DependencyProperty.Register("AllowDecimal", typeof(bool), typeof(NumericTextBox), new PropertyMetadata(false));
      ShowSpinButtonsProperty = DependencyProperty.Register("ShowSpinButtons", typeof(bool), typeof(NumericTextBox), new PropertyMetadata(true));
      IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(NumericTextBox), new PropertyMetadata(false));
      NumericTextBoxForeBrushProperty = DependencyProperty.Register("NumericTextBoxForeBrush", typeof(Brush), typeof(NumericTextBox));
      EnabledLabelsBrushProperty = DependencyProperty.Register("EnabledLabelsBrush", typeof(Brush), typeof(NumericTextBox));
      DisabledLabelsBrushProperty = DependencyProperty.Register("DisabledLabelsBrush", typeof(Brush), typeof(NumericTextBox));
    }

    /// <summary>
    /// WPF runs this only when the stored value actually changes. It does nothing before a template
    /// is applied, because OnApplyTemplate writes the text then, and it does nothing while
    /// _internalChange marks a number parsed from the user's own text.
    /// </summary>
    private static void valueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      NumericTextBox ctrl = d as NumericTextBox;
      if (ctrl == null)
        return;

      if (ctrl.TxtValue == null)
        return;

      if (!ctrl._internalChange)
        ctrl.TxtValue.Text = e.NewValue.ToString();
    }
    public static DependencyProperty ValueProperty;
    public static DependencyProperty MaxProperty;
    public static DependencyProperty MinProperty;
    public static DependencyProperty StepProperty;
    public static DependencyProperty AllowDecimalProperty; 
    public static DependencyProperty ShowSpinButtonsProperty;
    public static DependencyProperty IsReadOnlyProperty;
    public static DependencyProperty NumericTextBoxForeBrushProperty;
    public static DependencyProperty EnabledLabelsBrushProperty;
    public static DependencyProperty DisabledLabelsBrushProperty;

    /// <summary>
    /// SpinDown and SpinUp receive a fresh CancelEventArgs before each step, and if any handler
    /// sets Cancel, Value is left unchanged.
    /// </summary>
    public delegate void SpinDownEventHandler(object source, CancelEventArgs e);
    public event SpinDownEventHandler SpinDown;
    public delegate void SpinUpEventHandler(object source, CancelEventArgs e);
    public event SpinUpEventHandler SpinUp;
    public delegate void ValueChangedEventHandler(object source, ValueChangedEventArgs e);
    public event ValueChangedEventHandler ValueChanged;
  }

  /// <summary>
  /// Carries the number before and after a set through Value. The two can be equal, because the
  /// setter raises ValueChanged on every assignment.
  /// </summary>
  public class ValueChangedEventArgs
  {
    public double OldValue { get; set; }
    public double NewValue { get; set; }

    public ValueChangedEventArgs(double oldValue, double newValue)
    {
      OldValue = oldValue;
      NewValue = newValue;
    }
  }
}
