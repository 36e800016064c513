using NationalInstruments.Security.Authentication.Client;
using System;
using System.Windows;
using System.Windows.Controls;
using SYSlog.ViewModels;
using System.Linq;


namespace SYSlog.Views
{
    /// <summary>
    /// This class contains code to receive the authentication state and update the Primary SysLog.
    /// </summary>
    public partial class Primary : UserControl
    {
        internal SYSlog.Views.FilterList FilterList;
        internal SYSlog.Views.DateTimeFrame RecordNumberView;
        internal System.Windows.Controls.Button RefreshButton;
        internal SYSlog.Views.LogViewer LogViewer;
        private bool _contentLoaded;

        private NIAuthenticator _authClient = NIAuthenticator.Instance;

        /// <summary>
        /// Initializes the Primary SysLog Panel.
        /// </summary>
        public Primary()
        {
            this.InitializeComponent();
            
            // With no authenticator instance, nothing is subscribed and the controls keep the
            // enabled state set in XAML.
            if (_authClient != null)
            {
                // Subscribing before reading the current permissions means a change arriving in
                // between is still handled by the event.
                _authClient.PermissionsChanged += new NIAuthenticator.PermissionsChangedEventHandler(SyslogPermissionsChanged);
                SetPermissionsState(_authClient.Permissions);
            }
        }

        /// <summary>
        /// Updates the Primary SysLog Panel's permissions state.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="args">The event object.</param>
        private void SyslogPermissionsChanged(object sender, PermissionsChangedEventArgs args)
        {
            // The controls may only be touched on the UI thread, so the update is queued to the
            // dispatcher and runs later.
            Dispatcher.BeginInvoke(new Action(() => { SetPermissionsState(args.Permissions); }));
        }

        /// <summary>
        /// This function either enables or disables the callable UI based on the permissions state.
        /// </summary>
        /// <param name="permissions">The incoming permissions from the authenticator client.</param>
        private void SetPermissionsState(Permission[] permissions)
        {
            // While backend security is disabled, nothing is changed and the controls keep their
            // current state.
            if (_authClient.SecurityStatus != NIAuthenticator.BackendSecurityStatus.SecurityDisabled)
            {
                bool haveAuthorization = false;
                var permissionNames = from p in permissions
                                      select p.Name;

                // Determines whether the collection contains the "GetSyslog" permission.
                haveAuthorization = permissionNames.Contains("GetSyslog", StringComparer.InvariantCultureIgnoreCase);

                // If true, then the permission "GetSyslog" is available.
                if (haveAuthorization)
                {
                    // The four controls are always enabled or disabled together.
                    this.FilterList.IsEnabled = true;
                    this.LogViewer.IsEnabled = true;
                    this.RecordNumberView.IsEnabled = true;
                    this.RefreshButton.IsEnabled = true;
                }
                else
                {
                    this.FilterList.IsEnabled = false;
                    this.LogViewer.IsEnabled = false;
                    this.RecordNumberView.IsEnabled = false;
                    this.RefreshButton.IsEnabled = false;
                }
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/Views/Primary.xaml", System.UriKind.Relative));
            this.FilterList = ((SYSlog.Views.FilterList)(this.FindName("FilterList")));
            this.RecordNumberView = ((SYSlog.Views.DateTimeFrame)(this.FindName("RecordNumberView")));
            this.RefreshButton = ((System.Windows.Controls.Button)(this.FindName("RefreshButton")));
            this.LogViewer = ((SYSlog.Views.LogViewer)(this.FindName("LogViewer")));
        }
    }
}
