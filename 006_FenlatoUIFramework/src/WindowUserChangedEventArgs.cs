/*
 * Routed event data giving the window's start and width when a drag ends. The parameterless
 * constructor leaves RoutedEvent unset and both values at 0.
 */
using System.Windows;
using System.Windows.Controls;

// - windowUserChanged EVENT

namespace Fenlato.UI.Framework
{
    public class WindowUserChangedEventArgs : RoutedEventArgs
    {
        public WindowUserChangedEventArgs()
        {

        }
        public WindowUserChangedEventArgs(RoutedEvent ev, double wStart, double wWidth)
        {
            RoutedEvent = ev;
            WindowStart = wStart;
            WindowWidth = wWidth;
        }
        public double WindowStart { get; set; }
        public double WindowWidth { get; set; }
    }



}
