/*
 * Represents one named log on the syslog web service. It holds the log's id, a selection flag, its
 * fetched entries and a command that saves the whole log to a local file. LogManager creates these
 * objects from the log list response, fetches entries only for the selected ones and fills
 * LogEntries. The download command opens a save dialog, shows a busy state and streams the
 * server's download response into the chosen file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using SYSlog.Localization;
using SYSlog.ViewModels;
using SYSlog.Views;
using System.Windows.Input;
using System.Windows;
using NationalInstruments.Security.Authentication.Client;


namespace SYSlog.Models
{
    public class Log : INotifyPropertyChanged
    {
        public string Name { get; private set; }
        public string LogID { get; private set; }
        public BulkObservableCollection<LogEntry> LogEntries { get; set; }

        private BusyIndicator _busy;
        private NIAuthenticator _niAuth;
        private bool _selected;
        public bool Selected {
            get { return _selected; }
            // Notifies only on an actual change, so setting the same value twice raises no event.
            set { if (_selected!= value) {
                _selected = value;
                NotifyPropertyChanged("Selected");
                }
            }
        }

        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        public Log(string name, string logid, NIAuthenticator auth)
        {
            Name = name;
            LogID = logid;
            // New logs start selected, so by default every log is included when entries are
            // fetched.
            Selected = true;
            _niAuth = auth;
            LogEntries = new BulkObservableCollection<LogEntry>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private ICommand _downloadLog;

        public ICommand DownloadLog
        {
            get
            {
                // The command is built on first access and then reused by every later binding.
                if (_downloadLog == null) 
                {
                    _downloadLog = new NotificationCommand(this, param => {
                        var saveFileDialog = new SaveFileDialog();
                        saveFileDialog.Filter = "Text Files | *.txt";
                        saveFileDialog.DefaultExt = "txt";
                        // The default file name is set by calling the setter found by name through
                        // reflection. The suggested file name is the log's Name.
                        saveFileDialog.GetType().GetMethod("set_DefaultFileName").Invoke(saveFileDialog, new object[] { Name });
                        var result = saveFileDialog.ShowDialog();
                        // ShowDialog returns a nullable bool; on cancel nothing is opened and no
                        // request is sent.
                        if (result == true)
                        {
                            // Kept in a field so the response callback in StreamLog can clear
                            // IsBusy.
                            _busy = new BusyIndicator { BusyContent = StringLibrary.BusyIndicatorMessage, IsBusy = true };
                            // The opened stream is handed to StreamLog, whose callback closes it
                            // once the request finishes.
                            Stream s = saveFileDialog.OpenFile();
                            StreamLog(s, null);
                        }
                    }, ( param) => true
                    );
                }
                return _downloadLog;
            }
        }

        void DisplayError(Exception e)
        {
            ErrorDisplay errDisplay = new ErrorDisplay(e);
            errDisplay.Show();
        }

        /// <summary>
        /// Sends a GET to Host + "/syslogWebService/log/" + LogID + "/download"; for LogID "3" the
        /// path ends in "/log/3/download". The response body is written into the given stream.
        /// </summary>
        public void StreamLog(Stream sw, object state)
        {
            // The callback closes the file stream and clears the busy flag. A failed request, or a
            // failure there, is shown in an error window rather than thrown.
            WSHTTP.GETRequestStream(_niAuth, new UriBuilder(_niAuth.Host + "/syslogWebService/log/" + LogID + "/" + "download").Uri,
                respAr =>
                {
                    try
                    {
                        // The stream is closed and the busy flag cleared before GetResult, so both
                        // happen even when the request failed and GetResult throws.
                        sw.Close();
                        _busy.IsBusy = false;
                        respAr.GetResult();
                        // The completion message is formatted with the log's Name.
                        MessageBox.Show(string.Format(StringLibrary.LogDownloadCompletedMessage, Name));
                    }
                    catch (Exception e)
                    {
                        DisplayError(e);
                    }
                }, null, sw);
        }
    }
}
