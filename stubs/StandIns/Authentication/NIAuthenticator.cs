// Stand-in for the authentication client, NationalInstruments.Security.Authentication.Client. It
// signs in no one against a server: the host signs a user in with the permissions it names, and
// out again, and sets whether the backend's security is enabled. Web requests hand on to .NET's
// own HttpWebRequest, with no credentials added.
using System;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Threading;

namespace NationalInstruments.Security.Authentication.Client
{
    public class NIAuthenticator
    {
        public enum BackendSecurityStatus
        {
            SecurityEnabled,
            SecurityDisabled
        }

        public delegate void PermissionsChangedEventHandler(object sender, PermissionsChangedEventArgs args);

        public NIAuthenticator(Uri host)
        {
            Host = host;
            Permissions = new Permission[0];
        }

        public static NIAuthenticator Instance { get; set; }

        public Uri Host { get; private set; }

        public Permission[] Permissions { get; private set; }

        public BackendSecurityStatus SecurityStatus { get; set; }

        public event PermissionsChangedEventHandler PermissionsChanged;

        public NIAuthHttpWebRequest CreateWebRequest(Uri requestUri)
        {
            return new NIAuthHttpWebRequest(requestUri);
        }

        /// <summary>
        /// Signs a user in with the named permissions; with none, the user is signed out.
        /// </summary>
        public void SignIn(params string[] permissionNames)
        {
            Permissions = permissionNames.Select(n => new Permission(n)).ToArray();
            PermissionsChanged?.Invoke(this, new PermissionsChangedEventArgs(Permissions));
        }

        public void SignOut()
        {
            SignIn();
        }
    }

    /// <summary>
    /// While a request is open, the UI queue counts it as work to come, since its callback will be
    /// queued there.
    /// </summary>
    public class NIAuthHttpWebRequest
    {
        private readonly HttpWebRequest _request;

        internal NIAuthHttpWebRequest(Uri requestUri)
        {
#pragma warning disable SYSLIB0014 // the client hands on to HttpWebRequest, as SYSlog's code expects
            _request = WebRequest.CreateHttp(requestUri);
#pragma warning restore SYSLIB0014
        }

        public IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
        {
            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            dispatcher.RequestStarted();
            try
            {
                return _request.BeginGetResponse(ar =>
                {
                    try
                    {
                        callback(ar);
                    }
                    finally
                    {
                        dispatcher.RequestEnded();
                    }
                }, state);
            }
            catch (Exception)
            {
                dispatcher.RequestEnded();
                throw;
            }
        }

        public WebResponse EndGetResponse(IAsyncResult asyncResult)
        {
            return _request.EndGetResponse(asyncResult);
        }
    }

    public class Permission
    {
        public Permission(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class PermissionsChangedEventArgs : EventArgs
    {
        public PermissionsChangedEventArgs(Permission[] permissions)
        {
            Permissions = permissions;
        }

        public Permission[] Permissions { get; private set; }
    }
}
