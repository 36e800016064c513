using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SYSlog.Models;


namespace SYSlog.Views
{
    /// <summary>
    /// This class contains the log view and log view title for the Primary SysLog panel.
    /// </summary>
    public partial class LogViewer : UserControl
    {
        public LogViewer()
        {
            // Only loads the XAML layout; this class adds no behaviour of its own.
            InitializeComponent();
        }

    }
}
