/*
 * A content control that shows a message with an icon and a text colour chosen by an alert level.
 * Setting AlertLevel runs OnAlertLevelChanged, which picks a Windows system icon, converts it to a
 * WPF image through GetSystemIconImageSource, and stores it in Icon along with a matching
 * MessageForeground brush. The other properties are plain dependency properties with no logic of
 * their own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Fenlato.UI.Framework
{
    public class TextMessage : ContentControl
    {
        /// <summary>
        /// Each level maps to one icon and one brush in OnAlertLevelChanged.
        /// </summary>
        public enum Alert_Level
        {
            Info,
            Warning,
            Error,
            Success
        }

        /// <summary>
        /// Info is the default. A change callback runs only when the value actually changes, so an
        /// instance left at Info gets no Icon or MessageForeground from that callback.
        /// </summary>
        public static readonly DependencyProperty AlertLevelProperty = DependencyProperty.Register("AlertLevel", typeof(Alert_Level), typeof(TextMessage), new PropertyMetadata(Alert_Level.Info, OnAlertLevelChanged));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(TextMessage));

        /// <summary>
        /// Registered without metadata, so IconWidth and IconHeight start at 0, as does IconHeight
        /// below.
        /// </summary>
        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.Register("IconWidth", typeof(double), typeof(TextMessage));

        public static readonly DependencyProperty IconHeightProperty = DependencyProperty.Register("IconHeight", typeof(double), typeof(TextMessage));

        public static readonly DependencyProperty MessageForegroundProperty = DependencyProperty.Register("MessageForeground", typeof(Brush), typeof(TextMessage));

        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(TextMessage));

        /// <summary>
        /// Messages wrap unless set otherwise.
        /// </summary>
        public static readonly DependencyProperty MessageWrappingProperty = DependencyProperty.Register("MessageWrapping", typeof(TextWrapping), typeof(TextMessage), new PropertyMetadata(TextWrapping.Wrap));

        public Alert_Level AlertLevel
        {
            get
            {
                return (Alert_Level)GetValue(AlertLevelProperty);
            }
            set
            {
                SetValue(AlertLevelProperty, value);
            }
        }

        public ImageSource Icon
        {
            get
            {
                return (ImageSource)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        public double IconWidth
        {
            get
            {
                return (double)GetValue(IconWidthProperty);
            }
            set
            {
                SetValue(IconWidthProperty, value);
            }
        }

        public double IconHeight
        {
            get
            {
                return (double)GetValue(IconHeightProperty);
            }
            set
            {
                SetValue(IconHeightProperty, value);
            }
        }

        public Brush MessageForeground
        {
            get
            {
                return (Brush)GetValue(MessageForegroundProperty);
            }
            set
            {
                SetValue(MessageForegroundProperty, value);
            }
        }

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }


        public TextWrapping MessageWrapping
        {
            get
            {
                return (TextWrapping)GetValue(MessageWrappingProperty);
            }
            set
            {
                SetValue(MessageWrappingProperty, value);
            }
        }

        /// <summary>
        /// Points WPF at the style keyed to TextMessage, so the theme's default style supplies the
        /// control's look.
        /// </summary>
        static TextMessage() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextMessage), new FrameworkPropertyMetadata(typeof(TextMessage)));
        }
        
        private static void OnAlertLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback writes local values. An Icon or MessageForeground set directly is
            // replaced on the next level change, and it wins again if set after that change.
            TextMessage textMessage = d as TextMessage;
            if (textMessage != null)
            {
                switch (textMessage.AlertLevel)
                {
                    case Alert_Level.Info:
                        textMessage.Icon = GetSystemIconImageSource(System.Drawing.SystemIcons.Information);
                        textMessage.MessageForeground = Brushes.Blue;
                        break;
                    case Alert_Level.Warning:
                        textMessage.Icon = GetSystemIconImageSource(System.Drawing.SystemIcons.Warning);
                        textMessage.MessageForeground = Brushes.Yellow;
                        break;
                    case Alert_Level.Error:
                        textMessage.Icon = GetSystemIconImageSource(System.Drawing.SystemIcons.Error);
                        textMessage.MessageForeground = Brushes.Red;
                        break;
                    // Success has no system icon of its own; it reuses the Information icon and
                    // differs only by its green text.
                    case Alert_Level.Success:
                        textMessage.Icon = GetSystemIconImageSource(System.Drawing.SystemIcons.Information);
                        textMessage.MessageForeground = Brushes.Green;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a WPF BitmapSource from the icon's native handle. Int32Rect.Empty takes the whole
        /// icon, and empty size options keep the icon's own size. Each call creates a new bitmap.
        /// </summary>
        public static ImageSource GetSystemIconImageSource(System.Drawing.Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
