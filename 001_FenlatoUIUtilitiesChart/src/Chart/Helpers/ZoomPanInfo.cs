/*
 * Holds a start and an end zoom value for each axis as four independent read-write doubles, with
 * no validation or link between them.
 */
namespace Chart.Helpers
{
    internal class ZoomPanInfo
    {
        /// <summary>
        /// All four fields stay zero until set, since nothing initializes them.
        /// </summary>
        double _initialZoomX;
        double _initialZoomY;
        double _endZoomX;
        double _endZoomY;

        public double InitialZoomX { get => _initialZoomX; set => _initialZoomX = value; }
        public double InitialZoomY { get => _initialZoomY; set => _initialZoomY = value; }
        public double EndZoomX { get => _endZoomX; set => _endZoomX = value; }
        public double EndZoomY { get => _endZoomY; set => _endZoomY = value; }
    }
}
