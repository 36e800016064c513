/*
 * Represents one log line: its timestamp, message text and the name of the log it came from. The
 * Display attributes take column headers from StringLibrary resources. A Selected flag supports
 * row selection, and a lazily built command opens a LogDisplay window for the entry.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SYSlog.Localization;
using System.ComponentModel;
using SYSlog.ViewModels;
using System.Windows.Input;
using SYSlog.Views;
using System.Runtime.CompilerServices;

namespace SYSlog.Models {
	public class LogEntry : INotifyPropertyChanged {
        private bool _selected;
		[Display(ResourceType = typeof(StringLibrary), Name = "DateColumnHeader")]
		public DateTime Date { get; private set; }
		[Display(ResourceType = typeof(StringLibrary), Name = "MessageColumnHeader")]
		public bool Selected { get { return _selected; } set { _selected = value; OnPropertyChanged("Selected"); } }
		[Display(ResourceType = typeof(StringLibrary), Name = "MessageColumnHeader")]
		public string Message { get; private set; }
		[Display(ResourceType = typeof(StringLibrary), Name = "SourceColumnHeader")]
		public string Source { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(String propertyName = "") {
			if (PropertyChanged!=null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}


		/// <summary>
		/// When no timestamp is given, Date is the default DateTime. LogManager uses this when a
		/// TimeStamp fails to parse.
		/// </summary>
		public LogEntry(string msg, string src, DateTime dateTime = default(DateTime)) {
			Date = dateTime;
            Message = msg;
            Source = src;
            Selected = false;
		}

        private ICommand _displayLog;

        void ShowLog()
        {
            // Each invocation opens a new window for this entry; earlier windows are not reused.
            LogDisplay logDisplay = new LogDisplay(this);
            logDisplay.Show();
        }

        public ICommand DisplayLog
        {
            get
            {
                // Built once on first access and then returned to every caller; the command can
                // always execute.
                if (_displayLog == null)
                {
                    _displayLog = new NotificationCommand(this, param => { ShowLog(); }, param => true
                    );
                }
                return _displayLog;
            }
        }
    }
}
