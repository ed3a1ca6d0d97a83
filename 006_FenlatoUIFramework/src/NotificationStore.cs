using System.Linq;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// The application's alerts that NotificationHost shows. Each alert is removed after its
    /// PopupTime in seconds; the timer fires off the UI thread, hence the AsyncObservableCollection.
    /// </summary>
    public class NotificationStore
    {
        public AsyncObservableCollection<AlertWrapper> Alerts { get; } = new AsyncObservableCollection<AlertWrapper>();

        public void Add(Alert alert)
        {
            var wrapper = new AlertWrapper { Alert = alert, Timer = new System.Timers.Timer(alert.PopupTime * 1000.0) { AutoReset = false } };
            wrapper.Timer.Elapsed += (sender, e) => Remove(wrapper);
            Alerts.Add(wrapper);
            wrapper.Timer.Start();
        }

        private void Remove(AlertWrapper wrapper)
        {
            wrapper.Timer?.Dispose();
            Alerts.Remove(wrapper);
        }

        public void Remove(Alert alert)
        {
            var wrapper = Alerts.FirstOrDefault(w => w.Alert == alert);
            if (wrapper != null)
                Remove(wrapper);
        }
    }
}
