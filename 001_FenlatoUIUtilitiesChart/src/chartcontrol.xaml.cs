/*
 * Renders data series into a WPF chart by asking a graph wrapper for one byte layer for the
 * background and one per visible series, caching those layers in dictionaries keyed by series
 * name, and merging them into a Bgra32 bitmap that is published as GraphImage. Mouse handlers on
 * the plot border turn drags into rectangle zoom or pan and wheel steps into scaled zoom. The zoom
 * window of each series lives in its SeriesInfo, is held inside the union of the original data
 * ranges, and is pushed to the wrapper with SetZoom. After a range change the code updates the
 * zoom fields and calls SetZoom, rebuilds the layer cache with UpdateAllLayers, merges it with
 * RedrawLayers, pushes bounds to the axis controls with UpdateRange, and moves the markers when
 * they are shown. Axis models added through AddXAxis or AddYAxis become axis controls placed by
 * their location, and four draggable marker lines report Y and X values as strings.
 */
using Chart;
using Fenlato.UIUtilities.OpenGL.DotNet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace Fenlato.UIUtilities.Chart
{
    #region ChartControl

    /// <summary>
    /// Interaction logic for ChartControl.xaml
    /// </summary>
    public partial class ChartControl : UserControl, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds the visual tree first, because the MouseTool and MarkerVisible setters below
        /// touch named elements (border and the marker canvases) that exist only after
        /// InitializeComponent.
        /// </summary>
        public ChartControl()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control, so GraphImage, the marker label
            // strings and the marker thicknesses are found on the control itself.
            DataContext = this;
            // Subscribing here, before any axis is added, means every later AddXAxis or AddYAxis
            // call creates and places an axis control.
            _yAxisCollection.CollectionChanged += YAxisCollection_CollectionChanged;
            _xAxisCollection.CollectionChanged += XAxisCollection_CollectionChanged;
            // Runs the setter's cursor logic once so the plot starts with the cross cursor; the
            // flag reset loop does nothing yet because no series exists.
            MouseTool = MouseToolType.Zoom;
            // The wrapper starts at one by one pixel; every drawing path calls SetSize with the
            // DPI-scaled border size before it draws.
            graph = new GraphNetWrapper(1u, 1u);
            // Collapsed hides the four marker canvases and skips UpdateAllMarker, which would find
            // no visible series at this point anyway.
            MarkerVisible = Visibility.Collapsed;
        }

        #region Attributes

        /// <summary>
        /// No default is given, so the value stays null until a caller or a style sets a brush.
        /// </summary>
        public static DependencyProperty PlotBackColorProperty = DependencyProperty.Register("PlotBackColor", typeof(SolidColorBrush), typeof(ChartControl));

        /// <summary>
        /// The default Zoom matches what the constructor sets. A value set through SetValue, a
        /// binding or a style does not run the CLR setter, so the cursor and the drag flags only
        /// change when the MouseTool property is assigned in code.
        /// </summary>
        public static DependencyProperty MouseToolProperty = DependencyProperty.Register("MouseTool", typeof(MouseToolType), typeof(ChartControl), new PropertyMetadata(MouseToolType.Zoom));

        /// <summary>
        /// The metadata default is cast to float because a dependency property default must match
        /// the registered property type exactly.
        /// </summary>
        public static DependencyProperty PointSizeProperty = DependencyProperty.Register("PointSize", typeof(float), typeof(ChartControl), new PropertyMetadata((float)2));

        /// <summary>
        /// Dispose sets this to null, and the methods that check it for null then return without
        /// drawing.
        /// </summary>
        GraphNetWrapper graph;

        /// <summary>
        /// Series are never taken out of this list; removing or clearing only marks them invisible.
        /// The order of the visible entries is the order of the layers that DrawAllSeries returns
        /// and that RedrawLayers merges.
        /// </summary>
        List<SeriesInfo> _seriesInfos = new List<SeriesInfo>();

        /// <summary>
        /// Full-size layer cache keyed by series name plus the key "Background". RedrawLayers looks
        /// up every visible series here, so each visible series needs an entry before a merge.
        /// </summary>
        private Dictionary<string, byte[]> SeriesImage = new Dictionary<string, byte[]>();

        /// <summary>
        /// Same layout as SeriesImage but filled at a quarter of the border size; RedrawLayers
        /// reads it only when called with blurr set.
        /// </summary>
        private Dictionary<string, byte[]> SeriesImageBlurr = new Dictionary<string, byte[]>();

        private bool SeriesImageChanged = false;

        //Collection that holds all x and y axis
        ObservableCollection<Axis> _yAxisCollection = new ObservableCollection<Axis>();
        ObservableCollection<Axis> _xAxisCollection = new ObservableCollection<Axis>();


        //Collection that holds the graphic controls
        internal ObservableCollection<YAxisControl> _yAxes = new ObservableCollection<YAxisControl>();
        /// <summary>
        /// Axis controls in the order their models were added. UpdateRange gives every one of them
        /// the same bounds, and RedrawXAxis and RedrawYAxis place them again from these lists.
        /// </summary>
        internal ObservableCollection<XAxisControl> _xAxes = new ObservableCollection<XAxisControl>();

        public string graphName = "";

        #endregion Attributes

        #region Properties

        public SolidColorBrush PlotBackColor
        {
            get { return (SolidColorBrush)GetValue(PlotBackColorProperty); }
            set
            {
                SetValue(PlotBackColorProperty, value);
            }
        }

        /// <summary>
        /// Assigning a tool cancels any zoom or pan that is in progress and changes the cursor of
        /// the plot border.
        /// </summary>
        public MouseToolType MouseTool
        {
            get { return (MouseToolType)GetValue(MouseToolProperty); }
            set
            {
                SetValue(MouseToolProperty, value);

                // Clearing both flags on every series stops the next MouseMove or MouseUp from
                // continuing a drag started under the previous tool.
                foreach (var series in this._seriesInfos)
                {
                    series._zooming = false;
                    series._panning = false;
                }

                // Pan shows the hand cursor, Zoom the cross, and any other tool value the plain
                // arrow.
                if (value == MouseToolType.Pan)
                    border.Cursor = System.Windows.Input.Cursors.Hand;
                else if (value == MouseToolType.Zoom)
                    border.Cursor = System.Windows.Input.Cursors.Cross;
                else
                    border.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        #endregion Properties

        #region Custom Axis

        /// <summary>
        /// Set a labelprovider on the graph, only on the initial setup
        /// </summary>
        /// <param name="name">Name of the axis</param>
        /// <param name="axisLabelProvider">Labelprovider implementation</param>
        public void SetXUnitLabelProvider(string name, IAxisLabelProvider axisLabelProvider)
        {

            // Only the first axis control with a matching name changes; an unknown name is ignored
            // without error.
            XAxisControl existing = _xAxes.Where(n => n.AxisName == name).FirstOrDefault();
            if(existing !=null)
                existing.AxisModel.LabelProvider = axisLabelProvider;
        }
        /// <summary>
        /// Set a unit at runtime on the graph
        /// </summary>
        /// <param name="axisName">Name of the axis</param>
        /// <param name="unitName">Unit Name</param>
        public void SetXUnitLabelUnit(string axisName, string unitName)
        {

            // Same lookup as the label provider setter; the unit is written to the axis model and
            // no Refresh is called here, so the axis shows it on its next refresh.
            XAxisControl existing = _xAxes.Where(n => n.AxisName == axisName).FirstOrDefault();
            if (existing != null)
                existing.AxisModel.Unit = unitName;
        }
        /// <summary>
        /// Set if the unit should be displayed on the graph
        /// </summary>
        /// <param name="axisName">Name of the axis</param>
        /// <param name="value">value if should be displayed</param>
        public void SetXShowUnit(string axisName, bool value)
        {

            // Same first-match lookup; the flag goes to the axis model's ShowUnitBar.
            XAxisControl existing = _xAxes.Where(n => n.AxisName == axisName).FirstOrDefault();
            if (existing != null)
                existing.AxisModel.ShowUnitBar = value;
        }


        /// <summary>
        /// Set a labelprovider on the graph, only on the initial setup
        /// </summary>
        /// <param name="name">Name of the axis</param>
        /// <param name="axisLabelProvider">Labelprovider implementation</param>
        public void SetYUnitLabelProvider(string name, IAxisLabelProvider axisLabelProvider)
        {

            // Y counterpart of SetXUnitLabelProvider, searching the Y axis controls by name; no
            // match leaves everything unchanged.
            YAxisControl existing = _yAxes.Where(n => n.AxisName == name).FirstOrDefault();
            if (existing != null)
                existing.AxisModel.LabelProvider = axisLabelProvider;
        }
        /// <summary>
        /// Set a unit at runtime on the graph
        /// </summary>
        /// <param name="axisName">Name of the axis</param>
        /// <param name="unitName">Unit Name</param>
        public void SetYUnitLabelUnit(string axisName, string unitName)
        {

            // Y counterpart of SetXUnitLabelUnit; no Refresh is called.
            YAxisControl existing = _yAxes.Where(n => n.AxisName == axisName).FirstOrDefault();
            if (existing != null)
                existing.AxisModel.Unit = unitName;
        }

        /// <summary>
        /// Set if the unit should be displayed on the graph
        /// </summary>
        /// <param name="axisName">Name of the axis</param>
        /// <param name="value">value if should be displayed</param>
        public void SetYShowUnit(string axisName, bool value)
        {

            // Y counterpart of SetXShowUnit; the first Y axis with this name gets the flag.
            YAxisControl existing = _yAxes.Where(n => n.AxisName == axisName).FirstOrDefault();
            if (existing != null)
                existing.AxisModel.ShowUnitBar = value;
        }

        #endregion Custom Axis

        #region Events

        /// <summary>
        /// Starts a zoom rectangle or a pan. Every series stores the same press point, so later
        /// handlers can read the drag state from any of them.
        /// </summary>
        private void border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (graph == null)
                return;

            // Marks the press handled so it does not bubble to parent elements.
            e.Handled = true;

            foreach (var series in this._seriesInfos)
            {
                series._initialZoomX = e.GetPosition(border).X;
                series._initialZoomY = e.GetPosition(border).Y;

                // The press point is clamped into the border, so a press on its edge still yields
                // coordinates between zero and the border size.
                if (series._initialZoomX < 0) series._initialZoomX = 0;
                if (series._initialZoomX > border.ActualWidth) series._initialZoomX = border.ActualWidth;
                if (series._initialZoomY < 0) series._initialZoomY = 0;
                if (series._initialZoomY > border.ActualHeight) series._initialZoomY = border.ActualHeight;

                // Start and end begin equal, which gives a zero-size rectangle until MouseMove
                // extends it.
                series._startZoomX = series._initialZoomX;
                series._endZoomX = series._initialZoomX;

                series._startZoomY = series._initialZoomY;
                series._endZoomY = series._initialZoomY;

                // Zoom applies only while neither Ctrl key is held; holding Ctrl turns a press
                // under the Zoom tool into a pan.
                if ((MouseTool == MouseToolType.Zoom) && (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    // Capturing the mouse keeps MouseMove and MouseUp coming to the border while
                    // the pointer leaves it during the drag.
                    Mouse.Capture(border);
                    // The margins measure from the four sides. For a 400 by 300 border and a press
                    // at (100, 50) they are (100, 50, 300, 250), a box of zero width and height at
                    // the press point.
                    Thickness dr = new Thickness(series._initialZoomX, series._initialZoomY, border.ActualWidth - series._initialZoomX, border.ActualHeight - series._initialZoomY);
                    zoomBox.Margin = dr;
                    zoomBox.Visibility = Visibility.Visible;
                    series._zooming = true; ;
                }
                else if ((MouseTool == MouseToolType.Pan) || (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    Mouse.Capture(border);
                    series._panning = true;
                }


            }

        }

        /// <summary>
        /// Finishes a drag. A zoom drag becomes a new data window for each visible series; a pan
        /// has already been applied during the moves. Afterwards all layers are rendered at full
        /// size, because pan moves only draw a quarter-size preview.
        /// </summary>
        private void border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (graph == null)
                return;

            Mouse.Capture(null);
            // The infinities are placeholders; GetMinMax overwrites them before UpdateRange reads
            // them.
            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;

            double minXOrigin = double.PositiveInfinity;
            double maxXOrigin = double.NegativeInfinity;
            double minYOrigin = double.PositiveInfinity;
            double maxYOrigin = double.NegativeInfinity;

            // The union of the original data ranges of the visible series is the limit no zoom
            // window may pass.
            GetMinMaxOrigin(ref minXOrigin, ref maxXOrigin, ref minYOrigin, ref maxYOrigin);

            // ToList takes a snapshot of the visible series before the loop begins.
            foreach (var series in this._seriesInfos.Where(s=> s.IsVisible).ToList())
            {
                if (series._zooming)
                {

                    // A click without a drag ends the zoom with nothing to zoom into.
                    if ((series._endZoomX == series._startZoomX) || (series._endZoomY == series._startZoomY))
                    {
                        zoomBox.Visibility = Visibility.Hidden;
                        series._zooming = false;
                        continue;
                    }

                    //Invert screen coord.
                    series._endZoomY = (int)border.ActualHeight - series._endZoomY;
                    series._startZoomY = (int)border.ActualHeight - series._startZoomY;
                    var temp = series._endZoomY;
                    series._endZoomY = series._startZoomY;
                    series._startZoomY = temp;

                    // The current window is copied before the new one is written, because the new
                    // minimum and maximum are both computed from the old minimum and span.
                    double currentZoomedDataMinX = series.ZoomedDataMinX;
                    double currentZoomedDataMaxX = series.ZoomedDataMaxX;
                    double currentZoomedDataDeltaX = series.ZoomedDataDeltaX;

                    double currentZoomedDataMinY = series.ZoomedDataMinY;
                    double currentZoomedDataMaxY = series.ZoomedDataMaxY;
                    double currentZoomedDataDeltaY = series.ZoomedDataDeltaY;

                    // Pixels map linearly into the current window. With width 400 and an X window
                    // of 0 to 100, a drag from 100 px to 300 px gives a new window of 25 to 75.
                    series.ZoomedDataMinX = series._startZoomX * currentZoomedDataDeltaX / border.ActualWidth + currentZoomedDataMinX;
                    series.ZoomedDataMaxX = series._endZoomX * currentZoomedDataDeltaX / border.ActualWidth + currentZoomedDataMinX;

                    series.ZoomedDataMinY = series._startZoomY * currentZoomedDataDeltaY / border.ActualHeight + currentZoomedDataMinY;
                    series.ZoomedDataMaxY = series._endZoomY * currentZoomedDataDeltaY / border.ActualHeight + currentZoomedDataMinY;


                    // Each end is held inside the original data union, so a zoom never shows space
                    // beyond all of the data.
                    if (series.ZoomedDataMinX < minXOrigin)
                        series.ZoomedDataMinX = minXOrigin;
                    if (series.ZoomedDataMaxX > maxXOrigin)
                        series.ZoomedDataMaxX = maxXOrigin;
                    if (series.ZoomedDataMinY < minYOrigin)
                        series.ZoomedDataMinY = minYOrigin;
                    if (series.ZoomedDataMaxY > maxYOrigin)
                        series.ZoomedDataMaxY = maxYOrigin;

                    // Spans are recomputed after clamping; pan and wheel zoom depend on the span
                    // equalling maximum minus minimum.
                    series.ZoomedDataDeltaX = series.ZoomedDataMaxX - series.ZoomedDataMinX;
                    series.ZoomedDataDeltaY = series.ZoomedDataMaxY - series.ZoomedDataMinY;

                    // Pushes the new window of this series to the wrapper, which draws each series
                    // with its own zoom.
                    graph.SetZoom(series.SeriesName, series.ZoomedDataMinX, series.ZoomedDataMinY, series.ZoomedDataMaxX, series.ZoomedDataMaxY,
                        series.ZoomedDataDeltaX, series.ZoomedDataDeltaY);

                    zoomBox.Visibility = Visibility.Hidden;
                    series._zooming = false;
                }
                else if (series._panning)
                {
                    series._panning = false;
                }
            }
            // Full-size layers replace the quarter-size preview drawn while panning, and the
            // merged image is published again.
            this.SeriesImageChanged = true;
            UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            // The axes get the union of the zoomed windows of the visible series, so they agree
            // with what is drawn.
            GetMinMax(ref minX, ref maxX, ref minY, ref maxY);
            UpdateRange(minX, maxX, minY, maxY);
            if (MarkerVisible == Visibility.Visible)
                UpdateAllMarker();
        }

        /// <summary>
        /// Set the visibility of a series
        /// </summary>
        /// <param name="seriesName">Series name</param>
        /// <param name="visible">Value true of false</param>
        public void SetSeriesVisibility(string seriesName, bool visible)
        {
            // Does not draw. RedrawLayers reads a cached layer for every visible series, so a
            // series made visible here needs a layer from UpdateAllLayers or AddSeriesLayer before
            // the next merge.
            if (graph == null)
                return;

            // The wrapper gets the name even when no SeriesInfo matches it; only the local flag
            // depends on finding the series.
            graph.SetSeriesVisibility(seriesName, visible);

            var series = _seriesInfos.Where(s => s.SeriesName == seriesName).FirstOrDefault();

            if (series != null)
                series.IsVisible = visible;
        }

        /// <summary>
        /// Sets an explicit border size; the resulting SizeChanged event renders the layers again
        /// once series exist.
        /// </summary>
        public void SetSize(double Width, double Height)
        {
            border.Width = Width;
            border.Height = Height;
        }

        /// <summary>
        /// Every X axis control receives the same X bounds and every Y axis control the same Y
        /// bounds, whatever axis name a series was added with.
        /// </summary>
        private void UpdateRange(double MinX, double MaxX, double MinY, double MaxY)
        {
            foreach (XAxisControl xAxis in _xAxes)
            {
                xAxis.SetBounds(MinX, MaxX);
                xAxis.Refresh();
            }

            foreach (YAxisControl yAxis in _yAxes)
            {
                yAxis.SetBounds(MinY, MaxY);
                yAxis.Refresh();
            }
        }

        /// <summary>
        /// Remove a series from the graph using the name
        /// </summary>
        /// <param name="seriesName"></param>
        public void RemoveSeries(string seriesName)
        {

            // Hides the series rather than deleting it: the wrapper and the SeriesInfo list keep
            // it, and the same name can be shown again. The name must match an added series,
            // otherwise si is null and the next assignment throws.
            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;

            graph.SetSeriesVisibility(seriesName, false);
            SeriesInfo si = _seriesInfos.Where(s => s.SeriesName == seriesName).FirstOrDefault();
            si.IsVisible = false;

            // The new range comes from the remaining visible series, each trimmed to the part of
            // its window that lies inside its own data.
            GetMinMaxAfterRemove(ref minX, ref maxX, ref minY, ref maxY);
            UpdateRange(minX, maxX, minY, maxY);


            // All series, hidden ones included, get the new window, so a series shown again later
            // starts with this range.
            foreach (var series in _seriesInfos)
            {
                series.ZoomedDataMinX = minX;
                series.ZoomedDataMaxX = maxX;
                series.ZoomedDataMinY = minY;
                series.ZoomedDataMaxY = maxY;
                series.ZoomedDataDeltaX = maxX - minX;
                series.ZoomedDataDeltaY = maxY - minY;
                graph.SetZoom(series.SeriesName, minX, minY, maxX, maxY, maxX - minX, maxY - minY);
            }


            UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);

        }
        /// <summary>
        /// Moves the zoom rectangle or pans the visible series while the left button is held. Only
        /// panning changes data windows here, and it draws a quarter-size preview with Redraw
        /// instead of updating the layer cache.
        /// </summary>
        private async void border_MouseMove(object sender, MouseEventArgs e)
        {


            if (graph == null)
                return;
            if (!(Mouse.DirectlyOver is System.Windows.Controls.Border))
                return;

            bool blurr = false;
            double mouseX = e.GetPosition(border).X;
            // The pointer Y is flipped so that it grows upward like data Y and can be combined
            // with the zoomed minimum.
            double mouseY = border.ActualHeight - e.GetPosition(border).Y;

            double originMinX = double.PositiveInfinity;
            double originMaxX = double.NegativeInfinity;
            double originMinY = double.PositiveInfinity;
            double originMaxY = double.NegativeInfinity;

            // Origin bounds limit how far a pan may move a window.
            GetMinMaxOrigin(ref originMinX, ref originMaxX, ref originMinY, ref originMaxY);

            double zoomedMinX = double.PositiveInfinity;
            double zoomedMaxX = double.NegativeInfinity;
            double zoomedMinY = double.PositiveInfinity;
            double zoomedMaxY = double.NegativeInfinity;

            // A move without the left button pressed changes nothing, even if a drag flag was left
            // set.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;


            foreach (var series in this._seriesInfos.Where(s => s.IsVisible).ToList())
            {
                double dataX = mouseX * series.ZoomedDataDeltaX / border.ActualWidth + series.ZoomedDataMinX;
                double dataY = mouseY * series.ZoomedDataDeltaY / border.ActualHeight + series.ZoomedDataMinY;

                if (series._zooming)
                {
                    if (e.LeftButton != MouseButtonState.Pressed)
                        return;

                    // The raw pointer position becomes the end point, while the press point stored
                    // in MouseDown stays fixed as the anchor.
                    series._endZoomX = e.GetPosition(border).X;
                    series._endZoomY = e.GetPosition(border).Y;
                    // The rectangle is normalized against the anchor so start is never greater
                    // than end. Pressing at x 200 and dragging to 120 gives start 120 and end 200.
                    if (series._endZoomX < series._initialZoomX)
                    {
                        series._startZoomX = series._endZoomX;
                        series._endZoomX = series._initialZoomX;
                    }
                    else
                    {
                        series._startZoomX = series._initialZoomX;
                    }
                    if (series._endZoomY < series._initialZoomY)
                    {
                        series._startZoomY = series._endZoomY;
                        series._endZoomY = series._initialZoomY;
                    }
                    else
                        series._startZoomY = series._initialZoomY;
                    // The ends are clamped into the border so the rectangle cannot leave the plot
                    // area.
                    if (series._startZoomX < 0)
                        series._startZoomX = 0;
                    if (series._endZoomX < 0)
                        series._endZoomX = 0;
                    if (series._endZoomX > border.ActualWidth)
                        series._endZoomX = border.ActualWidth;
                    if (series._startZoomY < 0)
                        series._startZoomY = 0;
                    if (series._endZoomY < 0)
                        series._endZoomY = 0;
                    if (series._endZoomY > border.ActualHeight)
                        series._endZoomY = border.ActualHeight;

                    // Right and bottom margins are measured from the far edges; with width 400,
                    // start 120 and end 200, the margins are 120 on the left and 200 on the right.
                    Thickness margins = new
                         Thickness(series._startZoomX, series._startZoomY,
                             border.ActualWidth - series._endZoomX, border.ActualHeight - series._endZoomY);
                    zoomBox.Margin = margins;

                }
                else if (series._panning)
                {
                    // _startZoomX holds the pointer X of the previous move, first the press point,
                    // so this is the motion since the last event. _startZoomY is kept in screen Y
                    // and is flipped here to match mouseY.
                    double deltaMouseX = mouseX - series._startZoomX;
                    double deltaMouseY = mouseY - (border.ActualHeight - series._startZoomY);

                    double currentZoomedDataMinX = series.ZoomedDataMinX;
                    double currentZoomedDataMaxX = series.ZoomedDataMaxX;
                    double currentZoomedDataDeltaX = series.ZoomedDataDeltaX;

                    double currentZoomedDataMinY = series.ZoomedDataMinY;
                    double currentZoomedDataMaxY = series.ZoomedDataMaxY;
                    double currentZoomedDataDeltaY = series.ZoomedDataDeltaY;


                    // Dragging right moves the window left in data terms. A 40 px drag on a 400 px
                    // border over a span of 100 lowers the minimum by 10.
                    series.ZoomedDataMinX -= deltaMouseX * currentZoomedDataDeltaX / border.ActualWidth;

                    // The window is clamped without changing its span: the low end is held at the
                    // origin minimum, the maximum follows as minimum plus span, and if that
                    // overshoots the origin maximum the whole window is moved back down from
                    // there.
                    if (series.ZoomedDataMinX < originMinX)
                        series.ZoomedDataMinX = originMinX;

                    series.ZoomedDataMaxX = series.ZoomedDataMinX + series.ZoomedDataDeltaX;

                    if (series.ZoomedDataMaxX > originMaxX)
                    {
                        series.ZoomedDataMaxX = originMaxX;
                        series.ZoomedDataMinX = originMaxX - series.ZoomedDataDeltaX;
                    }

                    // Y uses the same shift and clamp, with the flipped pointer so dragging up
                    // moves the window down in data.
                    series.ZoomedDataMinY -= deltaMouseY * series.ZoomedDataDeltaY / border.ActualHeight;

                    if (series.ZoomedDataMinY < originMinY)
                        series.ZoomedDataMinY = originMinY;

                    series.ZoomedDataMaxY = series.ZoomedDataMinY + series.ZoomedDataDeltaY;

                    if (series.ZoomedDataMaxY > originMaxY)
                    {
                        series.ZoomedDataMaxY = originMaxY;
                        series.ZoomedDataMinY = originMaxY - series.ZoomedDataDeltaY;
                    }


                    // The union of the panned windows feeds the axes after the loop.
                    zoomedMinX = Math.Min(zoomedMinX, series.ZoomedDataMinX);
                    zoomedMaxX = Math.Max(zoomedMaxX, series.ZoomedDataMaxX);
                    zoomedMinY = Math.Min(zoomedMinY, series.ZoomedDataMinY);
                    zoomedMaxY = Math.Max(zoomedMaxY, series.ZoomedDataMaxY);


                    graph.SetZoom(series.SeriesName, series.ZoomedDataMinX, series.ZoomedDataMinY, series.ZoomedDataMaxX, series.ZoomedDataMaxY,
                        series.ZoomedDataDeltaX, series.ZoomedDataDeltaY);

                    series._startZoomX = mouseX;
                    series._startZoomY = e.GetPosition(border).Y;

                    // Markers follow the moving window on every pan step.
                    if (MarkerVisible == Visibility.Visible)
                        UpdateAllMarker();

                    blurr = true;

                }

            }

            // The union stays infinite when no series was panned, so rectangle zoom moves skip the
            // redraw. Panning draws the whole graph at a quarter of the border size for speed;
            // MouseUp later renders full-size layers.
            if (zoomedMinX != double.PositiveInfinity)
            {
                UpdateRange(zoomedMinX, zoomedMaxX, zoomedMinY, zoomedMaxY);
                Redraw((uint)border.ActualWidth / 4, (uint)border.ActualHeight / 4);
            }

        }
        /// <summary>
        /// Set the color of a series on the fly
        /// </summary>
        /// <param name="name">Series name</param>
        /// <param name="color">Color</param>
        public void SetSeriesColor(string name, System.Windows.Media.Color color)
        {
            // Changing one color renders every layer again and merges, since the layers cache
            // pixels that already hold the old color.
            graph.SetSeriesColor(name, color);
            this.UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);

        }

        /// <summary>
        /// Zooms in or out around the pointer, so the data point under the pointer stays under it.
        /// </summary>
        private void GraphGrid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (graph == null)
                return;

            // A positive wheel delta shrinks the span to 1/1.2 of its size and a negative delta
            // grows it by 1.2, so one step each way returns to the same span.
            double scalingFactor = e.Delta > 0 ? 0.8333333333333334 : 1.2;

            double originMinX = double.PositiveInfinity;
            double originMaxX = double.NegativeInfinity;
            double originMinY = double.PositiveInfinity;
            double originMaxY = double.NegativeInfinity;

            GetMinMaxOrigin(ref originMinX, ref originMaxX, ref originMinY, ref originMaxY);

            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;

            // Wheel events whose position lies left of the border or below its bottom edge are
            // ignored.
            if (border.ActualHeight - e.GetPosition(border).Y < 0 || e.GetPosition(border).X < 0)
                return;

            foreach (var series in this._seriesInfos.Where(s => s.IsVisible).ToList())
            {
                // Keeps the data point under the pointer fixed. With width 400, window 0 to 100
                // and the pointer at 100 px, dataX is 25; zooming in gives span 83.33 and offset
                // 20.83, so the window becomes 4.17 to 87.5 and 25 is still 100 px from the left.
                double dataX = e.GetPosition(border).X * series.ZoomedDataDeltaX / border.ActualWidth + series.ZoomedDataMinX;

                double ZoomedDataDeltaXafter = series.ZoomedDataDeltaX * scalingFactor;
                double ZoomedDataDeltaXafterafter = e.GetPosition(border).X * ZoomedDataDeltaXafter / border.ActualWidth;

                double newZoomedDataMinX = dataX - ZoomedDataDeltaXafterafter;
                // Minimum and maximum are clamped one after the other, so zooming out near the
                // data edges trims the span. Zooming out at full view from 0 to 100 gives minimum
                // -5, clamped to 0, and maximum 120, clamped to 100, so the window stays
                // unchanged.
                if (newZoomedDataMinX < originMinX)
                    newZoomedDataMinX = originMinX;

                double newZoomedDataMaxX = newZoomedDataMinX + ZoomedDataDeltaXafter;
                if (newZoomedDataMaxX > originMaxX)
                    newZoomedDataMaxX = originMaxX;

                series.ZoomedDataMinX = newZoomedDataMinX;
                series.ZoomedDataMaxX = newZoomedDataMaxX;
                // The span is recomputed from the clamped ends, not taken from the scaled span.
                series.ZoomedDataDeltaX = series.ZoomedDataMaxX - series.ZoomedDataMinX;

                // Y follows the same steps, with the pointer flipped so it is measured from the
                // bottom.
                double dataY = (border.ActualHeight - e.GetPosition(border).Y) * series.ZoomedDataDeltaY / border.ActualHeight + series.ZoomedDataMinY;

                double ZoomedDataDeltaYafter = series.ZoomedDataDeltaY * scalingFactor;
                double ZoomedDataDeltaYafterafter = (border.ActualHeight - e.GetPosition(border).Y) * ZoomedDataDeltaYafter / border.ActualHeight;

                double newZoomedDataMinY = dataY - ZoomedDataDeltaYafterafter;

                if (newZoomedDataMinY < originMinY)
                    newZoomedDataMinY = originMinY;

                double newZoomedDataMaxY = newZoomedDataMinY + ZoomedDataDeltaYafter;

                if (newZoomedDataMaxY > originMaxY)
                    newZoomedDataMaxY = originMaxY;

                series.ZoomedDataMinY = newZoomedDataMinY;
                series.ZoomedDataMaxY = newZoomedDataMaxY;
                series.ZoomedDataDeltaY = series.ZoomedDataMaxY - series.ZoomedDataMinY;

                graph.SetZoom(series.SeriesName, series.ZoomedDataMinX, series.ZoomedDataMinY, series.ZoomedDataMaxX, series.ZoomedDataMaxY,
                    series.ZoomedDataDeltaX, series.ZoomedDataDeltaY);
            }

            // Unlike panning, each wheel step renders full-size layers straight away.
            GetMinMax(ref minX, ref maxX, ref minY, ref maxY);
            UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            UpdateRange(minX, maxX, minY, maxY);
            if (MarkerVisible == Visibility.Visible)
                UpdateAllMarker();
        }

        /// <summary>
        /// Gives the wrapper the control's background color and builds the first full-size layer
        /// set and merged image.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            #region Init 

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }

            // Background must be a SolidColorBrush; any other brush fails this cast.
            graph.Background = ((SolidColorBrush)Background).Color;


            // Stores a background layer under the key "Background" so RedrawLayers can find it
            // even when no series exists yet.
            this.AddBackgroundLayer((uint)border.ActualWidth, (uint)border.ActualHeight);
          
           this.UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
          
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);

            #endregion Init

        }

        /// <summary>
        /// Renders again at the new border size. Only the first series' pan flag is checked, which
        /// is enough because MouseDown sets the same flags on every series.
        /// </summary>
        private void Border_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_seriesInfos.Count == 0)
                return;

            // IsLoaded excludes size changes during the first layout; the Loaded handler draws
            // then.
            if ((graph != null) && this.IsLoaded && !_seriesInfos.First()._panning)
            {
                UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
                RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
                if (MarkerVisible == Visibility.Visible)
                    UpdateAllMarker();
            }
        }

        #endregion Events
        /// <summary>
        /// Creates an axis control for each added axis model. Only Add actions are handled, and
        /// ObservableCollection.Add raises one event per item, so NewItems holds a single axis.
        /// </summary>
        private void XAxisCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                Axis axis = (Axis)e.NewItems[0];

                XAxisControl gridXAxis = new XAxisControl(axis);
                gridXAxis.AxisName = axis.AxisName;

                Grid axesGrid = null;
                // X axes placed at Right or Bottom go to the bottom grid and those at Left or Top
                // to the top grid.
                switch (axis.Location)
                {
                    case AxisLocation.Right:
                    case AxisLocation.Bottom:
                        axesGrid = xAxesGridBottom;
                        break;
                    case AxisLocation.Left:
                    case AxisLocation.Top:
                        axesGrid = xAxesGridTop;
                        break;

                }

                // Each X axis gets a new auto-sized row, so axes in one grid stack in the order
                // they were added.
                axesGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(20, GridUnitType.Auto) });
                gridXAxis.Margin = new Thickness(0);
                Grid.SetRow(gridXAxis, axesGrid.RowDefinitions.Count - 1);
                axesGrid.Children.Add(gridXAxis);
                _xAxes.Add(gridXAxis);



                // Preset bounds apply only when the model gives both minimum and maximum;
                // otherwise the axis waits for the next UpdateRange.
                if (!double.IsNaN(axis.MinValue) && !double.IsNaN(axis.MaxValue))
                    gridXAxis.SetBounds(axis.MinValue, axis.MaxValue);
            }
        }
        /// <summary>
        /// Y counterpart of the X handler: Right or Bottom goes to the right grid, Left or Top to
        /// the left grid, and each axis gets a new auto-sized column.
        /// </summary>
        private void YAxisCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                Axis axis = (Axis)e.NewItems[0];

                YAxisControl gridYAxis = new YAxisControl(axis);
                gridYAxis.AxisName = axis.AxisName;

                Grid axesGrid = null;
                switch (axis.Location)
                {
                    case AxisLocation.Right:
                    case AxisLocation.Bottom:
                        axesGrid = yAxesGridRight;
                        break;
                    case AxisLocation.Left:
                    case AxisLocation.Top:
                        axesGrid = yAxesGridLeft;
                        break;

                }

                axesGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Auto) });
                gridYAxis.Margin = new Thickness(0);
                Grid.SetColumn(gridYAxis, axesGrid.ColumnDefinitions.Count - 1);
                axesGrid.Children.Add(gridYAxis);
                _yAxes.Add(gridYAxis);



                if (!double.IsNaN(axis.MinValue) && !double.IsNaN(axis.MaxValue))
                    gridYAxis.SetBounds(axis.MinValue, axis.MaxValue);
            }
        }

        /// <summary>
        /// Puts every X axis control back into the grid that its model's current location selects,
        /// so a changed location moves the control, and refreshes it.
        /// </summary>
        private void RedrawXAxis()
        {
            xAxesGridBottom.Children.Clear();
            xAxesGridTop.Children.Clear();
            foreach (var xAxis in _xAxes)
            {
                Grid axesGrid = null;
                switch (xAxis.AxisModel.Location)
                {
                    case AxisLocation.Right:
                    case AxisLocation.Bottom:
                        axesGrid = xAxesGridBottom;
                        break;
                    case AxisLocation.Left:
                    case AxisLocation.Top:
                        axesGrid = xAxesGridTop;
                        break;

                }

                axesGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(20, GridUnitType.Auto) });
                xAxis.Margin = new Thickness(0);
                Grid.SetRow(xAxis, axesGrid.RowDefinitions.Count - 1);
                axesGrid.Children.Add(xAxis);

                xAxis.Refresh();
            }
        }

        /// <summary>
        /// Y counterpart of RedrawXAxis, placing controls in the right or left grid by column.
        /// </summary>
        private void RedrawYAxis()
        {
            yAxesGridRight.Children.Clear();
            yAxesGridLeft.Children.Clear();
            foreach (var yAxis in _yAxes)
            {
                Grid axesGrid = null;
                switch (yAxis.AxisModel.Location)
                {
                    case AxisLocation.Right:
                    case AxisLocation.Bottom:
                        axesGrid = yAxesGridRight;
                        break;
                    case AxisLocation.Left:
                    case AxisLocation.Top:
                        axesGrid = yAxesGridLeft;
                        break;

                }

                axesGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Auto) });
                yAxis.Margin = new Thickness(0);
                Grid.SetColumn(yAxis, axesGrid.ColumnDefinitions.Count - 1);
                axesGrid.Children.Add(yAxis);

                yAxis.Refresh();
            }
        }

        /// <summary>
        /// Update the main screen if anything changes at runtime
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void Redraw(uint width, uint height, bool regenerate = true)
        {
            if (graph == null)
                return;

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                // The size in device-independent units is scaled to pixels at the screen DPI; 400
                // units at 144 DPI become 600 pixels.
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }

            graph.SetSize(width, height);
            byte[] myArray = graph.Draw(regenerate);

            int pixelWidth = (int)width;
            int pixelHeight = (int)height;

            // A zero size returns before a bitmap is built, as WriteableBitmap needs a positive
            // width and height.
            if (pixelHeight == 0 || pixelWidth == 0)
                return;

            //Write Bytes to WriteableBitmap
            WriteableBitmap bitmap = new WriteableBitmap(pixelWidth, pixelHeight, dpiX, dpiY, PixelFormats.Bgra32, null);
            // The wrapper's bytes are read as Bgra32, four bytes per pixel, so each row is four
            // times the pixel width.
            bitmap.WritePixels(new Int32Rect(0, 0, pixelWidth, pixelHeight), myArray, 4 * pixelWidth, 0);
            // Freezing makes the bitmap read-only, which lets WPF use it without copying it again.
            bitmap.Freeze();


            this.GraphImage = bitmap;
            // GraphImage is a plain auto-property, so bindings learn of the new image only through
            // this event.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GraphImage"));
        }

        /// <summary>
        /// Write-only; sets the width of every series in the wrapper and does not draw, so the
        /// change shows on the next render.
        /// </summary>
        public double LineWidth
        {
            set
            {
                if (graph == null)
                    return;

                graph.SetLineWidthForAll(value);
            }
        }

        /// <summary>
        /// Set the linewidth of a speific series
        /// </summary>
        /// <param name="name">Name of the series as stated in AddSeries</param>
        /// <param name="value">Linewidth</param>
        public void SetLineWidth(string name, double value)
        {
            // Changes one series in the wrapper without drawing.
            if (graph == null)
                return;

            graph.SetLineWidth(name, value);
        }
        /// <summary>
        /// Merges the cached layers into the displayed bitmap without rendering any series. With
        /// blurr the size is quartered first and the quarter-size cache is read, which must have
        /// been filled at that same size.
        /// </summary>
        public void RedrawLayers(uint width, uint height, bool blurr = false)
        {
            if (graph == null || width == 0 || height == 0)
                return;

            if (blurr)
            {
                width = width / 4;
                height = height / 4;
            }   

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }


            int pixelWidth = (int)width;
            int pixelHeight = (int)height;

            // One slot per visible series plus slot zero for the background, matching the order
            // UpdateAllLayers stores them in.
            int cnt = this._seriesInfos.Where(s => s.IsVisible).Count();
            byte[][] myArrays = new byte[cnt + 1][];
            byte[] image = null;

            if (blurr)
            {
                myArrays[0] = SeriesImageBlurr["Background"];

                int cnt2 = 1;
                foreach (var series in this._seriesInfos.Where(s => s.IsVisible))
                {
                    myArrays[cnt2++] = SeriesImageBlurr[series.SeriesName];
                }
            }
            else
            {
                myArrays[0] = SeriesImage["Background"];

                int cnt2 = 1;
                foreach (var series in this._seriesInfos.Where(s => s.IsVisible))
                {
                    myArrays[cnt2++] = SeriesImage[series.SeriesName];
                }
            }
            // The merged array is expected to hold pixelHeight rows of pixelWidth Bgra32 pixels, the size the
            // bitmap is created with next.
            image = graph.GetMergedArray(myArrays, pixelHeight, pixelWidth);

            //Write Bytes to WriteableBitmap
            WriteableBitmap bitmap = new WriteableBitmap(pixelWidth, pixelHeight, dpiX, dpiY, PixelFormats.Bgra32, null);
            // The merged bytes are written as Bgra32 rows of four bytes per pixel, the same layout
            // Redraw uses.
            bitmap.WritePixels(new Int32Rect(0, 0, pixelWidth, pixelHeight), image, 4 * pixelWidth, 0);
            this.GraphImage = bitmap;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GraphImage"));
        }
        /// <summary>
        /// Sizes the wrapper to the DPI-scaled border and stores its background layer in the
        /// full-size cache. A series named "Background" would share this key.
        /// </summary>
        private void AddBackgroundLayer(uint width, uint height)
        {
            if (graph == null)
                return;

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }


            this.graph.SetSize(width, height);
            byte[] myArray = graph.GetBackgroundLayer();

            string name = "Background";

            if (SeriesImage.ContainsKey(name))
                SeriesImage[name] = myArray;
            else
                SeriesImage.Add(name, myArray);
        }


        /// <summary>
        /// Fills the quarter-size cache with a background layer at the size passed in, so a caller
        /// passes the already quartered border size to match UpdateAllBlurrLayer.
        /// </summary>
        private void AddBackgroundBlurrLayer(uint width, uint height)
        {
            if (graph == null)
                return;

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }


            this.graph.SetSize(width, height);
            byte[] myArray = graph.GetBackgroundLayer();

            string name = "Background";

            if (SeriesImageBlurr.ContainsKey(name))
                SeriesImageBlurr[name] = myArray;
            else
                SeriesImageBlurr.Add(name, myArray);
        }

        /// <summary>
        /// Rerender all layers of the graph
        /// </summary>
        private void UpdateAllBlurrLayer(uint width, uint height)
        {
            // The border size is quartered before DPI scaling; 400 by 300 at 96 DPI gives 100 by
            // 75 pixels.
            height /= 4;
            width /= 4;

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }


            //high speed rerendering

            graph.SetSize(width, height);
      
            // Asks for the background plus one layer per visible series. The result is read as the
            // background at index zero followed by the visible series in list order.
            var res = graph.DrawAllSeries(this._seriesInfos.Where(s => s.IsVisible).Select(s => s.SeriesName).Count() + 1, height, width);


            // Entries for series that are now hidden are left in the cache untouched; RedrawLayers
            // never reads them.
            SeriesImageBlurr["Background"] = res[0];

            int cnt = 1;
            foreach (var series in this._seriesInfos.Where(s => s.IsVisible).ToList())
            {
                if (SeriesImageBlurr.ContainsKey(series.SeriesName))
                    SeriesImageBlurr[series.SeriesName] = res[cnt++];
                else
                    SeriesImageBlurr.Add(series.SeriesName, res[cnt++]);

            }
        }

        /// <summary>
        /// Rerender all layers of the graph
        /// </summary>
        private void UpdateAllLayers(uint width, uint height)
        {
            // Renders the background and every visible series at the DPI-scaled size in one
            // wrapper call and replaces the full-size cache entries. A zero size returns before
            // the wrapper is resized.
            if (width == 0 || height == 0)
                return;

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }


            //high speed rerendering

            graph.SetSize(width, height);

            // The layer count and the loop below both use the visible series in list order, so
            // res[i] lines up with the i-th visible series.
            var res = graph.DrawAllSeries(this._seriesInfos.Where(s => s.IsVisible).Select(s => s.SeriesName).Count() + 1, height, width);


            SeriesImage["Background"] = res[0];

            int cnt = 1;
            foreach (var series in this._seriesInfos.Where(s => s.IsVisible).ToList())
            {
                if (SeriesImage.ContainsKey(series.SeriesName))
                    SeriesImage[series.SeriesName] = res[cnt++];
                else
                    SeriesImage.Add(series.SeriesName, res[cnt++]);

            }

        }

        /// <summary>
        /// Rerender a series
        /// </summary>
        private void AddSeriesLayer(uint width, uint height, string SeriesName, bool forceUpdate = true)
        {
            // Renders one series at full size and caches it. With forceUpdate false an existing
            // entry is kept. The call also marks the series visible in the wrapper and in its
            // SeriesInfo, so adding a layer shows the series.
            if (graph == null)
                return;

            if (width == 0 || height == 0)
                return;

            if (!forceUpdate)
                if (SeriesImage.ContainsKey(SeriesName))
                    return;

            SetSeriesVisibility(SeriesName, true);

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }

            this.graph.SetSize(width, height);
            // Draw with a series name returns only that series' layer, unlike Redraw, which draws
            // the whole graph.
            byte[] myArray = graph.Draw(SeriesName);

            if (SeriesImage.ContainsKey(SeriesName))
                SeriesImage[SeriesName] = myArray;
            else
                SeriesImage.Add(SeriesName, myArray);
        }

        /// <summary>
        /// Rerender a series
        /// </summary>
        private void AddSeriesBlurrLayer(uint width, uint height, string SeriesName, bool forceUpdate = true)
        {
            // Quarter-size counterpart of AddSeriesLayer; it also marks the series visible, and
            // the caller passes the reduced size.
            if (graph == null)
                return;

            if (!forceUpdate)
                if (SeriesImageBlurr.ContainsKey(SeriesName))
                    return;

            SetSeriesVisibility(SeriesName, true);

            float dpiX;
            float dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                width = (uint)(graphics.DpiX / 96.0f * width);
                height = (uint)(graphics.DpiY / 96.0f * height);
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }

            //high speed rerendering

            this.graph.SetSize(width, height);
            byte[] myArray = graph.Draw(SeriesName);

            if (SeriesImageBlurr.ContainsKey(SeriesName))
                SeriesImageBlurr[SeriesName] = myArray;
            else
                SeriesImageBlurr.Add(SeriesName, myArray);
        }

        #region Public Functions

        /// <summary>
        /// Clears the graph of all visible data
        /// </summary>
        public void ClearGraph()
        {
            // Hides every series in the wrapper and locally; the series and their data stay and
            // can be shown again.
            foreach (var series in this._seriesInfos)
            {
                graph.SetSeriesVisibility(series.SeriesName, false);
                series.IsVisible = false;
            }

            // With no laid-out size there is nothing to render, so only the visibility changes.
            if (border.ActualWidth == 0 || border.ActualHeight == 0)
                return;

            // With no visible series the merged image holds only the background.
            UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
        }

        /// <summary>
        /// Add a new series to the graph, also works dynamically with an existing graph
        /// </summary>
        /// <param name="seriesName">Series name, needs to be unique</param>
        /// <param name="netPlotType">Various plot types</param>
        /// <param name="color">Series color</param>
        /// <param name="xs">X Value array</param>
        /// <param name="ys">Y value array, need to be the same size as x values</param>
        /// <param name="xAxisName">X Axis name</param>
        /// <param name="yAxisName">Y Axis name</param>
        /// <param name="resetRange">Force resetting the graph to include the new series</param>
        public void AddSeries(string seriesName, NetPlotType netPlotType, System.Windows.Media.Color color, double[] xs, double[] ys,
         string xAxisName = "", string yAxisName = "", bool resetRange = false)
        {
            // Adds a series or, when the name exists, replaces its data and color. The displayed
            // range depends on whether the chart was fully zoomed out before the call and on
            // resetRange.
            if (graph == null)
                return;

            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;
 
            var existing = _seriesInfos.Where(s => s.SeriesName == seriesName).FirstOrDefault();
            // The zoomed-out state is read before any data changes, because new data alters the
            // original ranges it compares against.
            var zoomedOutBeforeUpdate = GetIsZoomedOut();
            if (xs.Length != ys.Length)
                throw new Exception("x and y size must be equal");

            bool updateSeries = existing != null;
            if (existing == null)
            {
                existing = new SeriesInfo();
                // Only a new series passes netPlotType to the wrapper; updating an existing name
                // keeps its plot type.
                graph.AddSeries(seriesName, netPlotType, color, xs, ys, (uint)xs.Length);
            }
            else
            {
                graph.SetSeriesData(seriesName, color, xs, ys, (uint)xs.Length);
            }

            existing.SeriesName = seriesName;
            existing._xs = xs;
            existing._ys = ys;
            existing._zooming = false;
            existing._panning= false;

            // xs and ys must not be empty, because Min and Max throw on an empty sequence.
            existing._originalDataMinX = existing._xs.Min();
            existing._originalDataMaxX = existing._xs.Max();
            existing._originalDataMinY = existing._ys.Min();
            existing._originalDataMaxY = existing._ys.Max();
            existing._originalDataDeltaX = existing._originalDataMaxX - existing._originalDataMinX;
            existing._originalDataDeltaY = existing._originalDataMaxY - existing._originalDataMinY;


            // The first branch runs when resetRange is set, when no series exists yet, or when the
            // only series is being updated while fully zoomed out; && binds tighter than ||, so
            // the zoomed-out test belongs to the update case only.
            if (!(!resetRange && _seriesInfos.Count!=0) || (updateSeries &&_seriesInfos.Count==1) && zoomedOutBeforeUpdate )
            {
                //Is first series or zoomed out before adding new series
                if (!updateSeries)
                    _seriesInfos.Add(existing);

                // The new series starts at its own data range; the loop below then replaces it
                // with the union when the series is already visible.
                existing.ZoomedDataMinX = existing._originalDataMinX;
                existing.ZoomedDataMaxX = existing._originalDataMaxX;
                existing.ZoomedDataMinY = existing._originalDataMinY;
                existing.ZoomedDataMaxY = existing._originalDataMaxY;

                // Only series already marked visible contribute to the union, and the new series
                // counts only if it was visible before.
                GetMinMaxOrigin(ref minX, ref maxX, ref minY, ref maxY);
                UpdateRange(minX, maxX, minY, maxY);
                foreach (var series in this._seriesInfos.Where(s => s.IsVisible).ToList())
                {
                    series.ZoomedDataMinX = minX;
                    series.ZoomedDataMaxX = maxX;
                    series.ZoomedDataMinY = minY;
                    series.ZoomedDataMaxY = maxY;
                    series.ZoomedDataDeltaX = maxX - minX;
                    series.ZoomedDataDeltaY = maxY - minY;
                    graph.SetZoom(series.SeriesName, minX, minY, maxX, maxY, maxX - minX, maxY - minY);
                }
                // Every visible series now shows the new range, so their cached layers are
                // rendered again.
                UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            }
            else 
            {
                // Otherwise the series takes the window of the first visible series, so it joins
                // the current zoom instead of resetting it.
                var latestSeries = _seriesInfos.Where(s => s.IsVisible).FirstOrDefault();
                if (latestSeries != null)
                {
                    existing.ZoomedDataMinX = latestSeries.ZoomedDataMinX;
                    existing.ZoomedDataMaxX = latestSeries.ZoomedDataMaxX;
                    existing.ZoomedDataMinY = latestSeries.ZoomedDataMinY;
                    existing.ZoomedDataMaxY = latestSeries.ZoomedDataMaxY;
                    existing.ZoomedDataDeltaX = latestSeries.ZoomedDataMaxX - latestSeries.ZoomedDataMinX;
                    existing.ZoomedDataDeltaY = latestSeries.ZoomedDataMaxY - latestSeries.ZoomedDataMinY;
                }
                else
                {
                    // With nothing visible the series falls back to its own full data range.
                    existing.ZoomedDataMinX = existing._originalDataMinX;
                    existing.ZoomedDataMaxX = existing._originalDataMaxX;
                    existing.ZoomedDataMinY = existing._originalDataMinY;
                    existing.ZoomedDataMaxY = existing._originalDataMaxY;
                    existing.ZoomedDataDeltaX = existing.ZoomedDataMaxX - existing.ZoomedDataMinX;
                    existing.ZoomedDataDeltaY = existing.ZoomedDataMaxY - existing.ZoomedDataMinY;
                }


                if(!updateSeries)
                {
                _seriesInfos.Add(existing);
                }

                // The axes show the window this series received, which is the shared window or its
                // own data range.
                UpdateRange(existing.ZoomedDataMinX, existing.ZoomedDataMaxX, existing.ZoomedDataMinY, existing.ZoomedDataMaxY);
                graph.SetZoom(existing.SeriesName, existing.ZoomedDataMinX, existing.ZoomedDataMinY,
                    existing.ZoomedDataMaxX, existing.ZoomedDataMaxY, existing.ZoomedDataDeltaX, existing.ZoomedDataDeltaY);
            }

            // A chart that was fully zoomed out stays fully zoomed out over the new union of data
            // ranges, which may have grown with this series.
            if (zoomedOutBeforeUpdate )
                ResetZoom(); // in case it was resetted before, or the ranges got changed in the meantime!

            // The changed series is rendered again; the cached layers of the other series are
            // reused in the merge unless the range was reset above.
            AddSeriesLayer((uint)border.ActualWidth, (uint)border.ActualHeight, seriesName);
            // Merges the cache so the new or changed layer appears.
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
        }

        /// <summary>
        /// Replaces the data of an existing series and resets every series to a window that covers
        /// this series' full data. An unknown name throws instead of adding the series.
        /// </summary>
        public void SetSeriesData(string seriesName, System.Windows.Media.Color color, double[] xValues,
         double[] yValues, string xAxisName = "", string yAxisName = "", bool resetRange = true)
        {
            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;

            if (graph == null)
                return;

            if (xValues.Length != yValues.Length)
                throw new Exception("x and y size must be equal");

            var existing = _seriesInfos.Where(s => s.SeriesName == seriesName).FirstOrDefault();

            if (existing == null)
                throw new Exception("Series not found");

            existing.SeriesName = seriesName;
            existing._xs = xValues;
            existing._ys = yValues;

            existing._originalDataMinX = existing._xs.Min();
            existing._originalDataMaxX = existing._xs.Max();
            existing._originalDataMinY = existing._ys.Min();
            existing._originalDataMaxY = existing._ys.Max();
            existing._originalDataDeltaX = existing._originalDataMaxX - existing._originalDataMinX;
            existing._originalDataDeltaY = existing._originalDataMaxY - existing._originalDataMinY;

            // Setting this series to its full data before GetMinMax makes the combined range cover
            // all of its new data. If series A shows 10 to 20 and this series now spans 0 to 100,
            // every series gets 0 to 100.
            existing.ZoomedDataMinX = existing._originalDataMinX;
            existing.ZoomedDataMaxX = existing._originalDataMaxX;
            existing.ZoomedDataMinY = existing._originalDataMinY;
            existing.ZoomedDataMaxY = existing._originalDataMaxY;

            graph.SetSeriesData(seriesName, color, xValues, yValues, (uint)xValues.Length);

            // GetMinMax reads visible series only, so a hidden series being updated does not widen
            // the range; AddSeriesLayer below then makes it visible.
            GetMinMax(ref minX, ref maxX, ref minY, ref maxY);
            UpdateRange(minX, maxX, minY, maxY);
            foreach (var series in _seriesInfos)
            {
                series.ZoomedDataMinX = minX;
                series.ZoomedDataMaxX = maxX;
                series.ZoomedDataMinY = minY;
                series.ZoomedDataMaxY = maxY;
                series.ZoomedDataDeltaX = maxX - minX;
                series.ZoomedDataDeltaY = maxY - minY;
                graph.SetZoom(series.SeriesName, minX, minY, maxX, maxY, maxX - minX, maxY - minY);
            }

            // AddSeriesLayer marks the series visible before UpdateAllLayers renders all layers,
            // so its layer is part of the full render.
            AddSeriesLayer((uint)border.ActualWidth, (uint)border.ActualHeight, seriesName);
            UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);

        }

        /// <summary>
        /// Places and refreshes all axis controls again, for example after an axis model's location
        /// changed.
        /// </summary>
        public void UpdateAxis()
        {
            RedrawXAxis();
            RedrawYAxis();
        }

        /// <summary>
        /// Each visible series contributes the part of its zoom window that lies within its own
        /// data, and the results are combined into one union. A window of 10 to 50 over data from 0
        /// to 40 contributes 10 to 40.
        /// </summary>
        private void GetMinMaxAfterRemove(ref double minX, ref double maxX, ref double minY, ref double maxY)
        {
            minX = double.PositiveInfinity;
            maxX = double.NegativeInfinity;
            minY = double.PositiveInfinity;
            maxY = double.NegativeInfinity;

            // When the list holds exactly one series it is used even if hidden, so removing the
            // only series still yields finite bounds from its data.
            if (_seriesInfos.Count() == 1)
            {
                var series = _seriesInfos.First();
                minX = Math.Min(minX, Math.Max(series.ZoomedDataMinX, series._originalDataMinX));
                maxX = Math.Max(maxX, Math.Min(series.ZoomedDataMaxX, series._originalDataMaxX));
                minY = Math.Min(minY, Math.Max(series.ZoomedDataMinY, series._originalDataMinY));
                maxY = Math.Max(maxY, Math.Min(series.ZoomedDataMaxY, series._originalDataMaxY));
            }
            else
            {
                foreach (var series in this._seriesInfos.Where(s => s.IsVisible))
                {
                    minX = Math.Min(minX, Math.Max(series.ZoomedDataMinX, series._originalDataMinX));
                    maxX = Math.Max(maxX, Math.Min(series.ZoomedDataMaxX, series._originalDataMaxX));
                    minY = Math.Min(minY, Math.Max(series.ZoomedDataMinY, series._originalDataMinY));
                    maxY = Math.Max(maxY, Math.Min(series.ZoomedDataMaxY, series._originalDataMaxY));
                }
            }
        }

        /// <summary>
        /// Remove all series containing the given string
        /// </summary>
        /// <param name="name">Series name, needs to be unique</param>
        /// <param name="resetZoom">Zoom needs to be resetted</param>
        public void RemoveAllSeriesContaningName(string name, bool resetZoom = true)
        {
            // Hides every series whose name contains the text, a case-sensitive ordinal match; an
            // empty string matches all series.
            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;

            foreach (var series in this._seriesInfos.Where(s => s.SeriesName.Contains(name)).ToList())
            {
                graph.SetSeriesVisibility(series.SeriesName, false);
                SeriesInfo si = _seriesInfos.Where(s => s.SeriesName == series.SeriesName).FirstOrDefault();
                si.IsVisible = false;
            }

            // Without resetZoom the remaining series keep their windows and the axes are left as
            // they were.
            if (resetZoom)
            {
                GetMinMaxAfterRemove(ref minX, ref maxX, ref minY, ref maxY);
                UpdateRange(minX, maxX, minY, maxY);

                foreach (var series in _seriesInfos.Where(s=> s.IsVisible))
                {
                    series.ZoomedDataMinX = minX;
                    series.ZoomedDataMaxX = maxX;
                    series.ZoomedDataMinY = minY;
                    series.ZoomedDataMaxY = maxY;
                    series.ZoomedDataDeltaX = maxX - minX;
                    series.ZoomedDataDeltaY = maxY - minY;
                    graph.SetZoom(series.SeriesName, minX, minY, maxX, maxY, maxX - minX, maxY - minY);
                }
            }

            UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
        }

        // Add a new X Axis
        public void AddXAxis(Axis axis)
        {
            // The collection handler creates the axis control and places it in a grid.
            _xAxisCollection.Add(axis);
        }

        // Add a mew Y Axis
        public void AddYAxis(Axis axis)
        {
            _yAxisCollection.Add(axis);
        }

        /// <summary>
        /// Union of the original data ranges of the visible series; with none visible the bounds
        /// stay infinite.
        /// </summary>
        private void GetMinMaxOrigin(ref double minX, ref double maxX, ref double minY, ref double maxY)
        {
            minX = double.PositiveInfinity;
            maxX = double.NegativeInfinity;
            minY = double.PositiveInfinity;
            maxY = double.NegativeInfinity;
            foreach (var series in this._seriesInfos.Where(s=> s.IsVisible))
            {
                minX = Math.Min(minX, series._originalDataMinX);
                maxX = Math.Max(maxX, series._originalDataMaxX);
                minY = Math.Min(minY, series._originalDataMinY);
                maxY = Math.Max(maxY, series._originalDataMaxY);
            }
        }

        /// <summary>
        /// Shows the four marker lines. The MarkerVisible setter already runs UpdateAllMarker,
        /// which fills empty labels; the checks below only apply when it returned early because no
        /// series was visible.
        /// </summary>
        public void ShowMarkers()
        {

            MarkerVisible = Visibility.Visible;

            double minXOrigin = double.PositiveInfinity;
            double maxXOrigin = double.NegativeInfinity;
            double minYOrigin = double.PositiveInfinity;
            double maxYOrigin = double.NegativeInfinity;
            GetMinMaxOrigin(ref minXOrigin, ref maxXOrigin, ref minYOrigin, ref maxYOrigin);

            if (Line1Y == null)
                Line1Y = Math.Round(maxYOrigin, 2).ToString();
            if (Line2Y == null)
                Line2Y = Math.Round(maxYOrigin, 2).ToString();
            if (Line3X == null)
                Line3X = (minXOrigin).ToString("e");
            if (Line4X == null)
                Line4X = (minXOrigin).ToString("e");

            // Listeners are told that the marker values may have changed.
            MarkerValueChanged?.Invoke();
            
        }

        public void HideMarker()
        {
            MarkerVisible = Visibility.Collapsed;
        }
        /// <summary>
        /// Union of the zoomed windows of the visible series; with none visible the bounds stay
        /// infinite.
        /// </summary>
        public void GetMinMax(ref double minX, ref double maxX, ref double minY, ref double maxY)
        {
            minX = double.PositiveInfinity;
            maxX = double.NegativeInfinity;
            minY = double.PositiveInfinity;
            maxY = double.NegativeInfinity;
            foreach (var series in this._seriesInfos.Where(s => s.IsVisible))
            {
                minX = Math.Min(minX, series.ZoomedDataMinX);
                maxX = Math.Max(maxX, series.ZoomedDataMaxX);
                minY = Math.Min(minY, series.ZoomedDataMinY);
                maxY = Math.Max(maxY, series.ZoomedDataMaxY);
            }
        }

        /// <summary>
        /// True when the union of zoomed windows equals the union of original data ranges exactly,
        /// so any zoom or pan, even by a fraction, makes it false. With no visible series it
        /// returns false.
        /// </summary>
        public bool GetIsZoomedOut()
        {
            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;

            double minXOrigin = double.PositiveInfinity;
            double maxXOrigin = double.NegativeInfinity;
            double minYOrigin = double.PositiveInfinity;
            double maxYOrigin = double.NegativeInfinity;

            var firstSeries = _seriesInfos.Where(s => s.IsVisible).FirstOrDefault();
            if (firstSeries == null)
                return false;

            GetMinMax(ref minX, ref maxX, ref minY, ref maxY);
            GetMinMaxOrigin(ref minXOrigin, ref maxXOrigin, ref minYOrigin, ref maxYOrigin);

            return minX == minXOrigin && maxX == maxXOrigin && minY == minYOrigin && maxY == maxYOrigin;

        }

        /// <summary>
        /// Reset the zoom level of any data set
        /// </summary>
        public void ResetZoom()
        {
            // Sets every visible series to the union of the original data ranges and renders it at
            // full size. Hidden series keep their windows.
            double minX = double.PositiveInfinity;
            double maxX = double.NegativeInfinity;
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;

            if (graph == null)
                return;

            this.GetMinMaxOrigin(ref minX, ref maxX, ref minY, ref maxY);

            foreach (var series in this._seriesInfos.Where(s => s.IsVisible))
            {
                series.ZoomedDataMinX = minX;
                series.ZoomedDataMaxX = maxX;
                series.ZoomedDataMinY = minY;
                series.ZoomedDataMaxY = maxY;
                series.ZoomedDataDeltaX = maxX - minX;
                series.ZoomedDataDeltaY = maxY - minY;
                graph.SetZoom(series.SeriesName, series.ZoomedDataMinX, series.ZoomedDataMinY, series.ZoomedDataMaxX,
                    series.ZoomedDataMaxY, series.ZoomedDataDeltaX, series.ZoomedDataDeltaY);
            }

            UpdateRange(minX, maxX, minY, maxY);
            UpdateAllLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            RedrawLayers((uint)border.ActualWidth, (uint)border.ActualHeight);
            if (MarkerVisible == Visibility.Visible)
                UpdateAllMarker();
        }


        /// <summary>
        /// Calculates the X,Y values given a screen coordinate.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>X,Y values</returns>
        public System.Windows.Point HitTest(int x, int y)
        {

            // Without a visible series the result is the origin point.
            if (_seriesInfos.Count == 0 || _seriesInfos.Where(s => s.IsVisible).FirstOrDefault() == null)
                return new System.Windows.Point(0, 0);
            // Uses the first visible series' window. X is measured from the right edge of the left
            // axis grid over the control width minus that grid. With a left axis 50 wide, a
            // control 450 wide and a window from 0 to 100, x 250 gives 50.
            var dataX = _seriesInfos.Where(s => s.IsVisible).First().ZoomedDataMinX + (x - yAxesGridLeft.ActualWidth) * _seriesInfos.Where(s => s.IsVisible).First().ZoomedDataDeltaX / (ActualWidth - yAxesGridLeft.ActualWidth);
            // Y is offset by the bottom axis grid height and scaled over the control height minus
            // that height, starting from the zoomed minimum.
            var dataY = _seriesInfos.Where(s => s.IsVisible).First().ZoomedDataMinY + (y - xAxesGridBottom.ActualHeight) * _seriesInfos.Where(s => s.IsVisible).First().ZoomedDataDeltaY / (ActualHeight - xAxesGridBottom.ActualHeight);
            return new System.Windows.Point(dataX, dataY);
        }

        #endregion Public Functions

        #region Utility Functions

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click releases any capture the press took.
            Mouse.Capture(null);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="ChartControl"/> class.
        /// </summary>
        public void Dispose()

        {
            // After this the wrapper reference is null and the methods that check it return early.
            graph.Dispose();
            graph = null;
        }

        public float PointSize
        {
            get
            {
                return (float)GetValue(PointSizeProperty);
            }
            set
            {
                SetValue(PointSizeProperty, value);
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Written by Redraw and RedrawLayers, which raise PropertyChanged by hand since this
        /// property has no notification of its own.
        /// </summary>
        public ImageSource GraphImage { get; set; }

        /// <summary>
        /// Size of the plot border only, without the axis grids around it.
        /// </summary>
        public double PlotAreaWidth
        {
            get
            {
                return border.ActualWidth;
            }
        }


        public double PlotAreaHeight
        {
            get
            {
                return border.ActualHeight;
            }
        }
        #endregion Utility Functions


        /// <summary>
        /// Called by ShowMarkers and when the left button is released over a marker line.
        /// </summary>
        public System.Action MarkerValueChanged;
        public Visibility _markerVisible = Visibility.Collapsed;
        /// <summary>
        /// A plain property, not a dependency property. It shows or hides all four marker canvases
        /// together, and making them visible places the lines at once.
        /// </summary>
        public Visibility MarkerVisible
        {
            get
            {
                return _markerVisible;
            }
            set
            {
                _markerVisible = value;
                mycanv1.Visibility = value;
                mycanv2.Visibility = value;
                mycanv3.Visibility = value;
                mycanv4.Visibility = value;
                if(value == Visibility.Visible)
                    UpdateAllMarker();
            }
        }

        private string _line1Y;
        /// <summary>
        /// Offset between a marker thumb's canvas position and the point it stands for. Placing a
        /// line subtracts it and reading a dragged line adds it back.
        /// </summary>
        public double LineBorderThickness = 5;
        public string Line1Y
        {
            get
            {
                return _line1Y;
            }
            set
            {
                _line1Y = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Line1Y"));
            }
        }
        private Thickness _thick1;
        /// <summary>
        /// Margin that places the first marker's label just above its line; the other thickness
        /// properties do the same for their lines.
        /// </summary>
        public Thickness Thickness1
        {
            get
            {
                return _thick1;
            }
            set
            {
                _thick1 = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Thickness1"));
            }
        }
        private string _line2Y;
        public string Line2Y
        {
            get
            {
                return _line2Y;
            }
            set
            {
                _line2Y = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Line2Y"));
            }
        }
        private Thickness _thick2;
        public Thickness Thickness2
        {
            get
            {
                return _thick2;
            }
            set
            {
                _thick2 = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Thickness2"));
            }
        }
        private string _line3X;
        public string Line3X
        {
            get
            {
                return _line3X;
            }
            set
            {
                _line3X = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Line3X"));
            }
        }

        private Thickness _thick3;
        public Thickness Thickness3
        {
            get
            {
                return _thick3;
            }
            set
            {
                _thick3 = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Thickness3"));
            }
        }
        private string _line4X;
        public string Line4X
        {
            get
            {
                return _line4X;
            }
            set
            {
                _line4X = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Line4X"));
            }
        }
        private Thickness _thick4;
        public Thickness Thickness4
        {
            get
            {
                return _thick4;
            }
            set
            {
                _thick4 = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Thickness4"));
            }
        }
        List<System.Windows.Shapes.Line> Lines = new List<System.Windows.Shapes.Line>();
        private double _fontSize = 10;
        /// <summary>
        /// Set once a line has been dragged. From then on the line stays at its stored value;
        /// before that it follows an edge of the zoom window.
        /// </summary>
        private bool line1Changed = false;
        private bool line2Changed = false;
        private bool line3Changed = false;
        private bool line4Changed = false;

        /// <summary>
        /// Font size used both to render the labels and to measure their height for placement.
        /// </summary>
        public double LabelsFontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LabelsFontSize"));
            }
        }
        private void Line_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MarkerValueChanged?.Invoke();
        }

        private void UpdateAllMarker()
        {
            var series = _seriesInfos.Where(s => s.IsVisible).FirstOrDefault();
            if (series == null)
                return; 

            double minXOrigin = double.PositiveInfinity;
            double maxXOrigin = double.NegativeInfinity;
            double minYOrigin = double.PositiveInfinity;
            double maxYOrigin = double.NegativeInfinity;
            GetMinMaxOrigin(ref minXOrigin, ref maxXOrigin, ref minYOrigin, ref maxYOrigin);


            Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
          

            #region Line 1
            mycanv1.Visibility = Visibility.Visible;
            // The formatted text is only measured, to get the label height used in Thickness1.
            FormattedText text1 = new FormattedText((line1Changed ? Convert.ToDouble(Line1Y) : series.ZoomedDataMaxY).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);


            // Maps a Y value to a canvas top. With a top axis 20 high, a border 300 high, a window
            // from 0 to 100 and value 75, the top is 20 + 25 × 3 − 5 = 90.
            Canvas.SetTop(Line1, (xAxesGridTop.ActualHeight)  +
                (series.ZoomedDataMaxY - (line1Changed ? Convert.ToDouble(Line1Y) : series.ZoomedDataMaxY)) * border.ActualHeight
                / series.ZoomedDataDeltaY - LineBorderThickness);

            Thickness1 = new Thickness(yAxesGridLeft.ActualWidth, Canvas.GetTop(Line1) + LineBorderThickness - text1.Height, 0,0);

            // The line is hidden when its point lies above the plot or below the border height
            // plus the bottom axis grid height.
            if (Canvas.GetTop(Line1) + LineBorderThickness < xAxesGridTop.ActualHeight || Canvas.GetTop(Line1) + LineBorderThickness > border.ActualHeight + xAxesGridBottom.ActualHeight)
                mycanv1.Visibility = Visibility.Hidden;

            #endregion line1

            #region Line 2
            mycanv2.Visibility = Visibility.Visible;
            FormattedText text2 = new FormattedText((line2Changed ? Convert.ToDouble(Line2Y) : series.ZoomedDataMinY).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);
            Canvas.SetTop(Line2,  (xAxesGridTop.ActualHeight ) + 
                (series.ZoomedDataMaxY - (line2Changed ? Convert.ToDouble(Line2Y) : series.ZoomedDataMinY)) * border.ActualHeight 
                / series.ZoomedDataDeltaY - LineBorderThickness);

            Thickness2 = new Thickness(yAxesGridLeft.ActualWidth, Canvas.GetTop(Line2) + LineBorderThickness - text2.Height, 0,0);
            if (Canvas.GetTop(Line2) + LineBorderThickness < xAxesGridTop.ActualHeight || Canvas.GetTop(Line2) + LineBorderThickness > border.ActualHeight + xAxesGridBottom.ActualHeight)
                mycanv2.Visibility = Visibility.Hidden;

            #endregion line2

            #region Line 3
            mycanv3.Visibility = Visibility.Visible;
            FormattedText text3 = new FormattedText((line3Changed ? Convert.ToDouble(Line3X) : series.ZoomedDataMinX).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);
            // Maps an X value to a canvas left from the left axis grid. With a left axis 50 wide,
            // a border 400 wide, a window from 0 to 100 and value 25, the left is 50 + 100 − 5 =
            // 145.
            Canvas.SetLeft(Line3, yAxesGridLeft.ActualWidth + 
                ((line3Changed ? Convert.ToDouble(Line3X): series.ZoomedDataMinX) - series.ZoomedDataMinX) * border.ActualWidth 
                / series.ZoomedDataDeltaX - LineBorderThickness);

            // Places the label of the vertical line along the bottom of the plot, one text height
            // above it.
            Thickness3 = new Thickness(Canvas.GetLeft(Line3) + LineBorderThickness, xAxesGridTop.ActualHeight + border.ActualHeight - text3.Height, 0, 0);
            if (Canvas.GetLeft(Line3) + LineBorderThickness < yAxesGridLeft.ActualWidth || Canvas.GetLeft(Line3) + LineBorderThickness > border.ActualWidth + yAxesGridLeft.ActualWidth)
                mycanv3.Visibility = Visibility.Hidden;

            #endregion line3

            #region Line 4
            mycanv4.Visibility = Visibility.Visible;
            FormattedText text4 = new FormattedText((line4Changed ? Convert.ToDouble(Line4X) : series.ZoomedDataMaxX).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);
            Canvas.SetLeft(Line4, yAxesGridLeft.ActualWidth + 
                ((line4Changed ? Convert.ToDouble(Line4X) : series.ZoomedDataMaxX) - series.ZoomedDataMinX) * border.ActualWidth 
                / series.ZoomedDataDeltaX - LineBorderThickness);

            Thickness4 = new Thickness(Canvas.GetLeft(Line4) + LineBorderThickness, xAxesGridTop.ActualHeight + border.ActualHeight - text4.Height, 0, 0);
            if (Canvas.GetLeft(Line4) + LineBorderThickness < yAxesGridLeft.ActualWidth || Canvas.GetLeft(Line4) + LineBorderThickness > border.ActualWidth + yAxesGridLeft.ActualWidth)
                mycanv4.Visibility = Visibility.Hidden;
            #endregion line4 

            // Empty labels get defaults from the origin data: Y values rounded to two decimals, X
            // values in .NET "e" format, six mantissa decimals and a three-digit exponent. Labels
            // already set are kept.
            if (Line1Y == null)
                Line1Y = Math.Round(maxYOrigin, 2).ToString();
            if (Line2Y == null)
                Line2Y = Math.Round(minYOrigin, 2).ToString();
            if (Line3X == null)
                Line3X = (minXOrigin).ToString("e");
            if (Line4X == null)
                Line4X = (maxXOrigin).ToString("e");
            
        }

        /// <summary>
        /// Moves a horizontal marker by the drag and turns its position back into a Y value. A step
        /// that would take the line's point outside 0 to the border height in canvas units is
        /// refused.
        /// </summary>
        private void onDragDeltaY(object sender, DragDeltaEventArgs e)
        {
            var myThumb = sender as Thumb;
            if (Canvas.GetTop(myThumb) + LineBorderThickness + e.VerticalChange < 0 || Canvas.GetTop(myThumb) + LineBorderThickness + e.VerticalChange > border.ActualHeight)
                return;
            Canvas.SetTop(myThumb, Canvas.GetTop(myThumb) + e.VerticalChange);
            var series = _seriesInfos.Where(s => s.IsVisible).FirstOrDefault();
            if (series == null)
                return;
            if (myThumb.Name == "Line1")
            {
                // Inverse of the placement in UpdateAllMarker, rounded to two decimals: a top of
                // 90 with top axis 20, height 300 and window 0 to 100 gives 100 − 75 × 100 / 300 =
                // 75.
                Line1Y = Math.Round(series.ZoomedDataMaxY - (Canvas.GetTop(myThumb) + LineBorderThickness - xAxesGridTop.ActualHeight) * series.ZoomedDataDeltaY / border.ActualHeight, 2).ToString();
                Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
                FormattedText text1 = new FormattedText(string.Format(_line1Y), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);
                // The label moves with the line, one text height above it, and line1Changed keeps
                // later window changes from moving the line off its value.
                Thickness1 = new Thickness(yAxesGridLeft.ActualWidth, Canvas.GetTop(myThumb) + LineBorderThickness - text1.Height, 0, 0);
                line1Changed = true;
            }
            else
            {
                Line2Y =Math.Round(series.ZoomedDataMaxY - (Canvas.GetTop(myThumb) + LineBorderThickness -xAxesGridTop.ActualHeight) * series.ZoomedDataDeltaY / border.ActualHeight, 2).ToString();
                Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
                FormattedText text1 = new FormattedText(string.Format(_line2Y), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);
                Thickness2 = new Thickness(yAxesGridLeft.ActualWidth, Canvas.GetTop(myThumb) + LineBorderThickness - text1.Height, 0, 0);
                line2Changed = true;
            }
        }

        /// <summary>
        /// Moves a vertical marker and turns its position back into an X value; a step that would
        /// take the line's point outside the plot's left and right edges is refused.
        /// </summary>
        private void onDragDeltaX(object sender, DragDeltaEventArgs e)
        {
            var myThumb = sender as Thumb;
            if (Canvas.GetLeft(myThumb) + LineBorderThickness + e.HorizontalChange < yAxesGridLeft.ActualWidth || Canvas.GetLeft(myThumb)  + LineBorderThickness + e.HorizontalChange > border.ActualWidth + yAxesGridLeft.ActualWidth)
                return;
            Canvas.SetLeft(myThumb, Canvas.GetLeft(myThumb) + e.HorizontalChange);
            var series = _seriesInfos.Where(s => s.IsVisible).FirstOrDefault();
            if (series == null)
                return;

            if (myThumb.Name == "Line3")
            {
                // Inverse of the X placement: a left of 145 with left axis 50, width 400 and
                // window 0 to 100 gives 0 + 100 × 100 / 400 = 25, written in "e" format.
                Line3X = (series.ZoomedDataMinX + (Canvas.GetLeft(myThumb) + LineBorderThickness - yAxesGridLeft.ActualWidth) * series.ZoomedDataDeltaX / border.ActualWidth).ToString("e");
                Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
                FormattedText text1 = new FormattedText(string.Format(_line3X), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);
                Thickness3 = new Thickness(Canvas.GetLeft(myThumb) + LineBorderThickness, xAxesGridTop.ActualHeight + border.ActualHeight - text1.Height, 0, 0);
                line3Changed = true;
            }
            else
            {
                Line4X = (series.ZoomedDataMinX + (Canvas.GetLeft(myThumb) + LineBorderThickness- yAxesGridLeft.ActualWidth) * series.ZoomedDataDeltaX / border.ActualWidth).ToString("e");
                Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
                FormattedText text1 = new FormattedText(string.Format(_line4X), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, LabelsFontSize, Brushes.Black);
                Thickness4 = new Thickness(Canvas.GetLeft(myThumb) + LineBorderThickness, xAxesGridTop.ActualHeight + border.ActualHeight - text1.Height, 0, 0);
                line4Changed = true;
            }
        }
    }

    #endregion ChartControl
}
