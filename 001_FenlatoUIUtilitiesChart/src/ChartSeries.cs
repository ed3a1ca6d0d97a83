/*
 * Holds the data and display settings of one chart series and reports every change through
 * INotifyPropertyChanged, so a bound view or controller can redraw. Each setter stores the new
 * value and then raises PropertyChanged with the property's name. Most setters skip the event when
 * the new value equals the stored one.
 */
using Fenlato.UIUtilities.OpenGL.DotNet;
using System.ComponentModel;
using System.Windows.Media;

namespace Fenlato.UIUtilities.Chart
{
	public class ChartSeries : INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		private string _seriesName = string.Empty;
		public string SeriesName 
		{
			get 
			{ 
				return _seriesName; 
			}
			set 
			{
				if (_seriesName != value)
				{
					_seriesName = value;
					OnPropertyChanged(nameof(SeriesName));
				}
			}
		}

		private NetPlotType _plotType = NetPlotType.All;
		public NetPlotType PlotType
		{
			get
			{
				return _plotType;
			}
			set
			{
				if (_plotType != value)
				{
					_plotType = value;
					OnPropertyChanged(nameof(PlotType));
				}
			}
		}

		private Color _color = Colors.White;
		public Color Color
		{
			get
			{
				return _color;
			}
			set
			{
				if (_color != value)
				{
					_color = value;
					OnPropertyChanged(nameof(Color));
				}
			}
		}
		private float[] _xData;
		public float[] XData
		{
			get
			{
				return _xData;
			}
			// Unlike the other setters, XData and YData raise the event on every assignment.
			// Arrays are compared by reference, so assigning the same array again after changing
			// its contents still notifies listeners.
			set
			{
				_xData = value;
				OnPropertyChanged(nameof(XData));
			}
		}

		private float[] _yData;
		public float[] YData
		{
			get
			{
				return _yData;
			}
			set
			{
				_yData = value;
				OnPropertyChanged(nameof(YData));
			}
		}

		private string _xAxisName = string.Empty;
		public string XAxisName
		{
			get
			{
				return _xAxisName;
			}
			set
			{
				if (_xAxisName != value)
				{
					_xAxisName = value;
					OnPropertyChanged(nameof(XAxisName));
				}
			}
		}

		private string _yAxisName = string.Empty;
		public string YAxisName
		{
			get
			{
				return _yAxisName;
			}
			set
			{
				if (_yAxisName != value)
				{
					_yAxisName = value;
					OnPropertyChanged(nameof(YAxisName));
				}
			}
		}

		/// <summary>
		/// A new series starts visible, white, with line width 1 and point size 2, drawn as
		/// circles.
		/// </summary>
		private bool _isVisible = true;
		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}
			set
			{
				if (_isVisible != value)
				{
					_isVisible = value;
					OnPropertyChanged(nameof(IsVisible));
				}
			}
		}

		/// <summary>
		/// Width and size are doubles compared with !=, so only an exactly equal value suppresses
		/// the event.
		/// </summary>
		private double _lineWidth = 1;
		public double LineWidth
		{
			get
			{
				return _lineWidth;
			}
			set
			{
				if (_lineWidth != value)
				{
					_lineWidth = value;
					OnPropertyChanged(nameof(LineWidth));
				}
			}
		}

		private double _pointSize = 2;
		public double PointSize
		{
			get
			{
				return _pointSize;
			}
			set
			{
				if (_pointSize != value)
				{
					_pointSize = value;
					OnPropertyChanged(nameof(PointSize));
				}
			}
		}

		private PointShape _pointShape = PointShape.Circle;
		public PointShape PointShape
		{
			get
			{
				return _pointShape;
			}
			set
			{
				if (_pointShape != value)
				{
					_pointShape = value;
					OnPropertyChanged(nameof(PointShape));
				}
			}
		}

		/// <summary>
		/// The null-conditional call does nothing when no one has subscribed. Because the method is
		/// protected, derived classes can raise the event for their own properties.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

	}


}
