using System.Windows;
using System.Windows.Controls;
using System;
using NationalInstruments.Security.Authentication.Client;
using System.Linq;


namespace SYSlog.Views
{
    /// <summary>
    /// This class contains code to receive the authentication state and update the message pane.
    /// </summary>
    public partial class MessagePane : UserControl
    {
        internal System.Windows.Controls.TextBlock NoViewMessage;
        private bool _contentLoaded;

        private NIAuthenticator _authClient = NIAuthenticator.Instance;

        public MessagePane()
        {
            this.InitializeComponent();

            // Without an authenticator instance, the notice keeps the visibility set in XAML.
            if (_authClient != null)
            {
                // Subscribing before reading the current permissions keeps a change in between
                // from being missed.
                _authClient.PermissionsChanged += new NIAuthenticator.PermissionsChangedEventHandler(SyslogPermissionsChanged);
                SetPermissionsState(_authClient.Permissions);
            }
        }

        /// <summary>
        /// Updates the message pane.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="args">The event object.</param>
        private void SyslogPermissionsChanged(object sender, PermissionsChangedEventArgs args)
        {
            // Visibility must be set on the UI thread, so the update is queued to the dispatcher.
            Dispatcher.BeginInvoke(new Action(() => { SetPermissionsState(args.Permissions); }));
        }

        /// <summary>
        /// This function either enables or disables the callable UI based on the permissions state.
        /// </summary>
        /// <param name="permissions">The incoming permissions from the authenticator client.</param>
        private void SetPermissionsState(Permission[] permissions)
        {
            // While security is disabled, the notice is left as it is.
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
                    this.NoViewMessage.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.NoViewMessage.Visibility = Visibility.Visible;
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/Views/MessagePane.xaml", System.UriKind.Relative));
            this.NoViewMessage = ((System.Windows.Controls.TextBlock)(this.FindName("NoViewMessage")));
        }
    }
}
