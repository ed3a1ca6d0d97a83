// STAND-IN: a plain software stand-in for GraphNetWrapper, the wrapper around the native OpenGL
// renderer that the chart draws through; the renderer cannot be had here. It is compiled into
// the Fenlato.UIUtilities.OpenGL.DotNet assembly and holds only the members ChartControl calls.
// Every buffer is width * height * 4 bytes, BGRA, top row first, as the chart writes it into a
// WriteableBitmap (Bgra32).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Fenlato.UIUtilities.OpenGL.DotNet
{
    public class GraphNetWrapper : IDisposable
    {
        private class Series
        {
            public string Name;
            public NetPlotType PlotType;
            public Color Color;
            public double[] Xs = new double[0], Ys = new double[0];
            public bool Visible = true;
            public double LineWidth = 1;
            public double MinX, MinY, MaxX = 1, MaxY = 1, DeltaX = 1, DeltaY = 1;
        }

        private readonly List<Series> _series = new List<Series>();
        private uint _width, _height;

        public GraphNetWrapper(uint width, uint height)
        {
            SetSize(width, height);
        }

        public Color Background { get; set; } = Colors.White;

        public void SetSize(uint width, uint height)
        {
            _width = width;
            _height = height;
        }

        private Series Find(string name) => _series.FirstOrDefault(s => s.Name == name);

        private static void SetData(Series s, double[] xs, double[] ys, uint count)
        {
            int n = (int)Math.Min(count, Math.Min((uint)(xs?.Length ?? 0), (uint)(ys?.Length ?? 0)));
            s.Xs = xs == null ? new double[0] : xs.Take(n).ToArray();
            s.Ys = ys == null ? new double[0] : ys.Take(n).ToArray();
        }

        public void AddSeries(string name, NetPlotType plotType, Color color, double[] xs, double[] ys, uint count)
        {
            Series s = Find(name);
            if (s == null)
                _series.Add(s = new Series { Name = name });
            s.PlotType = plotType;
            s.Color = color;
            SetData(s, xs, ys, count);
        }

        public void SetSeriesData(string name, Color color, double[] xs, double[] ys, uint count)
        {
            Series s = Find(name);
            if (s == null)
                return;
            s.Color = color;
            SetData(s, xs, ys, count);
        }

        public void SetSeriesVisibility(string name, bool visible)
        {
            Series s = Find(name);
            if (s != null)
                s.Visible = visible;
        }

        public void SetSeriesColor(string name, Color color)
        {
            Series s = Find(name);
            if (s != null)
                s.Color = color;
        }

        public void SetLineWidth(string name, double width)
        {
            Series s = Find(name);
            if (s != null)
                s.LineWidth = width;
        }

        public void SetLineWidthForAll(double width)
        {
            foreach (Series s in _series)
                s.LineWidth = width;
        }

        public void SetZoom(string name, double minX, double minY, double maxX, double maxY, double deltaX, double deltaY)
        {
            Series s = Find(name);
            if (s == null)
                return;
            s.MinX = minX; s.MinY = minY; s.MaxX = maxX; s.MaxY = maxY;
            s.DeltaX = deltaX; s.DeltaY = deltaY;
        }

        private byte[] NewBuffer() => new byte[(long)_width * _height * 4];

        public byte[] GetBackgroundLayer()
        {
            byte[] buffer = NewBuffer();
            for (int i = 0; i < buffer.Length; i += 4)
            {
                buffer[i] = Background.B;
                buffer[i + 1] = Background.G;
                buffer[i + 2] = Background.R;
                buffer[i + 3] = Background.A;
            }
            return buffer;
        }

        /// <summary>
        /// One series on a transparent layer: lines (Line, All) and points (Point, All) in its
        /// colour and width, x mapped from its zoom window onto [0, width), y onto [height, 0).
        /// </summary>
        public byte[] Draw(string name)
        {
            byte[] buffer = NewBuffer();
            Series s = Find(name);
            if (s == null || _width == 0 || _height == 0)
                return buffer;

            int n = s.Xs.Length;
            var px = new double[n];
            var py = new double[n];
            for (int i = 0; i < n; i++)
            {
                px[i] = s.DeltaX == 0 ? _width / 2.0 : (s.Xs[i] - s.MinX) / s.DeltaX * _width;
                py[i] = s.DeltaY == 0 ? _height / 2.0 : _height - (s.Ys[i] - s.MinY) / s.DeltaY * _height;
            }
            double half = Math.Max(0.5, s.LineWidth / 2);
            if (s.PlotType != NetPlotType.Point)
                for (int i = 1; i < n; i++)
                    Line(buffer, px[i - 1], py[i - 1], px[i], py[i], half, s.Color);
            if (s.PlotType != NetPlotType.Line)
                for (int i = 0; i < n; i++)
                    Disc(buffer, px[i], py[i], half + 1.5, s.Color);
            return buffer;
        }

        /// <summary>
        /// The background with every visible series merged over it.
        /// </summary>
        public byte[] Draw(bool regenerate)
        {
            return GetMergedArray(DrawAllSeries(_series.Count(s => s.Visible) + 1, _height, _width), (int)_height, (int)_width);
        }

        /// <summary>
        /// The background, then one layer per visible series in the order they were added.
        /// </summary>
        public byte[][] DrawAllSeries(int layers, uint height, uint width)
        {
            SetSize(width, height);
            var result = new byte[Math.Max(layers, 0)][];
            if (result.Length == 0)
                return result;
            result[0] = GetBackgroundLayer();
            var visible = _series.Where(s => s.Visible).ToList();
            for (int i = 1; i < result.Length; i++)
                result[i] = i - 1 < visible.Count ? Draw(visible[i - 1].Name) : NewBuffer();
            return result;
        }

        /// <summary>
        /// The layers blended in order, each over those before it.
        /// </summary>
        public byte[] GetMergedArray(byte[][] layers, int height, int width)
        {
            var merged = new byte[(long)Math.Max(width, 0) * Math.Max(height, 0) * 4];
            foreach (byte[] layer in layers ?? new byte[0][])
            {
                if (layer == null)
                    continue;
                int length = Math.Min(layer.Length, merged.Length);
                for (int i = 0; i + 3 < length; i += 4)
                    BlendPixel(merged, i, layer[i], layer[i + 1], layer[i + 2], layer[i + 3]);
            }
            return merged;
        }

        public void Dispose()
        {
            _series.Clear();
        }

        /// <summary>Straight-alpha "over": the source pixel on top of what the buffer holds.</summary>
        private static void BlendPixel(byte[] buffer, int i, byte b, byte g, byte r, byte a)
        {
            if (a == 0)
                return;
            double sa = a / 255.0, da = buffer[i + 3] / 255.0;
            double oa = sa + da * (1 - sa);
            buffer[i] = (byte)Math.Round((b * sa + buffer[i] * da * (1 - sa)) / oa);
            buffer[i + 1] = (byte)Math.Round((g * sa + buffer[i + 1] * da * (1 - sa)) / oa);
            buffer[i + 2] = (byte)Math.Round((r * sa + buffer[i + 2] * da * (1 - sa)) / oa);
            buffer[i + 3] = (byte)Math.Round(oa * 255);
        }

        private void Plot(byte[] buffer, int x, int y, Color c)
        {
            if (x < 0 || y < 0 || x >= _width || y >= _height)
                return;
            int i = (y * (int)_width + x) * 4;
            buffer[i] = c.B;
            buffer[i + 1] = c.G;
            buffer[i + 2] = c.R;
            buffer[i + 3] = c.A;
        }

        private void Disc(byte[] buffer, double cx, double cy, double radius, Color c)
        {
            if (double.IsNaN(cx) || double.IsNaN(cy) || cx < -radius || cy < -radius || cx > _width + radius || cy > _height + radius)
                return;
            for (int y = (int)Math.Floor(cy - radius); y <= (int)Math.Ceiling(cy + radius); y++)
                for (int x = (int)Math.Floor(cx - radius); x <= (int)Math.Ceiling(cx + radius); x++)
                    if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
                        Plot(buffer, x, y, c);
        }

        /// <summary>A segment of the given half width, clipped to the layer first.</summary>
        private void Line(byte[] buffer, double x0, double y0, double x1, double y1, double half, Color c)
        {
            if (!Clip(ref x0, ref y0, ref x1, ref y1, -half, -half, _width + half, _height + half))
                return;
            double length = Math.Max(Math.Abs(x1 - x0), Math.Abs(y1 - y0));
            int steps = (int)Math.Ceiling(length);
            for (int k = 0; k <= steps; k++)
            {
                double t = steps == 0 ? 0 : (double)k / steps;
                double x = x0 + (x1 - x0) * t, y = y0 + (y1 - y0) * t;
                if (half <= 0.5)
                    Plot(buffer, (int)Math.Floor(x), (int)Math.Floor(y), c);
                else
                    Disc(buffer, x, y, half, c);
            }
        }

        /// <summary>Liang-Barsky clipping of a segment to a rectangle; false when nothing is left.</summary>
        private static bool Clip(ref double x0, ref double y0, ref double x1, ref double y1, double left, double top, double right, double bottom)
        {
            if (double.IsNaN(x0) || double.IsNaN(y0) || double.IsNaN(x1) || double.IsNaN(y1))
                return false;
            double t0 = 0, t1 = 1, dx = x1 - x0, dy = y1 - y0;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { x0 - left, right - x0, y0 - top, bottom - y0 };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] < 0)
                        return false;
                    continue;
                }
                double r = q[i] / p[i];
                if (p[i] < 0) t0 = Math.Max(t0, r);
                else t1 = Math.Min(t1, r);
                if (t0 > t1)
                    return false;
            }
            double sx = x0, sy = y0;
            x0 = sx + t0 * dx; y0 = sy + t0 * dy;
            x1 = sx + t1 * dx; y1 = sy + t1 * dy;
            return true;
        }
    }
}
