/*
 * Contract for an instrument connection control: enabled instruments, clock mode, DSO channel
 * counts and its WPF Dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace IXROREL
{
    public interface UC_Instrument_Connect_Interface
    {
        bool IsBertEnabled { get; set; }
        bool IsDsoEnabled { get; set; }
        bool IsTdrEnabled { get; set; }
        Si5436Mode Si5436Mode { get; set; }
        int NumDsoChannelsEnabled { get; set; }
        int MaxNumDsoChannelsSupported { get; }
        /// <summary>
        /// Lets callers run work on the control's UI thread.
        /// </summary>
        Dispatcher Dispatcher { get; }
    }
}
