#region

using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace SYSlog
{
    public class App : Application
    {
        private bool _contentLoaded;

        public App()
        {
            Startup += Application_Startup;
            Exit += Application_Exit;
            UnhandledException += Application_UnhandledException;

            InitializeComponent();
        }

        // Code to execute when the application is launched
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Load the main control here
            RootVisual = new MainPage();
        }

        // Code to execute when the application is closing
        private void Application_Exit(object sender, EventArgs e)
        {
        }

        // Code to execute if an unhandled exception occurs
        private void Application_UnhandledException(
            object sender,
            ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached the exception stays unhandled, so the debugger breaks on it
            // and the application shuts down.
            if (!Debugger.IsAttached)
            {
                // if not in debugging mode, this marks the exception as handled
                // and reports it to the hosting page instead of shutting down the application
                e.Handled = true;

                // Reporting is queued on the dispatcher, so it runs after this handler has
                // returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate
                    {
                        ReportErrorToDOM(e);
                    });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal \n, so the text
                // fits inside the double-quoted JavaScript string built below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                // Any failure while reporting is swallowed, since nothing is left to report it to.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/App.xaml", System.UriKind.Relative));
        }
    }
}
