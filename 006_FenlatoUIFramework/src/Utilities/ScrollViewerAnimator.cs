/*
 * Scrolls a ScrollViewer horizontally by linear interpolation, using a DispatcherTimer on the
 * viewer's dispatcher that ticks about every 15 ms. Progress comes from wall-clock time since the
 * start, not from a tick count, so late ticks jump ahead rather than stretch the animation: for
 * 300 ms, a tick at 150 ms lands halfway. Each call starts its own timer.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Fenlato.UI.Framework.Utilities
{
    public static class ScrollViewerAnimator
    {
        /// <summary>
        /// Scrolls smoothly from the current horizontal offset to the given one over the time given.
        /// </summary>
        public static void AnimateToHorizontalOffset(ScrollViewer scrollViewer, double offset, int milliseconds)
        {
            double from = scrollViewer.HorizontalOffset;
            DateTime start = DateTime.Now;
            var timer = new DispatcherTimer(DispatcherPriority.Render, scrollViewer.Dispatcher) { Interval = TimeSpan.FromMilliseconds(15) };
            timer.Tick += (sender, e) =>
            {
                // A zero or negative duration gives progress 1 on the first tick, which jumps
                // straight to the target and stops the timer.
                double progress = milliseconds <= 0 ? 1 : Math.Min(1, (DateTime.Now - start).TotalMilliseconds / milliseconds);
                scrollViewer.ScrollToHorizontalOffset(from + (offset - from) * progress);
                if (progress >= 1)
                    timer.Stop();
            };
            timer.Start();
        }
    }
}
