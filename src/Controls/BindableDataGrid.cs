/*
 * Adds a bindable collection of the selected rows to the DataGrid. The selection is otherwise only
 * reachable through the read-only SelectedItems. Each SelectionChanged event rewrites that
 * collection in place, so anything bound to it sees the change through collection notifications.
 */
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace SYSlog.Controls
{
    public class BindableDataGrid : DataGrid
    {
        public ObservableCollection<object> SelectedItemsList
        {
            get { return (ObservableCollection<object>)GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }
        /// <summary>
        /// The property-changed callback does nothing, so assigning a new collection only replaces
        /// the stored value. Later selection changes are then written into whichever collection is
        /// current.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsListProperty =
            DependencyProperty.Register("SelectedItemsList",
             typeof(ObservableCollection<object>), typeof(BindableDataGrid),
              new PropertyMetadata((s, e) =>
              {
              }));

        public BindableDataGrid()
            : base()
        {
            // Each grid gets its own collection here instead of a metadata default, so separate
            // instances never share one list.
            SelectedItemsList = new ObservableCollection<object>();
            SelectionChanged += (sender, e) =>
            {
                // With several rows selected the list is rebuilt to match SelectedItems. Otherwise
                // the list holds only SelectedItem, which is null when nothing is selected.
                if (SelectedItems.Count > 1)
                {
                    // Clear followed by one Add per item means observers see a reset and then
                    // every selected row added again, even if most rows were already selected.
                    SelectedItemsList.Clear();
                    foreach (object o in SelectedItems)
                    {
                        SelectedItemsList.Add(o);
                    }
                }
                else
                {
                    // Any exception raised while clearing or adding, including one thrown by a
                    // handler of the collection's change events, is discarded. The list may then
                    // be left empty.
                    try
                    {
                        SelectedItemsList.Clear();
                        SelectedItemsList.Add(SelectedItem);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            };
        }
    }
}
