/*
 * Handles callbacks from an embedded CEF browser: it limits navigation and popups to hosts on a
 * semicolon-separated allow list from settings, and tracks downloads in an observable collection
 * supplied by the caller. Files ending in .tewzip are saved without a dialog into a folder that is
 * resolved on first use, and each is added to the collection. Other files are allowed but get a
 * Save As dialog and are not tracked. Progress and completion callbacks find the tracked item by
 * file name and update its status text and finished flag.
 */
using EwAPI;
using EwEcpDownloaderAddin.Models;
using EwEcpDownloaderAddin.Properties;
using SolidWorks.Interop.swcefcomwrapper;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;


namespace EwEcpDownloaderAddin.Controllers
{
    public class CEFComBrowserHandler:  SWCEFComBrowserHandler2
    {
        /// <summary>
        /// Null until the first .tewzip download, then reused for every later one.
        /// </summary>
        DirectoryInfo baseDownloadFolderPath;

        /// <summary>
        /// This is the caller's collection, not a copy; this handler adds items to it and updates
        /// them in place.
        /// </summary>
        ObservableCollection<DownloadSerieItem> listOfDownload = null;

        public CEFComBrowserHandler(ObservableCollection<DownloadSerieItem> listOfDownload)
        {
            this.listOfDownload = listOfDownload;
        }
        public void AddressChangeNotify(string NewAddress)
        {
        }

        public bool BeforePopupNotify(string URL, ref bool Popup)
        {
            return IsAllowedUrl(URL);
        }

        private static bool IsAllowedUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || string.IsNullOrEmpty(uri.Host))
                return false;

            string host = uri.Host;
            // A host passes on an exact match or as a subdomain. With the entry "example.com",
            // both "example.com" and "cdn.example.com" pass, but "badexample.com" fails because
            // the suffix test needs the leading dot. Empty entries are skipped.
            return Settings.Default.DomainAllowList.Split(';')
                .Select(allowed => AllowedHost(allowed.Trim()))
                .Where(allowed => allowed.Length > 0)
                .Any(allowed => host.Equals(allowed, StringComparison.OrdinalIgnoreCase)
                    || host.EndsWith("." + allowed, StringComparison.OrdinalIgnoreCase));
        }

        private static string AllowedHost(string allowed)
        {
            if (allowed.Contains("://") && Uri.TryCreate(allowed, UriKind.Absolute, out Uri allowedUri))
                return allowedUri.Host;
            return allowed.Split('/')[0].Split(':')[0].Trim('.');
        }

        public void LoadEndNotify(int httpStatus)
        {
        }

        public void LoadStartNotify(int TransitionType)
        {

        }

        public void LoadingStateChangeNotify(bool IsLoading, bool CanGoBack, bool CanGoForward)
        {
        }

        public void BrowserCreatedNotify()
        {
        }

        public void BeforeDownloadNotify(ref string DownloadPathName, ref bool CanBeDownloaded, ref bool ShowSaveAsDialog)
        {

            CanBeDownloaded = true;

           

            ShowSaveAsDialog = false;
            // ToLower makes the extension test case-insensitive.
            if (Path.GetExtension(DownloadPathName).ToLower() != ".tewzip")
            {
                ShowSaveAsDialog = true;
                return;
            }

            if (baseDownloadFolderPath == null)
            {
                baseDownloadFolderPath = new DirectoryInfo(ApplicationCoreController.GetECPTewzipDownloadFolderPath());
            }

            // Only the file name is kept, and it is placed in the base folder.
            DownloadPathName = Path.Combine(this.baseDownloadFolderPath.FullName, Path.GetFileName(DownloadPathName));


            DownloadSerieItem newDownload = new DownloadSerieItem() { Name = Path.GetFileName(DownloadPathName), Status = String.Format(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_PROCESS_STATUS_DOWNLOAD), 0) };

            // The duplicate test uses DownloadSerieItem's equality. On a match the download is
            // refused and nothing is added.
            if (listOfDownload.Contains(newDownload))
            {
                CanBeDownloaded = false;
                return;
            }

            listOfDownload.Add(newDownload);
        }

        public void DownloadUpdatedNotify(string DownloadPathName, int DownloadStatus, int PercentComplete)
        {
            // Matches by exact, case-sensitive file name and takes the first match; a download
            // that was never tracked is ignored.
            DownloadSerieItem downloadWorkSerie = this.listOfDownload.Where(item => 
                    item.Name.Equals(Path.GetFileName(DownloadPathName))).FirstOrDefault();

            if (downloadWorkSerie == null)
                return;

            // A status of 1 marks the item finished; any other value shows the percentage
            // formatted into the download status string.
            if (DownloadStatus == 1)
            {
                downloadWorkSerie.Status = downloadWorkSerie.Name;
                downloadWorkSerie.ProcessFinished = true;
            }
            else
            {
                downloadWorkSerie.Status = String.Format(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_PROCESS_STATUS_DOWNLOAD), PercentComplete);
            }
        }

        public void BeforeContextMenuNotify(ref bool ClearModel)
        {
            ClearModel = true;
        }

       

        public void DownloadCompletedNotify(string DownloadPathName)
        {
            DownloadSerieItem downloadWorkSerie = this.listOfDownload.Where(item => 
                      item.Name.Equals(Path.GetFileName(DownloadPathName))).FirstOrDefault();

            if (downloadWorkSerie == null)
                return;

            // Leaves the item in the same state as the status 1 branch of DownloadUpdatedNotify.
            downloadWorkSerie.Status = downloadWorkSerie.Name;
            downloadWorkSerie.ProcessFinished = true;
        }

        public void BeforeBrowseNotify(string RequestURL, bool UserGesture, bool IsRedirect, ref bool cancelNavigation)
        { 
            // Navigation is cancelled whenever the requested URL fails the allow-list check.
            cancelNavigation = !IsAllowedUrl(RequestURL);
        }

        public void ResourceRedirectNotify(string OldURLStr, ref string NewURLStr, int StatusCode)
        {
        }

        public void ResourceResponseNotify(ref string URLStr, ref bool ModifyRequest, int ResourceType)
        {
        }

        public void BeforeResourceLoadNotify(ref string URLStr, ref string requestTypeName)
        {
        }

        public void GetAuthCredentialsNotify(ref string origin_url, ref bool isProxy, ref string host, int port, ref string realm, ref string scheme, ref bool shouldContinue, ref string username, ref string password)
        {
        }

        public void ResourceLoadCompleteNotify(string RequestURL, string jsonStr)
        {
        }

        public void EscapeKeyNotify()
        {
        }

        public void SetOwnerWndHandle(long BHandle)
        {
        }

    }
}
