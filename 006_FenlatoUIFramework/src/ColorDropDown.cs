/*
 * Declares a templated color picker control that has no behavior in code, so its default style's
 * template does all the work through bindings. It stores the chosen color as a SolidColorBrush, a
 * flag plus a width and height named for a popup, and four brushes for the template to use. All of
 * these are dependency properties registered once in the static constructor. Each CLR property
 * only wraps GetValue/SetValue on its field, so styles, bindings and code all read and write the
 * same stored value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace Fenlato.UI.Framework
{
  public class ColorDropDown : Control
  {

    /// <summary>
    /// Runs once before the first instance is created. It fills every static property field below
    /// and points the default style lookup at this type, so a theme style keyed to ColorDropDown
    /// supplies the template.
    /// </summary>
    static ColorDropDown()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorDropDown), new FrameworkPropertyMetadata(typeof(ColorDropDown)));

      // Registered without metadata, so Color reads as null until a binding, style or code sets
      // it.
      ColorProperty=DependencyProperty.Register("Color", typeof(SolidColorBrush), typeof(ColorDropDown));
      // No metadata here either, so PopupVisible starts at false, the default for bool.
      PopupVisibleProperty = DependencyProperty.Register("PopupVisible", typeof(bool), typeof(ColorDropDown));
      // The popup size defaults to 225 wide by 250 high, and the same defaults are used by
      // NumericCollectionEditorCB.
      PopupWidthProperty = DependencyProperty.Register("PopupWidth", typeof(double), typeof(ColorDropDown), new PropertyMetadata(225d));
      PopupHeightProperty = DependencyProperty.Register("PopupHeight", typeof(double), typeof(ColorDropDown), new PropertyMetadata(250d));
      // These four brushes have no defaults and stay null until a style or binding provides them.
      ColorDropDownForeBrushProperty = DependencyProperty.Register("ColorDropDownForeBrush", typeof(Brush), typeof(ColorDropDown));
      ColorDropDownBackgroundBrushProperty = DependencyProperty.Register("ColorDropDownBackgroundBrush", typeof(Brush), typeof(ColorDropDown));
      ColorDropDownBordersBrushProperty = DependencyProperty.Register("ColorDropDownBordersBrush", typeof(Brush), typeof(ColorDropDown));
      ColorDropDownColorEditBackgroundBrushProperty = DependencyProperty.Register("ColorDropDownColorEditBackgroundBrush", typeof(Brush), typeof(ColorDropDown));
    }

    /// <summary>
    /// These stay null until the static constructor assigns them, and each wrapper property below
    /// goes through one of them.
    /// </summary>
    public static DependencyProperty PopupVisibleProperty;
    public static DependencyProperty PopupWidthProperty;
    public static DependencyProperty PopupHeightProperty;
    public static DependencyProperty ColorProperty;
    public static DependencyProperty ColorDropDownForeBrushProperty;
    public static DependencyProperty ColorDropDownBackgroundBrushProperty;
    public static DependencyProperty ColorDropDownBordersBrushProperty;
    public static DependencyProperty ColorDropDownColorEditBackgroundBrushProperty;

    /// <summary>
    /// No named template parts are looked up, so the template does not need any specific elements
    /// for this control to work.
    /// </summary>
    public override void OnApplyTemplate()
    {
    }

    /// <summary>
    /// Set the brush itself to change the color, because editing the Color of the returned brush
    /// does not go through SetValue.
    /// </summary>
    public SolidColorBrush Color
    {
      get { return (SolidColorBrush)GetValue(ColorProperty); }
      set { SetValue(ColorProperty, value); }

    }

    public bool PopupVisible
    {
      get { return (bool)GetValue(PopupVisibleProperty); }
      set { SetValue(PopupVisibleProperty, value); }
    }

    public double PopupWidth
    {
      get { return (double)GetValue(PopupWidthProperty); }
      set { SetValue(PopupWidthProperty, value); }
    }

    public double PopupHeight
    {
      get { return (double)GetValue(PopupHeightProperty); }
      set { SetValue(PopupHeightProperty, value); }
    }

    public Brush ColorDropDownForeBrush
    {
      get { return (Brush)GetValue(ColorDropDownForeBrushProperty); }
      set { SetValue(ColorDropDownForeBrushProperty, value); }
    }

    public Brush ColorDropDownBackgroundBrush
    {
      get { return (Brush)GetValue(ColorDropDownBackgroundBrushProperty); }
      set { SetValue(ColorDropDownBackgroundBrushProperty, value); }
    }

    public Brush ColorDropDownBordersBrush
    {
      get { return (Brush)GetValue(ColorDropDownBordersBrushProperty); }
      set { SetValue(ColorDropDownBordersBrushProperty, value); }
    }

    public Brush ColorDropDownColorEditBackgroundBrush
    {
      get { return (Brush)GetValue(ColorDropDownColorEditBackgroundBrushProperty); }
      set { SetValue(ColorDropDownColorEditBackgroundBrushProperty, value); }
    }
  }

}
