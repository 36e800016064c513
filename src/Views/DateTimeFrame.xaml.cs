/*
 * User control whose constructor loads its XAML layout once, then looks up the LayoutRoot grid and
 * the NumberOfRecords spinner by name so code can reach them.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYSlog.Views
{
    public partial class DateTimeFrame : UserControl
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.NumericUpDown NumberOfRecords;
        /// <summary>
        /// Set on first load so repeated InitializeComponent calls do nothing.
        /// </summary>
        private bool _contentLoaded;

        public DateTimeFrame()
        {
            InitializeComponent();
        }

        private void NumberOfRecords_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/Views/DateTimeFrame.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.NumberOfRecords = ((System.Windows.Controls.NumericUpDown)(this.FindName("NumberOfRecords")));
        }
    }
}
