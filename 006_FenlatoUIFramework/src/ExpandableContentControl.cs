/*
 * A templated, collapsible container. HeaderContent and Content hold what the template shows,
 * IsExpanded decides whether the body is open, and the header properties style the header area.
 * Any change of IsExpanded, whether through the setter, a binding or ToggleExpandedCommand, runs
 * OnIsExpandedChanged, which raises the plain IsExpandedChanged event for code that doesn't bind.
 * The command is built on first read and then reused, so a template can bind a header click to it.
 * Nested XAML content lands in Content because of the ContentProperty attribute.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Fenlato.UI.Framework.Utilities;

namespace Fenlato.UI.Framework
{
    [ContentProperty(nameof(Content))]
    public class ExpandableContentControl : Control
    {
        public static readonly DependencyProperty HeaderContentProperty =
                DependencyProperty.Register(nameof(HeaderContent), typeof(object), typeof(ExpandableContentControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ContentProperty =
                DependencyProperty.Register(nameof(Content), typeof(object), typeof(ExpandableContentControl), new PropertyMetadata(null));

        /// <summary>
        /// Starts expanded. The callback runs only when the effective value actually changes, not
        /// when the same value is assigned again.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
                DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(ExpandableContentControl),
                    new PropertyMetadata(true, OnIsExpandedChanged));

        public static readonly DependencyProperty CornerRadiusProperty =
                DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(ExpandableContentControl),
                    new PropertyMetadata(default(CornerRadius)));

        /// <summary>
        /// The header fill and border brush both default to Transparent, so the header draws
        /// neither until they are set.
        /// </summary>
        public static readonly DependencyProperty HeaderBackgroundProperty =
                DependencyProperty.Register(nameof(HeaderBackground), typeof(Brush), typeof(ExpandableContentControl),
                    new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty HeaderBorderBrushProperty =
                DependencyProperty.Register(nameof(HeaderBorderBrush), typeof(Brush), typeof(ExpandableContentControl),
                    new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty HeaderBorderThicknessProperty =
                DependencyProperty.Register(nameof(HeaderBorderThickness), typeof(Thickness), typeof(ExpandableContentControl),
                    new PropertyMetadata(new Thickness(0)));

        public static readonly DependencyProperty HeaderVisibleProperty =
                DependencyProperty.Register(nameof(HeaderVisible), typeof(bool), typeof(ExpandableContentControl),
                    new PropertyMetadata(true));

        /// <summary>
        /// NaN by default, the value WPF uses for an unset, automatically sized height.
        /// </summary>
        public static readonly DependencyProperty HeaderHeightProperty =
                DependencyProperty.Register(nameof(HeaderHeight), typeof(double), typeof(ExpandableContentControl),
                    new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty AlwaysExpandedProperty =
                DependencyProperty.Register(nameof(AlwaysExpanded), typeof(bool), typeof(ExpandableContentControl),
                    new PropertyMetadata(false));

        /// <summary>
        /// Backing field for the toggle command. It is null until ToggleExpandedCommand is first
        /// read.
        /// </summary>
        private ICommand _toggleExpandedCommand;

        /// <summary>
        /// Makes WPF look up the default style, and so the template, keyed by this type rather than
        /// by Control.
        /// </summary>
        static ExpandableContentControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                    typeof(ExpandableContentControl),
                    new FrameworkPropertyMetadata(typeof(ExpandableContentControl)));
        }

        public event EventHandler IsExpandedChanged;

        /// <summary>
        /// The property system calls this only on a real change, so handlers see one event per
        /// flip. The event carries EventArgs.Empty, and listeners read IsExpanded for the new
        /// state.
        /// </summary>
        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ExpandableContentControl)d;
            source.IsExpandedChanged?.Invoke(source, EventArgs.Empty);
        }

        public object HeaderContent
        {
            get => GetValue(HeaderContentProperty);
            set => SetValue(HeaderContentProperty, value);
        }

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public Brush HeaderBackground
        {
            get => (Brush)GetValue(HeaderBackgroundProperty);
            set => SetValue(HeaderBackgroundProperty, value);
        }

        public Brush HeaderBorderBrush
        {
            get => (Brush)GetValue(HeaderBorderBrushProperty);
            set => SetValue(HeaderBorderBrushProperty, value);
        }

        public Thickness HeaderBorderThickness
        {
            get => (Thickness)GetValue(HeaderBorderThicknessProperty);
            set => SetValue(HeaderBorderThicknessProperty, value);
        }

        public bool HeaderVisible
        {
            get => (bool)GetValue(HeaderVisibleProperty);
            set => SetValue(HeaderVisibleProperty, value);
        }

        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            set => SetValue(HeaderHeightProperty, value);
        }

        public bool AlwaysExpanded
        {
            get => (bool)GetValue(AlwaysExpandedProperty);
            set => SetValue(AlwaysExpandedProperty, value);
        }

        /// <summary>
        /// Created on first access and cached, so every binding gets the same instance. Executing
        /// it inverts IsExpanded: true becomes false, and the change callback fires once.
        /// </summary>
        public ICommand ToggleExpandedCommand
        {
            get
            {
                if (_toggleExpandedCommand == null)
                {
                    _toggleExpandedCommand = new RelayCommand(
                            _ =>
                            {
                                IsExpanded = !IsExpanded;
                            },
                            _ => true);
                }

                return _toggleExpandedCommand;
            }
        }
    }
}
