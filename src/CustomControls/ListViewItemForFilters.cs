/*
 * ListViewItem that records which filter list it belongs to and registers a double-click handler
 * when it is built, so that the filter controller can move it between lists and rewire it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GraphOfSystemDependencies.CustomControls
{
    public class ListViewItemForFilters : ListViewItem
    {
        public enum ItemStatus { Selected, Unselected }
        public ItemStatus Status;

        public ListViewItemForFilters()
        {

        }

        public ListViewItemForFilters(ItemStatus status, object content, MouseButtonEventHandler doubleClickEventHandler)
        {
            Status = status;
            Content = content;
            MouseDoubleClick += doubleClickEventHandler;
        }
    }
}
