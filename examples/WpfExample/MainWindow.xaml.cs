/*
 * Builds a ChartControl with one X and one Y axis, each looked up by its name, and two series of
 * 500 points computed over x = 0, 0.1, …, 49.9. The handlers named in the window's markup forward
 * changes to the line width, the mouse tool, the zoom reset and the About button to the chart.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Fenlato.UI.Framework;
using Fenlato.UIUtilities.Chart;
using Fenlato.UIUtilities.OpenGL.DotNet;

namespace WpfExample
{
    /// <summary>
    /// A ChartControl with two axes and two computed series, and a few controls of the library
    /// wired to it.
    /// </summary>
    public partial class MainWindow : ChromeWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            // The selector's items come from the MouseToolType members, and its numeric Value
            // holds the selected member's integer value as a double.
            mouseTool.ItemsType = typeof(MouseToolType);
            mouseTool.Value = (double)MouseToolType.Zoom;

            chart.AddXAxis(new Axis { AxisName = "time", Location = AxisLocation.Bottom, Unit = "ms", ShowUnitBar = true });
            chart.AddYAxis(new Axis { AxisName = "level", Location = AxisLocation.Left, Unit = "mV", ShowUnitBar = true });

            double[] xs = Enumerable.Range(0, 500).Select(i => i * 0.1).ToArray();
            // The last two arguments must equal the AxisName values given just above, "time" and
            // "level".
            chart.AddSeries("sine", NetPlotType.Line, Colors.SteelBlue, xs, xs.Select(x => 400 * Math.Sin(x)).ToArray(), "time", "level");
            chart.AddSeries("damped", NetPlotType.All, Colors.OrangeRed, xs, xs.Select(x => 400 * Math.Exp(-x / 15) * Math.Cos(2 * x)).ToArray(), "time", "level");
        }

        private void LineWidth_ValueChanged(object source, ValueChangedEventArgs e)
        {
            // A NaN value leaves the line width as it was.
            if (!double.IsNaN(e.NewValue))
            {
                chart.LineWidth = e.NewValue;
                // Setting LineWidth alone does not repaint; Redraw takes the plot area size, with
                // any fraction cut off by the uint cast.
                chart.Redraw((uint)chart.PlotAreaWidth, (uint)chart.PlotAreaHeight);
            }
        }

        private void MouseTool_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Value is a double, so it is cast to int first and then to the enum, undoing the
            // conversion made in the constructor.
            chart.MouseTool = (MouseToolType)(int)e.SelectedItem.Item.Value;
        }

        private void ResetZoom_Click(object sender, RoutedEventArgs e)
        {
            chart.ResetZoom();
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            Fenlato.UI.Framework.MessageBox.Show("About", "A chart drawn through the renderer, with the controls library.", null, IconType.Info, this);
        }
    }
}
