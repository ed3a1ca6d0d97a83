namespace Chart
{
    /// <summary>
    /// One series as ChartControl tracks it: its name and visibility, the mouse zoom and pan in
    /// progress, the view window, and a copy of its data with the data's extents.
    /// </summary>
    internal class SeriesInfo
    {
        public string SeriesName;
        public bool IsVisible = true;

        public bool _zooming;
        public bool _panning;
        public double _initialZoomX, _initialZoomY;
        public double _startZoomX, _startZoomY;
        public double _endZoomX, _endZoomY;

        public double ZoomedDataMinX, ZoomedDataMaxX, ZoomedDataDeltaX;
        public double ZoomedDataMinY, ZoomedDataMaxY, ZoomedDataDeltaY;

        public double[] _xs;
        public double[] _ys;
        public double _originalDataMinX, _originalDataMaxX, _originalDataMinY, _originalDataMaxY;
        public double _originalDataDeltaX, _originalDataDeltaY;
    }
}
