using System;
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Event Arguments that are raised when the user tries to close an item by clicking the 'X'.
    /// </summary>
    public class CloseTabEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the CloseTabEventArgs class.
        /// </summary>
        public CloseTabEventArgs() { }

        /// <summary>
        /// Initializes a new instance of the CloseTabEventArgs class.
        /// </summary>
        /// <param name="index">The index of the tab that is closing.</param>
        public CloseTabEventArgs(int index)
        {
            // The index is taken as passed and not checked against any tab collection, so the
            // handler has to validate it.
            TabIndex = index;
        }

        /// <summary>
        /// Gets or sets the index of the tab that is closing.
        /// </summary>
        public int TabIndex { get; set; }
    }
}
