/*
 * Holds one alert: its message, its AlertType (default info) and a PopupTime that defaults to 3.
 */
using System;

namespace Fenlato.UI.Framework
{
    public class Alert
    {
        public int PopupTime { get; set; } = 3;
        public string Message { get; set; }
        public AlertType Type { get; set; } = AlertType.info;
    }
}
