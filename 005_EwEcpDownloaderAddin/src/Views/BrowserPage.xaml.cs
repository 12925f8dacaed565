using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using ElectricalAddinSDK.General;
using EwEcpDownloaderAddin.Controllers;
using EwEcpDownloaderAddin.Models;
using SolidWorks.Interop.swcefcomwrapper;

namespace EwEcpDownloaderAddin.Views
{
    /// <summary>
    /// The portal in the side panel: the browser on the portal's URL, and below it the list of the
    /// packages it downloads. A package that finishes downloading is unarchived.
    /// </summary>
    public partial class BrowserPage : Window
    {
        internal readonly SWCEFComBrowser swcefComBrowser = new SWCEFComBrowser();

        private readonly ObservableCollection<DownloadSerieItem> listOfDownload = new ObservableCollection<DownloadSerieItem>();

        private readonly Dispatcher dispatcherMainThread;

        public BrowserPage(string url, Dispatcher dispatcherMainThread)
        {
            InitializeComponent();
            this.dispatcherMainThread = dispatcherMainThread;

            // The browser reports downloads from its own threads.
            BindingOperations.EnableCollectionSynchronization(listOfDownload, listOfDownload);
            listOfDownload.CollectionChanged += ListOfDownload_CollectionChanged;
            downloadList.ItemsSource = listOfDownload;

            swcefComBrowser.SetHandler(new CEFComBrowserHandler(listOfDownload));
            swcefComBrowser.URL = url;
        }

        private void ListOfDownload_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (DownloadSerieItem item in e.NewItems ?? new DownloadSerieItem[0])
                item.PropertyChanged += DownloadSerieItem_PropertyChanged;
        }

        private void DownloadSerieItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = (DownloadSerieItem)sender;
            if (e.PropertyName != nameof(DownloadSerieItem.ProcessFinished) || !item.ProcessFinished)
                return;

            string tewzipFilePath = Path.Combine(ApplicationCoreController.GetECPTewzipDownloadFolderPath(), item.Name);
            // Unarchived on the main thread, without holding up the browser's thread; the wizard
            // is the way left when the unarchive without it fails.
            dispatcherMainThread.BeginInvoke(new Action(() =>
            {
                var applicationCoreController = ServiceContainer.Get<ApplicationCoreController>();
                if (!applicationCoreController.UnarchiveTewzipWithoutWizard(tewzipFilePath, true))
                    applicationCoreController.UnarchiveTewzipWithWizard(tewzipFilePath);
            }));
        }
    }
}
