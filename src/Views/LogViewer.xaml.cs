using System.Windows;
using System.Windows.Controls;
using SYSlog.Models;


namespace SYSlog.Views
{
    /// <summary>
    /// This class contains the log view and log view title for the Primary SysLog panel.
    /// </summary>
    public partial class LogViewer : UserControl
    {
        private bool _contentLoaded;

        public LogViewer()
        {
            // Only loads the XAML layout; this class adds no behaviour of its own.
            InitializeComponent();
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/Views/LogViewer.xaml", System.UriKind.Relative));
        }
    }
}
