/*
 * Describes the button sets a dialog can show. Each DialogButton pairs a DialogResult with a
 * display label, and a DialogButtonsOption holds an ordered ObservableCollection of them plus the
 * buttons chosen for Enter and Escape. The preset subclasses fill the collection in their
 * constructors and pick those two keys, while the custom set only copies a given list. Label and
 * Buttons raise PropertyChanged so bound views refresh.
 */
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Fenlato.UI.Framework.Utilities;

namespace Fenlato.UI.Framework
{
    public class DialogButton : INotifyPropertyChanged
    {
        private string _label;
        /// <summary>
        /// With no arguments this builds an Ok button labelled "Ok". The label goes through its
        /// setter, but no handler can be attached yet.
        /// </summary>
        public DialogButton(DialogResult dbe = DialogResult.Ok, string label = "Ok")
        {
            this.Result = dbe;
            this.Label = label;
        }

        public DialogResult Result { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including one that repeats the
        /// current text.
        /// </summary>
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Label"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class DialogButtonsOption : INotifyPropertyChanged
    {
        private ObservableCollection<DialogButton> _buttons;
        /// <summary>
        /// Both stay null unless a subclass or caller sets them, so no button is chosen for that
        /// key.
        /// </summary>
        public DialogButton EnterButton { get; set; } = null;

        public DialogButton EscapeButton { get; set; } = null;

        public DialogButtonsOption()
        {
            this.Buttons = new ObservableCollection<DialogButton>();
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Replacing the whole collection raises PropertyChanged here. Adding or removing items is
        /// reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<DialogButton> Buttons
        {
            get
            {
                return _buttons;
            }
            set
            {
                _buttons = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Buttons"));
            }
        }
    }

    /// <summary>
    /// The single button is both the Enter and the Escape button.
    /// </summary>
    public class DialogButtonsOk : DialogButtonsOption
    {
        public DialogButtonsOk()
        {
            var buttonOk = new DialogButton(DialogResult.Ok, "Ok");

            this.Buttons.Add(buttonOk);

            this.EnterButton = buttonOk;
            this.EscapeButton = buttonOk;
        }
    }


    public class DialogButtonsCancel : DialogButtonsOption
    {
        public DialogButtonsCancel()
        {
            var buttonCancel = new DialogButton(DialogResult.Cancel, "Cancel");

            this.Buttons.Add(buttonCancel);

            this.EscapeButton = buttonCancel;
            this.EnterButton = buttonCancel;
        }
    }

    /// <summary>
    /// The order of Add calls sets the collection order: Ok first, Cancel second. Enter maps to Ok
    /// and Escape to Cancel.
    /// </summary>
    public class DialogButtonsOkCancel : DialogButtonsOption
    {
        public DialogButtonsOkCancel()
        {
            var buttonOk = new DialogButton(DialogResult.Ok, "Ok");

            this.Buttons.Add(buttonOk);

            var buttonCancel = new DialogButton(DialogResult.Cancel, "Cancel");

            this.Buttons.Add(buttonCancel);

            this.EnterButton = buttonOk;
            this.EscapeButton = buttonCancel;
        }
    }

    public class DialogButtonsYesNo : DialogButtonsOption
    {
        public DialogButtonsYesNo()
        {
            var buttonYes = new DialogButton(DialogResult.Yes, "Yes");

            this.Buttons.Add(buttonYes);

            var buttonNo = new DialogButton(DialogResult.No, "No");

            this.Buttons.Add(buttonNo);

            this.EnterButton = buttonYes;
            this.EscapeButton = buttonNo;
        }
    }

    /// <summary>
    /// Copies the items in order, so later changes to the list do not reach Buttons. EnterButton
    /// and EscapeButton stay null. A null list throws at the loop.
    /// </summary>
    public class DialogButtonsCustom : DialogButtonsOption
    {
        public DialogButtonsCustom(List<DialogButton> buttons)
        {
            foreach (var button in buttons)
                this.Buttons.Add(button);
        }
    }
}
