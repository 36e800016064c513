using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace SYSlog.Localization
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class StringLibrary
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal StringLibrary()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("SYSlog.Localization.StringLibrary", typeof(StringLibrary).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string BusyIndicatorMessage
        {
            get { return ResourceManager.GetString("BusyIndicatorMessage", resourceCulture); }
        }

        public static string DateColumnHeader
        {
            get { return ResourceManager.GetString("DateColumnHeader", resourceCulture); }
        }

        public static string ErrorBoxTitle
        {
            get { return ResourceManager.GetString("ErrorBoxTitle", resourceCulture); }
        }

        public static string ErrorMessage_Default
        {
            get { return ResourceManager.GetString("ErrorMessage_Default", resourceCulture); }
        }

        public static string ErrorMessage_HTTPWebException
        {
            get { return ResourceManager.GetString("ErrorMessage_HTTPWebException", resourceCulture); }
        }

        public static string ErrorMessage_HTTPWebExceptionReasonPhrase
        {
            get { return ResourceManager.GetString("ErrorMessage_HTTPWebExceptionReasonPhrase", resourceCulture); }
        }

        public static string ErrorMessage_WsHTTPDigSigWebException
        {
            get { return ResourceManager.GetString("ErrorMessage_WsHTTPDigSigWebException", resourceCulture); }
        }

        public static string LimitErrorMessage
        {
            get { return ResourceManager.GetString("LimitErrorMessage", resourceCulture); }
        }

        public static string LogDownloadCompletedMessage
        {
            get { return ResourceManager.GetString("LogDownloadCompletedMessage", resourceCulture); }
        }

        public static string LoginRequiredStr
        {
            get { return ResourceManager.GetString("LoginRequiredStr", resourceCulture); }
        }

        public static string Logs
        {
            get { return ResourceManager.GetString("Logs", resourceCulture); }
        }

        public static string LogViewerEndTimeframe
        {
            get { return ResourceManager.GetString("LogViewerEndTimeframe", resourceCulture); }
        }

        public static string LogViewerListHeader
        {
            get { return ResourceManager.GetString("LogViewerListHeader", resourceCulture); }
        }

        public static string LogViewerNumberOfRecords
        {
            get { return ResourceManager.GetString("LogViewerNumberOfRecords", resourceCulture); }
        }

        public static string LogViewerStartTimeframe
        {
            get { return ResourceManager.GetString("LogViewerStartTimeframe", resourceCulture); }
        }

        public static string LogViewerTextHeading
        {
            get { return ResourceManager.GetString("LogViewerTextHeading", resourceCulture); }
        }

        public static string MessageColumnHeader
        {
            get { return ResourceManager.GetString("MessageColumnHeader", resourceCulture); }
        }

        public static string NoOneLoggedInOrPermissionsMissingError
        {
            get { return ResourceManager.GetString("NoOneLoggedInOrPermissionsMissingError", resourceCulture); }
        }

        public static string OkButtonLabel
        {
            get { return ResourceManager.GetString("OkButtonLabel", resourceCulture); }
        }

        public static string RefreshButtonLabel
        {
            get { return ResourceManager.GetString("RefreshButtonLabel", resourceCulture); }
        }

        public static string SourceColumnHeader
        {
            get { return ResourceManager.GetString("SourceColumnHeader", resourceCulture); }
        }
    }
}
