using System.Windows;
using System.Windows.Media;

namespace Fenlato.UI.Framework.Utilities
{
    public static class UIHelpers
    {
        /// <summary>
        /// Depth-first search of the visual tree below parent for the first T with the given name,
        /// or the first T when the name is empty; null when there is none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
                return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (string.IsNullOrEmpty(childName) || (child is FrameworkElement fe && fe.Name == childName)))
                    return found;
                T deeper = FindChild<T>(child, childName);
                if (deeper != null)
                    return deeper;
            }
            return null;
        }
    }
}
