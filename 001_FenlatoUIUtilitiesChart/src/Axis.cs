using System.Windows;
using System.Windows.Media;

namespace Fenlato.UIUtilities.Chart
{
    /// <summary>
    /// The model of one axis: its name (the key the SetX.../SetY... methods look up), where it
    /// sits, its fixed range (NaN when not fixed), its unit and how its labels look.
    /// </summary>
    public class Axis
    {
        public string AxisName { get; set; } = string.Empty;
        public AxisLocation Location { get; set; } = AxisLocation.Bottom;
        public double MinValue { get; set; } = double.NaN;
        public double MaxValue { get; set; } = double.NaN;
        public string Unit { get; set; } = string.Empty;
        public bool ShowUnitBar { get; set; }
        public VerticalAlignment UnitVerticalAlignment { get; set; } = VerticalAlignment.Center;
        public HorizontalAlignment UnitHorizontalAlignment { get; set; } = HorizontalAlignment.Center;
        public double FontSize { get; set; } = 12;
        public FontStyle FontStyle { get; set; } = FontStyles.Normal;
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public FontFamily FontFamily { get; set; }
        public Brush Color { get; set; } = Brushes.Black;
        public IAxisLabelProvider LabelProvider { get; set; }
    }
}
