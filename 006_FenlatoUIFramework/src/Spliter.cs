/*
 * A grid splitter that sets the MinHeight of the grid rows just above and below its own row, and
 * hides or restores the lower row's Height. Four dependency properties hold these settings, and a
 * change to IsLowerRowExpanded updates the lower row's minimum at once. OnApplyTemplate hooks
 * handlers onto the template part PART_Spliter. When that part initializes, both row minimums are
 * set and the lower row's height is saved; when its visibility changes, the lower row is set to
 * zero or restored. The saved height field is the state the two handlers share.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenlato.UI.Framework
{
    public class Spliter : GridSplitter
    {

        /// <summary>
        /// Template part found in OnApplyTemplate, kept so its handlers can be removed when a
        /// template is applied again.
        /// </summary>
        private GridSplitter sp;
        /// <summary>
        /// Lower row height saved at initialization or on hide; it is given back on show only when
        /// the row's actual height is zero.
        /// </summary>
        private GridLength height;        

        public static readonly DependencyProperty LowerRowHeightProperty;
        public static readonly DependencyProperty LowerRowMinHeightProperty;
        public static readonly DependencyProperty UpperRowMinHeightProperty;
        public static readonly DependencyProperty IsLowerRowExpandedProperty;

         static Spliter()
         {
            // Makes the default style lookup use this type as its key, so a theme style for
            // Spliter is applied instead of the GridSplitter one.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Spliter), new FrameworkPropertyMetadata(typeof(Spliter)));

            // No metadata is given, so the double properties default to 0.0 and IsLowerRowExpanded
            // to false.
            LowerRowHeightProperty = DependencyProperty.Register("LowerRowHeight", typeof(double), typeof(Spliter));
            LowerRowMinHeightProperty = DependencyProperty.Register("LowerRowMinHeight", typeof(double), typeof(Spliter));
            UpperRowMinHeightProperty = DependencyProperty.Register("UpperRowMinHeight", typeof(double), typeof(Spliter));
            // Only this property has a change callback; the other three are read just at
            // initialization or on a visibility change.
            IsLowerRowExpandedProperty = DependencyProperty.Register("IsLowerRowExpanded", typeof(bool), typeof(Spliter), new PropertyMetadata(IsLowerRowExpandedPropertyChanged));
         }

        public Spliter()
        {
            LowerRowHeight = 0;
        }
        
        public bool IsLowerRowExpanded
        {
            get
            {
                return (bool)GetValue(IsLowerRowExpandedProperty);
            }
            set
            {
                SetValue(IsLowerRowExpandedProperty, value);
            }
        }

        public double UpperRowMinHeight
        {
            get
            {
                return (double)GetValue(UpperRowMinHeightProperty);
            }
            set
            {
                SetValue(UpperRowMinHeightProperty, value);
            }
        }

        public double LowerRowHeight
        {
            get
            {
                return (double)GetValue(LowerRowHeightProperty);
            }
            set
            {
                SetValue(LowerRowHeightProperty, value);
            }
        }

        public double LowerRowMinHeight
        {
            get
            {
                return (double)GetValue(LowerRowMinHeightProperty);
            }
            set
            {
                SetValue(LowerRowMinHeightProperty, value);
            }
        }

        /// <summary>
        /// Runs on each change of IsLowerRowExpanded: true gives the next row LowerRowMinHeight as
        /// its minimum, false gives 0. A splitter in row 2 of a three-row grid has index + 1 = 3,
        /// which is not below 3, so nothing changes.
        /// </summary>
        public static void IsLowerRowExpandedPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Grid grid = ((GridSplitter)sender).Parent as Grid;

            if (grid == null)
                return;

            int index = Grid.GetRow((Spliter)sender);
            if (index + 1 < grid.RowDefinitions.Count)
            {
                RowDefinition lowerRow = grid.RowDefinitions[index + 1];

                if ((bool)e.NewValue)
                {
                    // The callback is static, so the minimum is read from the sender through
                    // GetValue.
                    lowerRow.MinHeight = (double)((GridSplitter)sender).GetValue(LowerRowMinHeightProperty);
                }
                else
                {
                    lowerRow.MinHeight = 0;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            // Unhooks the part of the previous template, so a reapplied template leaves no
            // handlers on the old part.
            if (sp != null)
            {
                sp.IsVisibleChanged -= HideableGridSplitter_IsVisibleChanged;
                sp.Initialized -= HideableGridSplitter_Initialized;
            }

            base.OnApplyTemplate();
            sp = GetTemplateChild("PART_Spliter") as GridSplitter;

            // Removing before adding keeps a single subscription if the same part comes back.
            sp.IsVisibleChanged -= HideableGridSplitter_IsVisibleChanged;
            sp.IsVisibleChanged += HideableGridSplitter_IsVisibleChanged;

            sp.Initialized -= HideableGridSplitter_Initialized;
            sp.Initialized += HideableGridSplitter_Initialized;
            // A part that already finished initializing will not raise Initialized again, so the
            // handler is called directly.
            if (sp.IsInitialized)
                HideableGridSplitter_Initialized(sp, System.EventArgs.Empty);

        }

        private void HideableGridSplitter_Initialized(object sender, System.EventArgs e)
        {
            Grid grid = Parent as Grid;

            if (grid == null)
                return;

            int index = Grid.GetRow(this);
            if (index + 1 < grid.RowDefinitions.Count)
            {

                // Save the Height of LowerRow and Init the #LowerRowMinHeight
                RowDefinition lowerRow = grid.RowDefinitions[index + 1];
                // The saved height is given back when a hidden splitter shows again.
                height = lowerRow.Height;
                if (IsLowerRowExpanded)
                    lowerRow.MinHeight = LowerRowMinHeight;
                else
                    lowerRow.MinHeight = 0;

                // A splitter in row 0 has no upper row, so only the lower row's minimum is set.
                if (index == 0)
                    return;
                RowDefinition upperRow = grid.RowDefinitions[index - 1];
                upperRow.MinHeight = UpperRowMinHeight;
            }
        }

        /// <summary>
        /// Reads this control's own Visibility and parent Grid, not the IsVisible value in the
        /// event arguments.
        /// </summary>
        private void HideableGridSplitter_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Grid grid = Parent as Grid;

            if (grid == null)
                return;

            int index = Grid.GetRow(this);
            if (index + 1 < grid.RowDefinitions.Count)
            {
                RowDefinition lowerRow = grid.RowDefinitions[index + 1];
                if (Visibility == Visibility.Visible)
                {
                    // Showing again gives back the height saved when the splitter was hidden, so the
                    // lower panel opens again; an open row keeps its current height in pixels.
                    lowerRow.Height = lowerRow.ActualHeight == 0 ? height : new GridLength(lowerRow.ActualHeight);
                }
                else
                {
                    // Zero height hides the lower panel; its height is saved for showing again.
                    // MinHeight is reset on the next line, because a nonzero minimum would keep
                    // the row open.
                    height = lowerRow.Height;
                    lowerRow.Height = new GridLength(0);                    
                }
                // A collapsed lower row, or a hidden splitter's, keeps a zero minimum, so the
                // splitter can drag it fully shut.
                lowerRow.MinHeight = IsLowerRowExpanded && Visibility == Visibility.Visible ? LowerRowMinHeight : 0; 
            }
        }

    }
}
