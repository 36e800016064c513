// Host program: does the Silverlight runtime's and the web page's part for SYSlog. It starts the
// device's web service stand-in, signs a user in, creates App, raises Startup, navigates to the
// root visual and runs the UI queue. A gesture does what the click or typing does in the real
// view, on the command or view-model property that the XAML binds, and runs on the UI queue.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Threading;
using NationalInstruments.Security.Authentication.Client;
using SYSlog;
using SYSlog.Localization;
using SYSlog.Models;
using SYSlog.ViewModels;
using SYSlog.Views;

namespace Host
{
    public class Session : IDisposable
    {
        private static readonly string[] ControlNames = { "FilterList", "RecordNumberView", "RefreshButton", "LogViewer" };

        private readonly DeviceService _device;
        private readonly App _app;
        private readonly Primary _primary;
        private readonly UIElement _notice;
        private readonly MainViewModel _viewModel;
        private readonly Dispatcher _ui = Deployment.Current.Dispatcher;

        public Session(string folder, int port, NIAuthenticator.BackendSecurityStatus security, params string[] permissions)
        {
            _device = new DeviceService(folder, port);
            NIAuthenticator.Instance = new NIAuthenticator(_device.Address) { SecurityStatus = security };
            NIAuthenticator.Instance.SignIn(permissions);
            ChildWindow.OpenWindows.Clear();
            _app = new App();
            _app.RaiseStartup();
            var page = (MainPage)_app.RootVisual;
            _primary = (Primary)page.FindName("PrimaryView");
            _notice = (UIElement)((MessagePane)page.FindName("MessagePane")).FindName("NoViewMessage");
            _viewModel = (MainViewModel)_primary.Resources["ViewModel"];
            page.NavigateTo();
            _ui.RunUntilIdle();
        }

        public void Dispose()
        {
            _device.Dispose();
        }

        /// <summary>
        /// Does one gesture and runs the UI queue until idle. Returns false on quit, after the
        /// application's exit is raised.
        /// </summary>
        public bool Do(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            Action gesture;
            switch (words[0])
            {
                case "records":
                    double value = double.Parse(argument, CultureInfo.InvariantCulture);
                    var numberOfRecords = (NumericUpDown)((FrameworkElement)_primary.FindName("RecordNumberView")).FindName("NumberOfRecords");
                    gesture = () =>
                    {
                        numberOfRecords.Value = value;
                        _viewModel.Limit = Convert.ToInt32(numberOfRecords.Value); // the two-way binding
                    };
                    break;
                case "refresh":
                    gesture = () => _viewModel.RefreshEntryListCommand.Execute(null);
                    break;
                case "check":
                case "uncheck":
                    Log log = FindLog(argument);
                    gesture = () => log.Selected = words[0] == "check";
                    break;
                case "open":
                    LogEntry entry = Entries().ElementAt(int.Parse(argument) - 1);
                    gesture = () =>
                    {
                        _viewModel.SelectedEntry = entry;
                        entry.DisplayLog.Execute(null);
                    };
                    break;
                case "ok":
                    ChildWindow window = ChildWindow.OpenWindows.Last();
                    gesture = () => (window is ErrorDisplay ? ((ErrorDisplay)window).OkCommand : ((LogDisplay)window).OkCommand).Execute(null);
                    break;
                case "download":
                    Log downloaded = FindLog(argument);
                    gesture = () => downloaded.DownloadLog.Execute(null);
                    break;
                case "signin":
                    gesture = () => NIAuthenticator.Instance.SignIn("GetSyslog");
                    break;
                case "signout":
                    gesture = () => NIAuthenticator.Instance.SignOut();
                    break;
                case "quit":
                    _app.RaiseExit();
                    return false;
                default:
                    throw new ArgumentException("Unknown gesture: " + words[0]);
            }
            // Unlike Silverlight, whose UI thread runs its queue all the time, queued work here
            // runs only inside RunUntilIdle, so a gesture and the web replies it waits for have
            // all taken effect before Do returns.
            _ui.BeginInvoke(gesture);
            _ui.RunUntilIdle();
            return true;
        }

        /// <summary>
        /// What the screen shows. Message boxes and scripts shown since the last call are printed
        /// once, as the user dismisses them.
        /// </summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            screen.AppendLine("notice: " + (_notice.Visibility == Visibility.Visible ? StringLibrary.NoOneLoggedInOrPermissionsMissingError : "hidden"));
            screen.AppendLine("enabled controls: " + string.Join(" ", ControlNames.Where(c => ((Control)_primary.FindName(c)).IsEnabled)));
            screen.AppendLine("busy: " + (_viewModel.IsBusy ? "yes" : "no"));
            screen.AppendLine("logs:");
            foreach (Log log in _viewModel.LogList)
            {
                screen.AppendLine("  [" + (log.Selected ? "x" : " ") + "] " + log.Name);
            }
            screen.AppendLine("records: " + _viewModel.Limit);
            screen.AppendLine("entries:");
            int number = 1;
            foreach (LogEntry entry in Entries())
            {
                screen.AppendLine("  " + number++ + ". " + entry.Date.ToString("yyyy-MM-dd HH:mm:ss") + " | " + entry.Source + " | " + entry.Message);
            }
            foreach (ChildWindow window in ChildWindow.OpenWindows)
            {
                var error = window as ErrorDisplay;
                var display = window as LogDisplay;
                screen.AppendLine(error != null
                    ? "error window: " + error.TitleString + " | " + error.Message + " | " + error.Exception.Message
                    : "entry window: " + display.TimeStamp + " | " + display.Source + " | " + display.Message);
            }
            Take(MessageBox.Shown, "message box: ", screen);
            Take(HtmlPage.Window.Evaluated, "script: ", screen);
            return screen.ToString();
        }

        private IEnumerable<LogEntry> Entries()
        {
            return _viewModel.EntryList.Cast<LogEntry>();
        }

        private Log FindLog(string name)
        {
            return _viewModel.LogList.Single(l => l.Name == name);
        }

        private static void Take(List<string> shown, string label, StringBuilder screen)
        {
            foreach (string text in shown)
            {
                screen.AppendLine(label + text);
            }
            shown.Clear();
        }
    }
}
