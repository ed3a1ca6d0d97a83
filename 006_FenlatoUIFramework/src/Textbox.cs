using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Fenlato.UI.Framework
{
	/// <summary>
	/// TextBox that, unless InputType is NoConstraint, filters input to numbers and keeps a two-way
	/// double Value in sync with Text, with spin buttons and arrow keys.
	/// </summary>
	[TemplatePart(Name = PartBtnUpName, Type = typeof(RepeatButton))]
	[TemplatePart(Name = PartBtnDownName, Type = typeof(RepeatButton))]
	public class Textbox : TextBox
	{
		private const string PartBtnUpName = "PART_btnArrowUp";
		private const string PartBtnDownName = "PART_btnArrowDown";

		public InputType InputType
		{
			get => (InputType)GetValue(InputTypeProperty);
			set => SetValue(InputTypeProperty, value);
		}

		public string Placeholder
		{
			get { return (string)GetValue(PlaceholderProperty); }
			set { SetValue(PlaceholderProperty, value); }
		}

		public CornerRadius CornerRadius
		{
			get => (CornerRadius)GetValue(CornerRadiusProperty);
			set => SetValue(CornerRadiusProperty, value);
		}

		// Common properties
		public double Value
		{
			get => (double)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		public double Max
		{
			get => (double)GetValue(MaxProperty);
			set => SetValue(MaxProperty, value);
		}

		public double Min
		{
			get => (double)GetValue(MinProperty);
			set => SetValue(MinProperty, value);
		}

		public double Step
		{
			get => (double)GetValue(StepProperty);
			set => SetValue(StepProperty, value);
		}

		public bool AllowDecimal
		{
			get => (bool)GetValue(AllowDecimalProperty);
			set => SetValue(AllowDecimalProperty, value);
		}

		public bool ShowSpinButtons
		{
			get => (bool)GetValue(ShowSpinButtonsProperty);
			set => SetValue(ShowSpinButtonsProperty, value);
		}

		public Textbox()
		{
			// Decimal separator is captured once, so a culture change later leaves the filter
			// using the old one.
			_decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			// Hook input filtering events
			PreviewTextInput += OnPreviewTextInput;
			// Pasting skips PreviewTextInput, so it has its own check.
			DataObject.AddPastingHandler(this, OnPaste);
			PreviewKeyDown += OnPreviewKeyDown;

			// Keep Value in sync with the typed text
			TextChanged += Textbox_TextChanged;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Detach previous handlers if re-templated
			if (_btnUp != null) _btnUp.Click -= BtnUp_Click;
			if (_btnDown != null) _btnDown.Click -= BtnDown_Click;

			// Find template parts
			_btnUp = GetTemplateChild(PartBtnUpName) as RepeatButton;
			_btnDown = GetTemplateChild(PartBtnDownName) as RepeatButton;

			// Attach handlers
			if (_btnUp != null) _btnUp.Click += BtnUp_Click;
			if (_btnDown != null) _btnDown.Click += BtnDown_Click;


            // Fetch corner radius
            var border = this.GetTemplateChild("Border") as Border;
            if (border != null)
            {
                border.CornerRadius = this.CornerRadius;
            }

			// The handler is removed before it is added, so it runs once however often the
			// template is applied.
			this.GotFocus -= Textbox_GotFocus;
			this.GotFocus += Textbox_GotFocus;

			// Ensure initial Text reflects Value
			UpdateTextFromValue();
		}

		private void Textbox_GotFocus(object sender, RoutedEventArgs e) => SelectAll();

		// Once editing ends, the text shows the clamped or truncated Value.
		protected override void OnLostFocus(RoutedEventArgs e)
		{
			base.OnLostFocus(e);
			UpdateTextFromValue();
		}

		private void BtnUp_Click(object sender, RoutedEventArgs e) => Increase();
		private void BtnDown_Click(object sender, RoutedEventArgs e) => Decrease();

		// ============================
		// DependencyProperties
		// ============================
		public static readonly DependencyProperty InputTypeProperty =
			DependencyProperty.Register(
				nameof(InputType),
				typeof(InputType),
				typeof(Textbox),
				new PropertyMetadata(InputType.NoConstraint)
			);

		public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
				nameof(CornerRadius),
				typeof(CornerRadius),
				typeof(Textbox),
				new FrameworkPropertyMetadata(
					new CornerRadius(0),
					FrameworkPropertyMetadataOptions.AffectsRender
                )
            );

		// Placeholder (visual hint not implemented by default; bind with custom template)
		public static readonly DependencyProperty PlaceholderProperty =
			DependencyProperty.Register(
				nameof(Placeholder),
				typeof(string),
				typeof(Textbox),
				new PropertyMetadata("")
			);

		/// <summary>
		/// NaN by default means "no number"; it shows as empty text.
		/// </summary>
		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register(
				nameof(Value),
				typeof(double),
				typeof(Textbox),
				new FrameworkPropertyMetadata(
					double.NaN,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					OnValueChanged
				)
			);

		/// <summary>
		/// Min and Max are not applied when Value is set directly, only on typed text and spin
		/// steps.
		/// </summary>
		public static readonly DependencyProperty MaxProperty =
			DependencyProperty.Register(
				nameof(Max),
				typeof(double),
				typeof(Textbox),
				new PropertyMetadata(double.MaxValue)
			);

		public static readonly DependencyProperty MinProperty =
			DependencyProperty.Register(
				nameof(Min),
				typeof(double),
				typeof(Textbox),
				new PropertyMetadata(double.MinValue)
			);

		public static readonly DependencyProperty StepProperty =
			DependencyProperty.Register(
				nameof(Step),
				typeof(double),
				typeof(Textbox),
				new PropertyMetadata(1.0)
			);

		public static readonly DependencyProperty AllowDecimalProperty =
			DependencyProperty.Register(
				nameof(AllowDecimal),
				typeof(bool),
				typeof(Textbox),
				new PropertyMetadata(false)
			);

		public static readonly DependencyProperty ShowSpinButtonsProperty =
			DependencyProperty.Register(
				nameof(ShowSpinButtons),
				typeof(bool),
				typeof(Textbox),
				new PropertyMetadata(true)
			);


		// ============================
		// Internal state
		// ============================
		private readonly string _decimalSeparator;

		// Template parts
		private RepeatButton _btnUp;
		private RepeatButton _btnDown;

		// Guard against feedback loops when syncing Value <-> Text
		private bool _isUpdatingTextFromValue;
		private bool _isUpdatingValueFromText;

		// ============================
		// Value <-> Text synchronization
		// ============================
		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var tb = (Textbox)d;
			// Text changes already set Value; rewriting Text now would replace what the user is
			// typing.
			if (tb._isUpdatingValueFromText) return; // avoid loop
			tb.UpdateTextFromValue();
		}

		private void UpdateTextFromValue()
		{
			// Free-text mode never takes on Value.
			if (InputType == InputType.NoConstraint) return;

			try
			{
				_isUpdatingTextFromValue = true;

				if (double.IsNaN(Value))
				{
					// Empty text for NaN to allow validation/placeholder scenarios
					Text = string.Empty;
				}
				else
				{
					// Format based on AllowDecimal
					Text = AllowDecimal
						? Value.ToString("G", CultureInfo.CurrentCulture)
						: ((long)Math.Round(Value)).ToString(CultureInfo.CurrentCulture);
				}

				// Restore caret to end to avoid jumpiness
				CaretIndex = Text?.Length ?? 0;
			}
			finally
			{
				_isUpdatingTextFromValue = false;
			}
		}

		private void Textbox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// If the Text change was driven by Value change, skip (already synced)
			if (_isUpdatingTextFromValue) return;

			try
			{
				_isUpdatingValueFromText = true;

				// Blank or invalid text gives NaN, which the Value guard keeps from reaching Text.
				var txt = Text?.Trim() ?? string.Empty;

				// Treat empty as NaN, consumer can handle as validation error
				if (string.IsNullOrEmpty(txt))
				{
					Value = double.NaN;
					return;
				}

				// Parse using current culture semantics
				// Accept both integer/float regardless; constraint is enforced by filters already.
				if (double.TryParse(
					txt,
					NumberStyles.Number,
					CultureInfo.CurrentCulture,
					out var parsed))
				{
					// Enforce integer if not allowing decimal
					if (!AllowDecimal)
						parsed = Math.Truncate(parsed);

					// Clamp to min/max
					parsed = Math.Max(Min, Math.Min(Max, parsed));

					// Skips a needless set, and NaN never equals NaN, so an invalid value always
					// gets replaced.
					if (!parsed.Equals(Value))
						Value = parsed;
				}
				else
				{
					// Set to NaN to indicate invalid state
					Value = double.NaN;
				}
			}
			finally
			{
				_isUpdatingValueFromText = false;
			}
		}

		// ============================
		// Increment / Decrement
		// ============================
		private void Increase()
		{
			// Empty text counts as 0, so the first Up gives Step.
			var current = double.IsNaN(Value) ? 0 : Value;
			// Whole-number steps are at least 1; a Step of 0.4 still moves by 1.
			var step = AllowDecimal ? Step : Math.Max(1.0, Math.Round(Step));
			// Clamps only the upper limit; a value already below Min stays below it.
			var next = Math.Min(current + step, Max);

			// Enforce integer if needed
			if (!AllowDecimal) next = Math.Truncate(next);

			Value = next;
			// Value setter already redraws the text unless Value is unchanged; this covers that
			// case, e.g. pressing Up while at Max.
			UpdateTextFromValue();
		}

		private void Decrease()
		{
			var current = double.IsNaN(Value) ? 0 : Value;
			var step = AllowDecimal ? Step : Math.Max(1.0, Math.Round(Step));
			var next = Math.Max(current - step, Min);

			// Enforce integer if needed
			if (!AllowDecimal) next = Math.Truncate(next);

			Value = next;
			UpdateTextFromValue();
		}

		// ============================
		// Keyboard input basic handling
		// ============================
		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Up arrow
			if (this.InputType != InputType.NoConstraint)
			{
				if (e.Key == Key.Up)
				{
					Increase();

					e.Handled = true;
				}
				// Down arrow
				if (e.Key == Key.Down)
				{
					Decrease();

					e.Handled = true;
				}
			}

			// Space key bip noise suppression
			if (this.InputType != InputType.NoConstraint && e.Key == Key.Space) e.Handled = true;
		}

		// ============================
		// Input filtering
		// ============================

		private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (InputType == InputType.NoConstraint)
				return;

			var proposed = GetProposedText(e.Text);
			// Checks the whole text after the edit, not just the new characters.
			e.Handled = !IsTextValid(proposed);
		}

		// Handle pasting to prevent invalid content
		private void OnPaste(object sender, DataObjectPastingEventArgs e)
		{
			if (InputType == InputType.NoConstraint)
				return;

			if (e.DataObject.GetDataPresent(DataFormats.Text))
			{
				var pasteText = e.DataObject.GetData(DataFormats.Text) as string ?? string.Empty;
				var proposed = GetProposedText(pasteText);
				if (!IsTextValid(proposed))
					e.CancelCommand();
			}
			else
			{
				// Pastes that are not text are always refused.
				e.CancelCommand();
			}
		}

		// Build the proposed text after an input (accounting for selection replacement)
		private string GetProposedText(string insert)
		{
			var current = Text ?? string.Empty;
			var selectionStart = SelectionStart;
			var selectionLength = SelectionLength;

			// Replaces the current selection, the way typing and pasting both do.
			var newText = current.Substring(0, selectionStart)
						 + insert
						 + current.Substring(selectionStart + selectionLength);

			return newText;
		}

		private bool IsTextValid(string text)
		{
			// Empty is allowed (user may clear to type)
			if (string.IsNullOrEmpty(text)) return true;

			// Only the characters are checked, so a sign or group separator is refused even though
			// the parser would accept it.
			return InputType switch
			{
				InputType.WholeNumber => IsWholeNumber(text),
				InputType.Float => IsFloat(text),
				_ => false
			};
		}

		private bool IsWholeNumber(string text)
		{
			// Whole numbers accept digits only
			foreach (var c in text)
			{
				// char.IsDigit accepts Unicode digits from other scripts as well as 0-9.
				if (!char.IsDigit(c)) return false;
			}
			return true;
		}

		private bool IsFloat(string text)
		{
			if (string.IsNullOrEmpty(text)) return true;

			var sep = _decimalSeparator;

			// Count separators; allow a single decimal separator
			var sepCount = CountOccurrences(text, sep);
			if (sepCount > 1) return false;

			// Remove separator and ensure remaining are digits
			var withoutSep = text.Replace(sep, "");
			foreach (var c in withoutSep)
			{
				if (!char.IsDigit(c)) return false;
			}
			return true;
		}

		private static int CountOccurrences(string text, string sub)
		{
			// Guards against an empty separator, which would loop forever.
			if (string.IsNullOrEmpty(sub)) return 0;
			int count = 0;
			int idx = 0;
			while (true)
			{
				idx = text.IndexOf(sub, idx, StringComparison.Ordinal);
				if (idx == -1) break;
				count++;
				// Moves past the match so the next search starts beyond it.
				idx += sub.Length;
			}
			return count;
		}
	}
}
