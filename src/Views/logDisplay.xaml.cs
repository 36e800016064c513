using System.Windows;
using System.Windows.Controls;
using SYSlog.Models;
using System.ComponentModel;
using System.Windows.Input;
using SYSlog.ViewModels;


namespace SYSlog.Views
{
    /// <summary>
    /// This class is called when a log entry is clicked and produces the log display dialog box.
    /// </summary>
    public partial class LogDisplay : ChildWindow, INotifyPropertyChanged
    {
        private bool _contentLoaded;

        private string _title;
        private string _message;
        private string _timeStamp;
        private string _source;
        private ICommand _okCommand;


        /// <summary>
        /// Gets or sets the log title.
        /// </summary>
        public string TitleString
        {
            get
            {
                return this._title;
            }
            set
            {
                // PropertyChanged is raised only when the text actually differs, so assigning the
                // same string again notifies no bindings.
                if (this._title != value)
                {
                    this._title = value;
                    this.OnPropertyChanged("TitleString");
                }
            }
        }

        /// <summary>
        /// Gets or sets the log message body.
        /// </summary>
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                if (this._message != value)
                {
                    this._message = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }

        /// <summary>
        /// Gets or sets the log date.
        /// </summary>
        public string TimeStamp
        {
            get
            {
                return this._timeStamp;
            }
            set
            {
                if (this._timeStamp != value)
                {
                    this._timeStamp = value;
                    this.OnPropertyChanged("TimeStamp");
                }
            }
        }

        /// <summary>
        /// Gets or sets the log source.
        /// </summary>
        public string Source
        {
            get
            {
                return this._source;
            }
            set
            {
                if (this._source != value)
                {
                    this._source = value;
                    this.OnPropertyChanged("Source");
                }
            }
        }

        /// <summary>
        /// Gets Ok command which closes the window.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                // Created on first read and then cached, so every binding shares one command
                // instance; invoking it closes this dialog.
                return this._okCommand ?? (this._okCommand = new ActionCommand(param => this.Close()));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogDisplay()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Constructor for the Syslog entry called when the log entry is clicked.
        /// </summary>
        /// <param name="l">
        /// The clicked log entry.
        /// </param>
        public LogDisplay(LogEntry l)
        {
            // These are set before InitializeComponent, when no handler is subscribed yet, so no
            // change events fire. The bindings pick the values up when the XAML loads. TitleString
            // is not set here and stays null, and a null entry throws here.
            this.Message = l.Message;
            // The timestamp is held as text from the date's own ToString, so its format is fixed
            // at this point.
            this.TimeStamp = l.Date.ToString();
            this.Source = l.Source;
            this.InitializeComponent();
        }

        /// <summary>
        ///  Called when any property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Call any subscribers of the PropertyChanged event when a property changes.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the changed property.
        /// </param>
        private void OnPropertyChanged(string propertyName)
        {
            var eventArgs = new PropertyChangedEventArgs(propertyName);
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler to invoke.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/Views/logDisplay.xaml", System.UriKind.Relative));
        }
    }
}
