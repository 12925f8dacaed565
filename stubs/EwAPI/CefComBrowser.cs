// Stand-in for the host's embedded browser wrapper: the notification interface that a browser
// handler implements, and a browser control that holds a URL and asks its handler before it
// navigates. It renders nothing.
namespace SolidWorks.Interop.swcefcomwrapper
{
    public interface SWCEFComBrowserHandler2
    {
        void AddressChangeNotify(string NewAddress);
        bool BeforePopupNotify(string URL, ref bool Popup);
        void LoadEndNotify(int httpStatus);
        void LoadStartNotify(int TransitionType);
        void LoadingStateChangeNotify(bool IsLoading, bool CanGoBack, bool CanGoForward);
        void BrowserCreatedNotify();
        void BeforeDownloadNotify(ref string DownloadPathName, ref bool CanBeDownloaded, ref bool ShowSaveAsDialog);
        void DownloadUpdatedNotify(string DownloadPathName, int DownloadStatus, int PercentComplete);
        void BeforeContextMenuNotify(ref bool ClearModel);
        void DownloadCompletedNotify(string DownloadPathName);
        void BeforeBrowseNotify(string RequestURL, bool UserGesture, bool IsRedirect, ref bool cancelNavigation);
        void ResourceRedirectNotify(string OldURLStr, ref string NewURLStr, int StatusCode);
        void ResourceResponseNotify(ref string URLStr, ref bool ModifyRequest, int ResourceType);
        void BeforeResourceLoadNotify(ref string URLStr, ref string requestTypeName);
        void GetAuthCredentialsNotify(ref string origin_url, ref bool isProxy, ref string host, int port, ref string realm, ref string scheme, ref bool shouldContinue, ref string username, ref string password);
        void ResourceLoadCompleteNotify(string RequestURL, string jsonStr);
        void EscapeKeyNotify();
        void SetOwnerWndHandle(long BHandle);
    }

    public class SWCEFComBrowser
    {
        private SWCEFComBrowserHandler2 handler;
        private string url;

        public void SetHandler(SWCEFComBrowserHandler2 browserHandler)
        {
            handler = browserHandler;
            handler?.BrowserCreatedNotify();
        }

        /// <summary>
        /// Setting the URL navigates, unless the handler cancels the navigation.
        /// </summary>
        public string URL
        {
            get => url;
            set
            {
                bool cancelNavigation = false;
                handler?.BeforeBrowseNotify(value, false, false, ref cancelNavigation);
                if (cancelNavigation)
                    return;
                url = value;
                handler?.AddressChangeNotify(value);
            }
        }
    }
}
