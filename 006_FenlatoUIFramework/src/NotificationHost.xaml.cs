/*
 * Templated control whose static constructor creates a single NotificationStore shared by all
 * instances through a public static field, and points WPF at a default style keyed by
 * NotificationHost.
 */
using Fenlato.UI.Framework.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Fenlato.UI.Framework
{
    public class NotificationHost : Control
    {
        public static NotificationStore NotificationStore;

        static NotificationHost()
        {
            NotificationHost.NotificationStore = new NotificationStore();
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NotificationHost), new FrameworkPropertyMetadata(typeof(NotificationHost)));
        }

        public NotificationHost()
        {

        }

    }
}
