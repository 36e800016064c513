using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace SYSlog.Views
{
    /// <summary>
    /// This class controls the list view of the filter view.
    /// </summary>
    public partial class FilterList : UserControl
    {
        
        public FilterList()
        {
            // Only loads the XAML and creates its named elements; this control sets up nothing
            // else.
            InitializeComponent();

        }

        
        private void BindableDataGrid_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
           
        }
    }
}
