/*
 * Modal dialog window showing a title, message content of any type, an optional icon and a set of
 * buttons described by a DialogButtonsOption. Show builds the window, using DialogButtonsOk when
 * no buttons are given, opens it modally and returns Result once it closes. The window is its own
 * DataContext, so bindings in it resolve against Message, ButtonsOption and IconSource, with
 * changes announced through PropertyChanged. Clicking a button, or pressing Return or Escape when
 * the option set names a button for that key, copies that button's Result and closes; closing any
 * other way leaves Result at Cancel.
 */
namespace Fenlato.UI.Framework
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using Fenlato.UI.Framework.Utilities;

    /// <summary>
    /// interaction logic for MessageBox.xaml
    /// </summary>
    public partial class MessageBox : ChromeWindow, INotifyPropertyChanged
    {
        #region Members

        DialogButtonsOption _buttons;
        #endregion

        /// <summary>
        /// Message is get-only and set here, before DataContext, so bindings read it as soon as the
        /// context is set; ButtonsOption is set last and raises PropertyChanged.
        /// </summary>
        public MessageBox(
            string title,
            object messageContent,
            DialogButtonsOption buttons)
        {
            InitializeComponent();

            this.Title = title;
            this.Message = messageContent;
            this.DataContext = this;
            this.ButtonsOption = buttons;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties
        public DialogButtonsOption ButtonsOption { get => this._buttons; set { this._buttons = value; this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ButtonsOption")); } }

        public object Message { get; }

        /// <summary>
        /// Cancel is what Show returns when the window closes without a button press or key
        /// shortcut.
        /// </summary>
        public DialogResult Result { get; set; } = Fenlato.UI.Framework.DialogResult.Cancel;

        #endregion


        #region Methods
        /// <summary>
        /// Blocks until the dialog closes, as ShowDialog does, and then reads the Result left by
        /// Button_Click. Setting IconType raises PropertyChanged for IconSource.
        /// </summary>
        public static DialogResult Show(string title, object messageContent, DialogButtonsOption buttons = null,IconType icon = IconType.None, System.Windows.Window owner=null)
        {
            if (buttons == null)
            {
                buttons = new DialogButtonsOk();
            }
            MessageBox msgBox = new MessageBox(title, messageContent, buttons);
            msgBox.Loaded += MsgBox_Loaded;
            msgBox.Owner = owner;
            msgBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            msgBox.IconType = icon;
            msgBox.ShowDialog();
            return msgBox.Result;
        }

        static void MsgBox_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Each button's DataContext is its DialogButton item, whose Result becomes the dialog's;
        /// setting DialogResult to true ends ShowDialog. The key handler reuses this method by
        /// passing the found button as sender.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var result = ((DialogButton)((GradiantButton)sender).DataContext).Result;
            this.Result = result;
            this.DialogResult = true;
            this.Close();
        }

        IconType _iconType = IconType.None;

        /// <summary>
        /// Announces IconSource, not IconType, because IconSource is computed from this field.
        /// </summary>
        public IconType IconType { get => this._iconType; set { this._iconType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IconSource"));
            }
        }

        /// <summary>
        /// Maps the icon type to a pack URI under the library's Assets/Icons folder, e.g. Warning
        /// gives a URI ending in warning.svg; each case opens that resource stream before returning
        /// the URI. None and any value without a case return null.
        /// </summary>
        public string IconSource
        {
            get
            {
                string prefix = "pack://application:,,,/Fenlato.UI.Framework;component/Assets/Icons/";
                switch (_iconType)
                {
                    case IconType.Info:
                        prefix += "info.svg";
                        System.IO.Stream iStream = Application.GetResourceStream(new Uri(prefix)).Stream;
                        using (System.IO.StreamReader iReader = new System.IO.StreamReader(iStream))
                        {
                            string iText = iReader.ReadToEnd();
                        }
                        return prefix;
                    case IconType.Error:
                        prefix += "error.svg";
                        System.IO.Stream eStream = Application.GetResourceStream(new Uri(prefix)).Stream;
                        using (System.IO.StreamReader eReader = new System.IO.StreamReader(eStream))
                        {
                            string eText = eReader.ReadToEnd();
                        }
                        return prefix;
                    case IconType.Warning:
                        prefix += "warning.svg";
                        System.IO.Stream wStream = Application.GetResourceStream(new Uri(prefix)).Stream;
                        using (System.IO.StreamReader wReader = new System.IO.StreamReader(wStream))
                        {
                            string wText = wReader.ReadToEnd();
                        }
                        return prefix;
                    case IconType.Question:
                        prefix += "question.svg";
                        System.IO.Stream qStream = Application.GetResourceStream(new Uri(prefix)).Stream;
                        using (System.IO.StreamReader qReader = new System.IO.StreamReader(qStream))
                        {
                            string qText = qReader.ReadToEnd();
                        }
                        return prefix;
                    case IconType.Success:
                        prefix += "success.svg";
                        System.IO.Stream sStream = Application.GetResourceStream(new Uri(prefix)).Stream;
                        using (System.IO.StreamReader sReader = new System.IO.StreamReader(sStream))
                        {
                            string sText = sReader.ReadToEnd();
                        }
                        return prefix;

                    default:
                        break;
                }

                return null;
            }
        }

        /// <summary>
        /// Return and Escape stand for the option set's EnterButton and EscapeButton. When one is
        /// set, its generated container in the buttons list is found, the GradiantButton inside it
        /// is passed to Button_Click and the key is marked handled; with a null entry the key
        /// passes on untouched.
        /// </summary>
        private void ChromeWindow_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.Return:
                    if (ButtonsOption.EnterButton != null)
                    {
                        FrameworkElement enterbutton = buttons.ItemContainerGenerator.ContainerFromItem(ButtonsOption.EnterButton) as FrameworkElement;
                        this.Button_Click(UIHelpers.FindChild<GradiantButton>(enterbutton, ""), new RoutedEventArgs());
                        e.Handled = true;
                    }
                    break;
                case System.Windows.Input.Key.Escape:
                    if (ButtonsOption.EscapeButton != null)
                    {
                        FrameworkElement escbutton = buttons.ItemContainerGenerator.ContainerFromItem(ButtonsOption.EscapeButton) as FrameworkElement;
                        this.Button_Click(UIHelpers.FindChild<GradiantButton>(escbutton, ""), new RoutedEventArgs());
                        e.Handled = true;
                    }
                    break;
            }
        }
        #endregion


    }
}
