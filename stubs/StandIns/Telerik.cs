// Stand-in for the third-party control library (Telerik.Windows.Controls): only the members that the pages' click handlers use.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Empty here; the library's RadButton adds properties such as CornerRadius.
    /// </summary>
    public class RadButton : Button
    {
    }

    public class RadRowItem : Control
    {
        public object Item { get; set; }
    }

    public static class ParentOfTypeExtensions
    {
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (DependencyObject parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T)
                {
                    return (T)parent;
                }
            }
            return null;
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : RadRowItem
    {
    }
}
