using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SYSlog.Views
{
    public partial class DateTimeFrame : UserControl
    {
        public DateTimeFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The XAML ValueChanged attribute wires this handler, so it must exist for the markup to
        /// load.
        /// </summary>
        private void NumberOfRecords_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
    }
}
