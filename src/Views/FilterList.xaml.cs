/*
 * Builds the filter view's list control, whose constructor loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;


namespace SYSlog.Views
{
    /// <summary>
    /// This class controls the list view of the filter view.
    /// </summary>
    public partial class FilterList : UserControl
    {
        /// <summary>
        /// Set by the first InitializeComponent call, so any later call returns early and the
        /// markup loads only once.
        /// </summary>
        private bool _contentLoaded;

        
        public FilterList()
        {
            InitializeComponent();

        }

        
        private void BindableDataGrid_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
           
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/Views/FilterList.xaml", System.UriKind.Relative));
        }
    }
}
