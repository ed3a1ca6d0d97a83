/*
 * Extension methods that put a LoadingPanel over an element whose type carries a
 * ContentPropertyAttribute, and later take it away. The content property is found by reflection.
 * Single content is wrapped in a Grid named loadingPanelGrid with the panel on top, while a
 * Children collection gets the panel appended above every other child. The shared _pannels list
 * counts outstanding calls per container, so nested Show calls need as many Hide calls before the
 * panel is removed and the container is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Fenlato.UI.Framework
{
    public static class LoadingPanelOperations
    {
        /// <summary>
        /// Holds one entry per outstanding ShowLoadingPanel call. For example, two Show calls and
        /// then one Hide leave one entry, and the panel stays.
        /// </summary>
        private static List<UIElement> _pannels = new List<UIElement>();

        public static void ShowLoadingPanel(this UIElement container, double height = double.NaN, double width = double.NaN, double piCount = 2)
        {
            if (container == null) return;

            // The panel is already showing, so only the count grows and no second panel is added.
            if (_pannels.Contains(container))
            {
                _pannels.Add(container);
                return;
            }

            container.IsEnabled = false;

            var type = container.GetType();
            // Inherited attributes are included, so subclasses of ContentControl or Panel resolve
            // to Content or Children.
            var attributes = type.GetCustomAttributes(true);
            var contentProperty = attributes.FirstOrDefault(a => a is ContentPropertyAttribute) as ContentPropertyAttribute;
            if (contentProperty == null) return;

            PropertyInfo propertyInfo = type.GetProperty(contentProperty.Name);
            object value = propertyInfo.GetValue(container);

            var loadingPanel = new LoadingPanel();
            loadingPanel.Height = height;
            loadingPanel.Width = width;
            loadingPanel.PiCount = piCount;

            var grid = new Grid();
            grid.Name = "loadingPanelGrid";

            if (value is UIElement || value == null)
            {
                // The wrapper's name marks content that already holds a panel, so it is not
                // wrapped twice.
                if (value is Grid && (value as Grid).Name == "loadingPanelGrid")
                    return;

                _pannels.Add(container);
                // The content is cleared before it goes into the grid because a WPF element can
                // have only one logical parent. Adding it while the container still holds it would
                // throw.
                propertyInfo.SetValue(container, null);
                if (value != null)
                {
                    grid.Children.Add(value as UIElement);
                    ((UIElement)value).SetValue(Panel.ZIndexProperty, 0);
                }

                grid.Children.Add(loadingPanel);
                // Z-index 1, above the original content's 0, draws the panel on top.
                loadingPanel.SetValue(Panel.ZIndexProperty, 1);

                propertyInfo.SetValue(container, grid);
            }
            else if (value is UIElementCollection)
            {
                foreach (UIElement item in value as UIElementCollection)
                {
                    if ((item as FrameworkElement).Name == "loadingPanelGrid")
                        return;
                }

                _pannels.Add(container);

                // The defaults of 1 serve panels other than Grid. For a Grid the real counts are
                // read so the panel can span every row and column.
                var rowCount = 1;
                var columnCount = 1;
                var topZIndex = 0;

                if (container is Grid)
                {
                    rowCount = (container as Grid).RowDefinitions.Count;
                    columnCount = (container as Grid).ColumnDefinitions.Count;
                }

                foreach (UIElement item in value as UIElementCollection)
                {
                    if (item is LoadingPanel)
                        return;

                    var currentValue = (int)item.GetValue(Panel.ZIndexProperty);
                    topZIndex = topZIndex > currentValue ? topZIndex : currentValue;
                }

                (value as UIElementCollection).Add(loadingPanel);
                if (container is Grid)
                {    // adds loading panel to all grid rows and columns                
                    // A Grid with no definitions has an implicit single row and column, so a count
                    // of 0 leaves the span at its default.
                    if (rowCount > 0)
                        Grid.SetRowSpan(loadingPanel, rowCount);
                    if (columnCount > 0)
                        Grid.SetColumnSpan(loadingPanel, columnCount);
                }
                // One above the highest existing Z-index keeps the panel on top: children at 0, 3
                // and 1 give the panel 4.
                loadingPanel.SetValue(Panel.ZIndexProperty, topZIndex + 1);
            }

            container.UpdateLayout();
        }

        public static void HideLoadingPanel(this UIElement container)
        {
            if (container == null) return;

            // Each call removes one entry. If entries remain, an earlier Show is still outstanding
            // and the panel stays.
            if (_pannels.Contains(container))
                _pannels.Remove(container);

            if (_pannels.Contains(container))
                return;

            container.IsEnabled = true;

            var type = container.GetType();
            var attributes = type.GetCustomAttributes(true);
            var contentProperty = attributes.FirstOrDefault(a => a is ContentPropertyAttribute) as ContentPropertyAttribute;
            if (contentProperty == null) return;

            PropertyInfo propertyInfo = type.GetProperty(contentProperty.Name);
            object value = propertyInfo.GetValue(container);

            if (value is UIElement)
            {
                // Only the wrapper made by ShowLoadingPanel is unwrapped; any other content is
                // left as it is.
                if (!(value is Grid) || value is Grid && (value as Grid).Name != "loadingPanelGrid")
                    return;

                var grid = value as Grid;
                UIElement elem = null;
                // The first child that is not the LoadingPanel is the original content.
                foreach (var elem2 in grid.Children)
                {
                    if (!(elem2 is LoadingPanel))
                    {
                        elem = elem2 as UIElement;
                        break;
                    }
                }

                // Removed from the wrapper first, so it has no logical parent when it becomes the
                // container's content again.
                grid.Children.Remove(elem);

                propertyInfo.SetValue(container, elem);
            }
            else if (value is UIElementCollection)
            {
                foreach (UIElement item in value as UIElementCollection)
                {
                    if (item is LoadingPanel)
                    {
                        (value as UIElementCollection).Remove(item);
                        // Stopping after the first removal avoids going on enumerating a
                        // collection that has just changed, which would throw.
                        break;
                    }
                }
            }

            container.UpdateLayout();
        }
    }
}
