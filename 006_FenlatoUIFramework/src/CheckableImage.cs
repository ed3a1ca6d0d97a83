using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Extends the <see cref="Control"/> class with a boolean property indicating a certain state similar to <see cref="T:System.Windows.Controls.CheckBox"/> etc.
    /// </summary>
    public abstract class CheckableImage : Control
    {
        /// <summary>
        /// Image properties are plain strings; the control template decides how they are loaded and
        /// shown.
        /// </summary>
        public static readonly DependencyProperty EnabledImageProperty =
           DependencyProperty.Register("EnabledImage", typeof(string),
           typeof(CheckableImage));

        public static readonly DependencyProperty HoverImageProperty =
            DependencyProperty.Register("HoverImage", typeof(string),
            typeof(CheckableImage));

        public static readonly DependencyProperty DisabledImageProperty =
            DependencyProperty.Register("DisabledImage", typeof(string),
            typeof(CheckableImage));
        
        /// <summary>
        /// Identifies the <see cref="IsChecked"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool),
            typeof(CheckableImage), new PropertyMetadata(IsCheckedPropertyChanged));

        /// <summary>
        /// Subclasses override the style key again, so each uses its own default template.
        /// </summary>
        static CheckableImage()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckableImage),
                new FrameworkPropertyMetadata(typeof(CheckableImage)));
        }

        /// <summary>
        /// Occurs when the value of the <see cref="IsChecked"/> property changes.
        /// </summary>
        private static void IsCheckedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {	// When the IsChecked property changes
            // Runs only when IsChecked actually changes value, because setting the same value
            // raises no callback.
            var self = (CheckableImage)d;

            // execute the appropriate command
            ICommand command;
            // The Checked or Unchecked command runs first, then CheckedChangedCommand. Each runs
            // only if CanExecute returns true for its own parameter.
            if (self.IsChecked)
            {
                command = self.CheckedCommand;
                if (command != null && command.CanExecute(self.CheckedCommandParameter))
                    command.Execute(self.CheckedCommandParameter);
            }
            else
            {
                command = self.UncheckedCommand;
                if (command != null && command.CanExecute(self.UncheckedCommandParameter))
                    command.Execute(self.UncheckedCommandParameter);
            }

            command = self.CheckedChangedCommand;
            if (command != null && command.CanExecute(self.CheckedChangedCommandParameter))
                command.Execute(self.CheckedChangedCommandParameter);
        }

        /// <summary>
        /// Identifies the <see cref="CheckedCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CheckedCommandProperty =
            DependencyProperty.Register("CheckedCommand", typeof(ICommand),
            typeof(CheckableImage));

        /// <summary>
        /// Identifies the <see cref="CheckedCommandParameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CheckedCommandParameterProperty =
            DependencyProperty.Register("CheckedCommandParameter", typeof(object),
            typeof(CheckableImage));

        /// <summary>
        /// Identifies the <see cref="UncheckedCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UncheckedCommandProperty =
            DependencyProperty.Register("UncheckedCommand", typeof(ICommand),
            typeof(CheckableImage));

        /// <summary>
        /// Identifies the <see cref="UncheckedCommandParameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UncheckedCommandParameterProperty =
            DependencyProperty.Register("UncheckedCommandParameter", typeof(object),
            typeof(CheckableImage));

        /// <summary>
        /// Identifies the <see cref="CheckedChangedCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CheckedChangedCommandProperty =
            DependencyProperty.Register("CheckedChangedCommand", typeof(ICommand),
            typeof(CheckableImage));

        /// <summary>
        /// Identifies the <see cref="CheckedChangedCommandParameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CheckedChangedCommandParameterProperty =
            DependencyProperty.Register("CheckedChangedCommandParameter", typeof(object),
            typeof(CheckableImage));

        /// <summary>
        /// Gets or sets the command to execute when the image is going to be selected.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Windows.Input.ICommand"/> to execute.
        /// </returns>
        public ICommand CheckedCommand
        {
            get { return (ICommand)GetValue(CheckedCommandProperty); }
            set { SetValue(CheckedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command parameter for the command to execute when the value of the <see cref="IsChecked"/> property is <c>true</c>.
        /// </summary>
        /// <returns>
        /// The command parameter.
        /// </returns>
        public object CheckedCommandParameter
        {
            get { return GetValue(CheckedCommandParameterProperty); }
            set { SetValue(CheckedCommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command to execute when the image is going to be unselected.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Windows.Input.ICommand"/> to execute.
        /// </returns>
        public ICommand UncheckedCommand
        {
            get { return (ICommand)GetValue(UncheckedCommandProperty); }
            set { SetValue(UncheckedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command parameter for the command to execute when the value of the <see cref="IsChecked"/> property is <c>false</c>.
        /// </summary>
        /// <returns>
        /// The command parameter.
        /// </returns>
	    public object UncheckedCommandParameter
        {
            get { return GetValue(UncheckedCommandParameterProperty); }
            set { SetValue(UncheckedCommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command to execute when the value of the <see cref="IsChecked"/> property changes.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Windows.Input.ICommand"/> to execute.
        /// </returns>
        public ICommand CheckedChangedCommand
        {
            get { return (ICommand)GetValue(CheckedChangedCommandProperty); }
            set { SetValue(CheckedChangedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command parameter for the command to execute when the value of the <see cref="IsChecked"/> property changes.
        /// </summary>
        /// <returns>
        /// The command parameter.
        /// </returns>
        public object CheckedChangedCommandParameter
        {
            get { return GetValue(CheckedChangedCommandParameterProperty); }
            set { SetValue(CheckedChangedCommandParameterProperty, value); }
        }

        public string EnabledImage
        {
            get { return (string)GetValue(EnabledImageProperty); }
            set { SetValue(EnabledImageProperty, value); }
        }

        public string DisabledImage
        {
            get { return (string)GetValue(DisabledImageProperty); }
            set { SetValue(DisabledImageProperty, value); }
        }

        public string HoverImage
        {
            get { return (string)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current image is in the "Checked" state.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this image is in the "Checked" state; otherwise, <c>false</c>.
        /// </returns>
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }
    }
}
