/*
 * Declares what a chart host offers: registering X and Y axes, with or without a label provider,
 * then creating series that refer to those axes by name. InitSeries takes no data, while AddSeries
 * carries the X and Y arrays. After that, each series is addressed by its name for removal,
 * visibility, color and point or line styling.
 */
using Fenlato.UIUtilities.OpenGL.DotNet;
using System.Threading.Tasks;
using System.Windows.Media;

namespace Fenlato.UIUtilities.Chart
{
	public interface IChartController
	{

		void AddXAxis(Axis axis);
		void AddXAxis(Axis axis, AxisLabelProvider axisLabelProvider);

		void AddYAxis(Axis axis);
		void AddYAxis(Axis axis, AxisLabelProvider axisLabelProvider);


		void InitSeries(
			string seriesName,
			NetPlotType plotType,
			Color color,
			string xAxisName,
			string yAxisName);

		void AddSeries(
			string seriesName,
			NetPlotType plotType,
			Color color,
			float[] xs,
			float[] ys,
			string xAxisName,
			string yAxisName);

		void RemoveSeries(string seriesName);

		void SetSeriesVisibility(string seriesName, bool visible);

		void SetSeriesColor(string seriesName, Color color);


		void SetPointSize(string seriesName, double size);


		void SetPointShape(string seriesName, PointShape shape);


		void SetLineWidth(string seriesName, double width);


		/// <summary>
		/// The flag lets a single redraw also reset the zoom. ResetZoom on its own returns a Task,
		/// so callers can await it.
		/// </summary>
		void Draw(bool resetZoom);

		void ClearGraph();

		Task ResetZoom();


		void SetXAxisVisibility(Axis axis, bool isVisible);
		void SetYAxisVisibility(Axis axis, bool isVisible);

		void SetXAxisData(Axis axis, double min, double max);

		void SetYAxisData(Axis axis, double min, double max);
	}
}
