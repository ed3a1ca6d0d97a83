/*
 * Slider subclass with its own set of dependency properties for a labelled slider with an input
 * box and a unit label; its default style is looked up by this type. Its range and value live in
 * SliderMinimumValue, SliderMaximumValue and SliderValue, which are separate registrations from
 * the inherited Minimum, Maximum and Value. Out-of-range values are reported through
 * IDataErrorInfo rather than rejected on set. A static helper writes a clamped value back when
 * SliderAvailability is true. Changing UnitLabelPosition moves the unit label by rewriting
 * UnitLabelRow and UnitLabelColumn.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework.Controls.CustomControls.NumericSlider
{
    /// <summary>
    /// IDataErrorInfo lets bindings that use this control as their source and validate on data
    /// errors show the range message produced by the indexer.
    /// </summary>
    public class NumericSlider : Slider,IDataErrorInfo
    {
        /// <summary>
        /// LabelStyle and SliderStyle are registered without metadata, so both start as null and no
        /// callback runs when they change.
        /// </summary>
        public static readonly DependencyProperty LabelStyleProperty = DependencyProperty.Register(
            "LabelStyle", typeof(Style), typeof(NumericSlider));

        public static readonly DependencyProperty LabelContentProperty = DependencyProperty.Register(
                    "LabelContent",
                    typeof(string),
                    typeof(NumericSlider));

        public static readonly DependencyProperty UnitLabelContentProperty = DependencyProperty.Register(
                    "UnitLabelContent",
                    typeof(string),
                    typeof(NumericSlider));

        public static readonly DependencyProperty SliderStyleProperty = DependencyProperty.Register(
              "SliderStyle", typeof(Style), typeof(NumericSlider), null);

        /// <summary>
        /// The bounds and the value are registered without metadata, so each defaults to 0.0 and
        /// runs no callback or coercion. An out-of-range SliderValue is stored as given and only
        /// reported by the indexer.
        /// </summary>
        public static readonly DependencyProperty SliderMinimumValueProperty = DependencyProperty.Register(
           "SliderMinimumValue",
           typeof(double),
           typeof(NumericSlider));

        public static readonly DependencyProperty SliderMaximumValueProperty = DependencyProperty.Register(
           "SliderMaximumValue",
           typeof(double),
           typeof(NumericSlider));

        public static readonly DependencyProperty SliderValueProperty = DependencyProperty.Register(
             "SliderValue",
             typeof(double),
             typeof(NumericSlider));

        public static readonly DependencyProperty SliderOrientationProperty = DependencyProperty.Register(
           "SliderOrientation",
           typeof(Orientation),
           typeof(NumericSlider));

        public static readonly DependencyProperty InputWidthProperty = DependencyProperty.Register(
            "InputWidth",
            typeof(GridLength),
            typeof(NumericSlider));

        /// <summary>
        /// Defaults to true; OnSliderValueChanged skips its clamping when this is false.
        /// </summary>
        public static readonly DependencyProperty SliderAvailabilityProperty = DependencyProperty.Register(
               "SliderAvailability",
               typeof(bool),
               typeof(NumericSlider), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to 1.0 rather than the double default of 0.
        /// </summary>
        public static readonly DependencyProperty SliderTicksProperty = DependencyProperty.Register(
            "SliderTicks",
            typeof(double),
            typeof(NumericSlider), new PropertyMetadata(1.0));

        /// <summary>
        /// Defaults to NoWrap.
        /// </summary>
        public static readonly DependencyProperty SliderNameWrappingProperty = DependencyProperty.Register(
            "SliderNameWrapping", typeof(TextWrapping), typeof(NumericSlider), new PropertyMetadata(TextWrapping.NoWrap));

        public static readonly DependencyProperty SliderNameWidthProperty = DependencyProperty.Register(
           "SliderNameWidth", typeof(double), typeof(NumericSlider));

        public static readonly DependencyProperty SliderHeightProperty = DependencyProperty.Register(
           "SliderHeight", typeof(double), typeof(NumericSlider));

        /// <summary>
        /// Defaults to GridLength.Auto.
        /// </summary>
        public static readonly DependencyProperty SliderNameHeightProperty = DependencyProperty.Register(
            "SliderNameHeight",
            typeof(GridLength),
            typeof(NumericSlider), new PropertyMetadata(GridLength.Auto));

        /// <summary>
        /// Defaults to Bottom. The callback runs only when the value changes, so the initial Bottom
        /// placement comes from the defaults of UnitLabelRow (1) and UnitLabelColumn (0), not from
        /// OnUnitLabelPositionChanged.
        /// </summary>
        public static readonly DependencyProperty UnitLabelPositionProperty = DependencyProperty.Register(
            "UnitLabelPosition",
            typeof(LabelPosition),
            typeof(NumericSlider),
            new FrameworkPropertyMetadata(LabelPosition.Bottom,
                           new PropertyChangedCallback(OnUnitLabelPositionChanged
                           )));

        /// <summary>
        /// OnUnitLabelPositionChanged writes this as a local value, and it can also be set
        /// directly. A later direct set wins until UnitLabelPosition changes again.
        /// </summary>
        public static readonly DependencyProperty UnitLabelColumnProperty = DependencyProperty.Register(
            "UnitLabelColumn",
            typeof(int),
            typeof(NumericSlider), new PropertyMetadata(0));

        public static readonly DependencyProperty UnitLabelRowProperty = DependencyProperty.Register(
           "UnitLabelRow",
           typeof(int),
           typeof(NumericSlider), new PropertyMetadata(1));

        public static readonly DependencyProperty SliderMiddleValueProperty = DependencyProperty.Register(
           "SliderMiddleValue",
           typeof(double),
           typeof(NumericSlider));

        public static readonly DependencyProperty IsUnitLabelProperty = DependencyProperty.Register(
         "IsUnitLabel",
         typeof(bool),
         typeof(NumericSlider));

        public static readonly DependencyProperty IsTextBoxFocusedProperty = DependencyProperty.Register("IsTextBoxFocused", typeof(bool), typeof(NumericSlider), new PropertyMetadata(false));


        /// <summary>
        /// Defaults to SliderType.Double.
        /// </summary>
        public static readonly DependencyProperty SliderValueTypeProperty = DependencyProperty.Register("SliderValueType", typeof(SliderType), typeof(NumericSlider),
          new FrameworkPropertyMetadata(SliderType.Double));

        /// <summary>
        /// Stored independently of SliderValue; nothing in this class converts between the two.
        /// </summary>
        public static readonly DependencyProperty SliderValueTextProperty = DependencyProperty.Register(
                 "SliderValueText",
                 typeof(string),
                 typeof(NumericSlider));


        /// <summary>
        /// AddOwner reuses the property registered on InputTextBox. Both classes share one
        /// DependencyProperty identifier and, unless overridden here, its metadata.
        /// </summary>
        public static readonly DependencyProperty InputTypeProperty = InputTextBox.InputTypeProperty.AddOwner(typeof(NumericSlider));

        //Property to control whether the levels can be modified
        public static readonly DependencyProperty EnableInputBoxProperty = DependencyProperty.Register(
           "EnableInputBox",
           typeof(bool),
           typeof(NumericSlider), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Points the default style key at NumericSlider so the theme style for this type supplies
        /// the visual tree. Without it the stock Slider template would be used, and it reads none
        /// of these properties.
        /// </summary>
        static NumericSlider()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericSlider),
                new FrameworkPropertyMetadata(typeof(NumericSlider)));
        }

        #region Converting Attributes
        /// <summary>
        /// These wrappers only forward to GetValue and SetValue. Styles and bindings bypass them,
        /// so any change logic belongs in a PropertyChangedCallback.
        /// </summary>
        public Style LabelStyle
        {
            get { return (Style)GetValue(LabelStyleProperty); }
            set { SetValue(LabelStyleProperty, value); }
        }

        public Style SliderStyle
        {
            get { return (Style)GetValue(SliderStyleProperty); }
            set { SetValue(SliderStyleProperty, value); }
        }

        public string LabelContent
        {
            get { return (string)GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }

        public string UnitLabelContent
        {
            get { return (string)GetValue(UnitLabelContentProperty); }
            set
            {
                SetValue(UnitLabelContentProperty, value);
            }
        }

        public double SliderMinimumValue
        {
            get { return (double)(GetValue(SliderMinimumValueProperty)); }
            set { SetValue(SliderMinimumValueProperty, value); }
        }

        public double SliderMaximumValue
        {
            get { return (double)(GetValue(SliderMaximumValueProperty)); }
            set { SetValue(SliderMaximumValueProperty, value); }
        }

        public double SliderValue
        {
            get { return (double)(GetValue(SliderValueProperty)); }
            set { SetValue(SliderValueProperty, value); } 
        }

        public Orientation SliderOrientation
        {
            get { return (Orientation)(GetValue(SliderOrientationProperty)); }
            set { SetValue(SliderOrientationProperty, value); }
        }

        public GridLength InputWidth
        {
            get { return (GridLength)GetValue(InputWidthProperty); }
            set { SetValue(InputWidthProperty, value); }
        }

        public bool SliderAvailability
        {
            get { return (bool)GetValue(SliderAvailabilityProperty); }
            set { SetValue(SliderAvailabilityProperty, value); }
        }

        public double SliderTicks
        {
            get { return (double)GetValue(SliderTicksProperty); }
            set { SetValue(SliderTicksProperty, value); }
        }

        public TextWrapping SliderNameWrapping
        {
            get { return (TextWrapping)GetValue(SliderNameWrappingProperty); }
            set { SetValue(SliderNameWrappingProperty, value); }
        }

        public double SliderNameWidth
        {
            get { return (double)GetValue(SliderNameWidthProperty); }
            set { SetValue(SliderNameWidthProperty, value); }
        }

        public double SliderHeight
        {
            get { return (double)GetValue(SliderHeightProperty); }
            set { SetValue(SliderHeightProperty, value); }
        }

        public GridLength SliderNameHeight
        {
            get { return (GridLength)GetValue(SliderNameHeightProperty); }
            set { SetValue(SliderNameHeightProperty, value); }
        }

        public LabelPosition UnitLabelPosition
        {
            get { return (LabelPosition)GetValue(UnitLabelPositionProperty); }
            set { SetValue(UnitLabelPositionProperty, value); }
        }

        public int UnitLabelColumn
        {
            get { return (int)GetValue(UnitLabelColumnProperty); }
            set { SetValue(UnitLabelColumnProperty, value); }
        }

        public int UnitLabelRow
        {
            get { return (int)GetValue(UnitLabelRowProperty); }
            set { SetValue(UnitLabelRowProperty, value); }
        }

        public double SliderMiddleValue
        {
            get { return (double)GetValue(SliderMiddleValueProperty); }
            set { SetValue(SliderMiddleValueProperty, value); }
        }

        public bool IsUnitLabel
        {
            get { return (bool)GetValue(IsUnitLabelProperty); }
            set { SetValue(IsUnitLabelProperty, value); }
        }

        public bool IsTextBoxFocused
        {
            get { return (bool)GetValue(IsTextBoxFocusedProperty); }
            set { SetValue(IsTextBoxFocusedProperty, value); }
        }
        public SliderType SliderValueType
        {
            get { return (SliderType)GetValue(SliderValueTypeProperty); }
            set { SetValue(SliderValueTypeProperty, value); }
        }

        public string SliderValueText
        {
            get { return (string)GetValue(SliderValueTextProperty); }
            set { SetValue(SliderValueTextProperty, value); }
        }

        public Input InputType
        {
            get { return (Input)GetValue(InputTypeProperty); }
            set { SetValue(InputTypeProperty, value); }
        }

        public bool EnableInputBox
        {
            get { return (bool)GetValue(EnableInputBoxProperty); }
            set { SetValue(EnableInputBoxProperty, value); }
        }

        #endregion Converting Attributes

        #region Error Handling

        /// <summary>
        /// Always empty, so no object-level error is reported; errors come only from the
        /// per-property indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return string.Empty;
            }
        }

        // Error handling on NumericSlider by implementing IDataErrorInfo return error messages.
        public string this[string columnName]
        {
            // Only the SliderValue name is checked; any other property name yields null, meaning
            // no error.
            get
            {
                if (columnName == nameof(SliderValue))
                {
                    // Bounds are inclusive: with min 0 and max 100, a value of 100 passes and
                    // 100.5 returns the message. With both bounds at their 0.0 default, any
                    // nonzero value is reported.
                    if (SliderValue < SliderMinimumValue || SliderValue > SliderMaximumValue)
                        return "Value must be between the range";
                }
                return null;
            }
        }

        #endregion Error Handling
        //Event signifying the change of the Value property based on the inputTextbox/slider state change         
        private static void OnSliderValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericSlider slider = (NumericSlider)d;
            // A new value that is not a boxed double, such as null, is treated as 0.0.
            double _value = (e.NewValue is double val) ? val : 0.0;
            double _minimum = slider.SliderMinimumValue;
            double _maximum = slider.SliderMaximumValue;
            bool _enable = slider.SliderAvailability;

            // When SliderAvailability is false, nothing is written back.
            if (_enable)
            {
                // Example with min 0 and max 10: a new value of -3 writes 0, 12 writes 10, and 7
                // writes 7 unchanged.
                if (_value < _minimum)
                    slider.SliderValue = _minimum;
                else if (_value > _maximum)
                    slider.SliderValue = _maximum;
                else
                    slider.SliderValue = _value;
            }
        }

        /// <summary>
        /// Unit Label position detemining method for external users
        /// </summary>
        public enum LabelPosition
        {
            Bottom,
            /// <summary>
            /// Top and Left have no case in OnUnitLabelPositionChanged, so selecting them leaves
            /// UnitLabelRow and UnitLabelColumn at their previous values.
            /// </summary>
            Top,
            Left,
            Right
        }
        /// <summary>
        /// Values for SliderValueType, which defaults to Double.
        /// </summary>
        public enum SliderType
        {
            String,
            Double
        }

        /// <summary>
        /// Maps the new position to a grid cell for the unit label: Right gives row 0, column 1,
        /// and Bottom gives row 1, column 0.
        /// </summary>
        private static void OnUnitLabelPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericSlider numericslider = (NumericSlider)d;

            // The type pattern skips null or a non-LabelPosition value instead of throwing on an
            // unboxing cast.
            if (e.NewValue is LabelPosition CurrentPosition)
            {
                switch (CurrentPosition)
                {
                    case LabelPosition.Right:
                        {
                            numericslider.UnitLabelRow = 0;
                            numericslider.UnitLabelColumn = 1;
                            break;
                        }
                    case LabelPosition.Bottom:
                        {
                            numericslider.UnitLabelRow = 1;
                            numericslider.UnitLabelColumn = 0;
                            break;
                        }
                }
            }
        }

    }
}
