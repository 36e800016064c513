/*
 * Shows an exception in a child window as a localized title and message, and closes on OK. The
 * constructor fills the bindable properties first and loads its XAML only afterwards. It picks a
 * message template by exception type, from most to least specific. HTTP failures get the numeric
 * status, its name and the response URI, plus the server's reason phrase when one exists; anything
 * else keeps the default message.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using SYSlog.Models;
using System.Windows.Browser;
using SYSlog.ViewModels;
using System.ComponentModel;
using System.Windows.Input;
using SYSlog.Localization;

namespace SYSlog.Views
{
    public partial class ErrorDisplay : ChildWindow, INotifyPropertyChanged
    {
        private bool _contentLoaded;

        private String _title;
        public String TitleString
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("TitleString");
                }
            }
        }
        private String _message;
        public String Message
        {
            get
            {
                return _message;
            }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged("Message");
                }
            }
        }
        private Exception _exception;
        public Exception Exception
        {
            get
            {
                return _exception;
            }
            set
            {
                if (_exception != value)
                {
                    _exception = value;
                    OnPropertyChanged("Exception");
                    // DebugExceptionString depends on the exception, so its bindings are told to
                    // refresh too.
                    OnPropertyChanged("DebugExceptionString");
                }
            }
        }
        public String DebugExceptionString
        {
            get
            {
                return "";
            }
        }
        public ErrorDisplay(Exception e)
        {
            
            // Properties are set before InitializeComponent, so bindings read the final values
            // when the layout loads.
            TitleString = StringLibrary.ErrorBoxTitle;
            Message = StringLibrary.ErrorMessage_Default;
            Exception = e;
            // The digital-signature type derives from HTTPWebServiceException, which derives from
            // WebException, so this order must hold or the specific branches are never reached.
            if (e is WSHTTP.HTTPWebServiceDigitalSignatureException)
            {
                var ds = (WSHTTP.HTTPWebServiceDigitalSignatureException)e;
                // For a 404, the arguments are "404" from format D, "NotFound" from format G, the
                // response URI and the reason phrase.
                Message = String.Format(
                    StringLibrary.ErrorMessage_WsHTTPDigSigWebException,
                    ds.HTTPResponse.StatusCode.ToString("D"),
                    ds.HTTPResponse.StatusCode.ToString("G"),
                    ds.HTTPResponse.ResponseUri.ToString(),
                    ds.ReasonPhrase);
            }
            else if (e is WSHTTP.HTTPWebServiceException)
            {
                var ex = (WSHTTP.HTTPWebServiceException)e;
                // A null reason phrase means the Reason-Phrase header was absent, so the template
                // without it is used.
                if (ex.ReasonPhrase != null)
                {
                    Message = String.Format(
                        StringLibrary.ErrorMessage_HTTPWebExceptionReasonPhrase,
                        ex.HTTPResponse.StatusCode.ToString("D"),
                        ex.HTTPResponse.StatusCode.ToString("G"),
                        ex.HTTPResponse.ResponseUri.ToString(),
                        ex.ReasonPhrase);
                }
                else
                {
                    Message = String.Format(
                        StringLibrary.ErrorMessage_HTTPWebException,
                        ex.HTTPResponse.StatusCode.ToString("D"),
                        ex.HTTPResponse.StatusCode.ToString("G"),
                        ex.HTTPResponse.ResponseUri.ToString());
                }
            }
            else if (e is WebException)
            {
                var ex = (WebException)e;
                // A WebException without an HTTP response keeps the default message.
                if (ex.Response is System.Net.HttpWebResponse)
                {
                    var hr = (System.Net.HttpWebResponse)ex.Response;
                    Message = String.Format(
                        StringLibrary.ErrorMessage_HTTPWebException,
                        hr.StatusCode.ToString("D"),
                        hr.StatusCode.ToString("G"),
                        ex.Response.ResponseUri.ToString());
                }
            }
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private ICommand _okCommand;
        public ICommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                {
                    // Created once on first access; the command ignores its parameter and closes
                    // the window.
                    _okCommand = new ActionCommand(
                        param =>
                        {
                            Close();
                        }
                    );
                }
                return _okCommand;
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/Views/ErrorDisplay.xaml", System.UriKind.Relative));
        }
    }
}
