/*
 * Handles drag-and-drop from the ECP into the electrical application. Drag-enter offers a copy
 * effect only for payloads that contain the ECP drag-and-drop GUID. On drop, the payload is sent
 * to the ECP API client, which is created once from the pane URL and a service ticket. The HTTP
 * status decides between failure and processing. Processing downloads the archive into the ECP
 * download folder behind a progress dialog, unarchives it without the wizard, and then tries to
 * insert the matching symbol into the active drawing with the ewinsert command. A static lock
 * guards the shared progress dialog field between the download code and its progress events.
 */
using GalteTix.Controllers.ECP;
using GalteTix.Models;
using GalteTix.Models.ECP.V1;
using ElectricalAddinSDK.ElectricalApiOverlay;
using ElectricalAddinSDK.General;
using EwAPI;
using EwEcpDownloaderAddin.Utils;
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace EwEcpDownloaderAddin.Controllers.Events
{
    public partial class ApplicationECPDropEventManager : IDisposable
    {
        /// <summary>
        /// This Object is used as a semaphore for granting unique access to the <see cref="managedEwProgressDialog"/>.
        /// </summary>
        private static readonly object LockObjectForManagedDialogProgressDownload = new object();

        private bool disposedValue;

        /// <summary>
        /// Built on the first ECP drop and then reused, so the service ticket is fetched only once
        /// per instance.
        /// </summary>
        private IEcpApiClient ecpApiClient;

        public void Dispose()
        {
            // Standard dispose pattern: managed cleanup runs through Dispose(true), then
            // finalization is suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void OnDropEventManager_onDrop(string strObject, uint dwEffect, out bool bret)
        {
            // True means the drop was handled; every failure path below sets it to false.
            bret = true;

            // Payloads without the ECP GUID are refused and left to other handlers.
            if (!ObjectComesFromECP(strObject))
            {
                ServiceContainer.Get<Logger>().Warn("Drop event catch by ECP downloader event but did not comes from ECP.");
                bret = false;
                return;
            }

            if (ecpApiClient == null)
                ecpApiClient = new EcpApiClient(Commands.EcpPane.ECPUrl.Value, ServiceContainer.Get<CalraFenConnectionAddinClient>().GetEcpServiceTicket(), true);

            var responseHolder = ecpApiClient.GetDragAndDropInfo(strObject);

            // A missing holder or raw response gets the same generic error notification as any bad
            // status.
            if (responseHolder is null || responseHolder.RawHttpResponse is null)
            {
                ShowECPDragAndDropNotificationUnknownError();
                bret = false;
                return;
            }

            switch (responseHolder.RawHttpResponse.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                    // For an OK status the holder converts to its DragAndDropInfoResponse; the
                    // download also fails if Item or File is missing.
                    if (!DownloadAndUnarchiveFromECPDragAndDrop(responseHolder))
                    {
                        ServiceContainer.Get<Logger>().Error("Drop event received from ECP and process the downloading and unarchiving part");
                        bret = false;
                    }

                    break;

                case System.Net.HttpStatusCode.NotFound:
                    // 404, 400, 403 and any other status all end with the generic error
                    // notification and a refused drop; they differ only in the log text.
                    ServiceContainer.Get<Logger>().Error("Drop event received from ECP but fields are not correct.");
                    bret = false;
                    ShowECPDragAndDropNotificationUnknownError();
                    break;

                case System.Net.HttpStatusCode.BadRequest:
                    ServiceContainer.Get<Logger>().Error("Drop event received from ECP error could be bad fields, bad GUID, bad protocol");
                    ShowECPDragAndDropNotificationUnknownError();
                    bret = false;
                    break;

                case System.Net.HttpStatusCode.Forbidden:
                    ServiceContainer.Get<Logger>().Error("Drop event received from ECP but the user has no contract.");
                    ShowECPDragAndDropNotificationUnknownError();
                    bret = false;
                    break;

                default:
                    ServiceContainer.Get<Logger>().Error("Drop event received from ECP but an unknown error happened during GetDragAndDropInfo(...)");
                    ShowECPDragAndDropNotificationUnknownError();
                    bret = false;
                    break;
            }
        }

        private bool ObjectComesFromECP(string strObject)
            => strObject.Contains(EcpApiClient.EcpDragAndDropGuid);

        private void OnDropEventManager_onDragEnter(string strObject, uint dwKeyState, out uint dropEffect)
        {
            // Starts as no effect, so unrelated payloads cannot be dropped here.
            dropEffect = (uint)EwClipboardDropEffect.kDropEffectNone;
            if (ObjectComesFromECP(strObject))
                dropEffect = (uint)EwClipboardDropEffect.kDropEffectCopy;
        }

        private void DownloadFile(string urlDownload, string outFilePath, bool displayProgress)
        {
            using (WebClient webClient = new WebClient())
            {
                try
                {
                    if (displayProgress)
                    {
                        // Creating and setting up the dialog under the lock keeps progress events
                        // from seeing a half-built dialog.
                        lock (LockObjectForManagedDialogProgressDownload)
                        {
                            if (managedEwProgressDialog == null)
                                managedEwProgressDialog = new ManagedEwProgressDialog();
                            managedEwProgressDialog?.setTitle(Properties.Resources.ElectricalContentPortal);
                            managedEwProgressDialog?.setMessage(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_DOWNLOAD_PROGRESS));
                            managedEwProgressDialog?.SetSnake(false);
                            // The 0 to 100 range matches ProgressPercentage in the progress
                            // handler.
                            managedEwProgressDialog?.setRange(0, 100);
                            // The handler is attached before the dialog is shown and detached in
                            // the finally block, so it only runs during this download.
                            webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                            managedEwProgressDialog?.Show(true);
                        }
                    }
                    // This blocks the calling thread until the download ends. A failed download
                    // surfaces as an AggregateException to the caller, and the finally block still
                    // tears the dialog down.
                    webClient.DownloadFileTaskAsync(new Uri(urlDownload), outFilePath).Wait();
                }
                finally
                {
                    if (displayProgress)
                    {
                        lock (LockObjectForManagedDialogProgressDownload)
                        {
                            // Detaching, disposing and nulling under the lock means a late
                            // progress event finds null and returns.
                            webClient.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
                            managedEwProgressDialog?.Dispose();
                            managedEwProgressDialog = null;
                        }
                    }
                }
            }
        }

        private void WebClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            lock (LockObjectForManagedDialogProgressDownload)
            {
                if (managedEwProgressDialog is null)
                {
                    return;
                }
                // ProgressPercentage, 0 to 100, maps directly onto the range set when the dialog
                // was created.
                managedEwProgressDialog.setPos(e.ProgressPercentage);
            }
        }


        private bool DownloadAndUnarchiveFromECPDragAndDrop(DragAndDropInfoResponse dragAndDropInfoResponse)
        {
            // A missing Item or File stops the process before anything touches the disk.
            if (dragAndDropInfoResponse?.Item?.File == null)
            {
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but at the start of the download and unarchive process response object was null.");
                return false;
            }

            string downloadFolderPath = Path.GetFullPath(ApplicationCoreController.GetECPTewzipDownloadFolderPath());
            string outFilePath = Path.GetFullPath(Path.Combine(downloadFolderPath, dragAndDropInfoResponse.Item.File.Name));
            // A separator is appended so that a sibling such as ...\Download2 does not pass the
            // prefix test. For example, with folder C:\T\ECP\Download and file name ..\a.tewzip,
            // the full path is C:\T\ECP\a.tewzip, which lacks the C:\T\ECP\Download\ prefix and is
            // rejected.
            string downloadFolderPrefix = downloadFolderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!outFilePath.StartsWith(downloadFolderPrefix, StringComparison.OrdinalIgnoreCase))
            {
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but the file name does not resolve inside the download folder.\r\nFile name: " + dragAndDropInfoResponse.Item.File.Name);
                return false;
            }
            string downloadUrl = dragAndDropInfoResponse.Item.File.DownloadUrl;

            try
            {
                // Blocks until the file is written, with the progress dialog shown.
                DownloadFile(downloadUrl, outFilePath, true);
            }
            catch (Exception exception)
            {
                // A network error or an error status surfaces here; the user is told and the
                // drop is reported as not handled.
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but error happened during download.\r\nUrl: " + downloadUrl + "\r\n" + exception);
                ShowECPDragAndDropNotificationUnknownError();
                return false;
            }

            // A zero-length file counts as a failed download and is not unarchived.
            if (new FileInfo(outFilePath).Length == 0)
            {
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but error happened during download, file empty or not found.\r\nFile path: " + outFilePath);
                return false;
            }

            // False means no confirmation prompt, so the drop unarchives straight away.
            if (!ServiceContainer.Get<ApplicationCoreController>().UnarchiveTewzipWithoutWizard(outFilePath, false))
            {
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but error happened during unarchiving.\r\nFile path: " + outFilePath);
                return false;
            }

            // SymbolInsertion returns false both for content that is not a symbol and for failed
            // insertion, and in both cases the import-success notification is shown; after a
            // successful insertion no notification appears.
            if (!SymbolInsertion(dragAndDropInfoResponse.Item.TypeId.ToString(), dragAndDropInfoResponse.Item.Name))
            {
                DisplayToolsECP.ShowNotification(string.Format(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_WITH_SUCCESS), dragAndDropInfoResponse.Item.Name),
                ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_NOTIFICATION_TITLE),
                EwNotificationMessageType.kMessageTypeOk);
            }
            // Reaching here means the archive was unarchived, so the drop counts as handled
            // whatever the insertion outcome.
            return true;
        }

        private bool ShouldNotCallInsertSymbolCommand(EwSymbolType symbolType)
        {
            List<EwSymbolType> listNotSupportedSymbolType = new List<EwSymbolType>();
            // These eight symbol types are found by name but never passed to ewinsert; they get
            // the not-compatible warning instead.
            listNotSupportedSymbolType.AddRange(new EwSymbolType[]{ EwSymbolType.kSymbol2dFootprint,
                                                                    EwSymbolType.kSymbolTerminalDrawing,
                                                                    EwSymbolType.kSymbolAutomateDrawing,
                                                                    EwSymbolType.kSymbolXRef,
                                                                    EwSymbolType.kSymbolCableLabel,
                                                                    EwSymbolType.kSymbolWireLabel,
                                                                    EwSymbolType.kSymbolEquipotentialLabel,
                                                                    EwSymbolType.kSymbolLocationLabel});
            return listNotSupportedSymbolType.Contains(symbolType);
        }


        private bool SymbolInsertion(string manufacturerContentTypeId, string manufacturerContentName)
        {
            // Type ids outside the symbol range skip insertion silently.
            if (!IsECPSymbol(manufacturerContentTypeId))
            {
                return false;
            }

            // Pre-set, so the check below still sees EW_NO_ERROR when the application service is
            // null and the out value is never written.
            EwErrorCode errorCode = EwErrorCode.EW_NO_ERROR;

            var activeDocument = ServiceContainer.Get<EwApplicationX>()?.getEwDocumentCurrent(out errorCode);
            if (errorCode != EwErrorCode.EW_NO_ERROR || activeDocument == null)
            {
                ServiceContainer.Get<Logger>().Info("Drop event received from ECP, symbol insertion is not possible. Cannot get the active document.\r\n"
                                                    + $"Error code : {errorCode}");
                return false;
            }

            var projectFile = activeDocument?.getEwProjectFileX(out errorCode);
            if (errorCode != EwErrorCode.EW_NO_ERROR || projectFile == null)
            {
                ServiceContainer.Get<Logger>().Info("Drop event received from ECP, symbol insertion is not possible. Cannot get the project file.\r\n"
                                                    + $"Error code : {errorCode}");
                return false;
            }

            // A null project file or one that refuses insertion both get the not-compatible-file
            // warning.
            if (!(projectFile?.canInsertSymbol(out errorCode) ?? false))
            {
                DisplayToolsECP.ShowNotification(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_FILE_NOT_COMPATIBLE_SYMBOL_INSERTION),
                                                 ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_NOTIFICATION_TITLE),
                                                 EwNotificationMessageType.kMessageTypeWarning);
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but EwProjectFileX is not compatible with symbol insertion.\r\n"
                                                     + $"EwFileType : {projectFile.getFileType()}"
                                                     + $"Error code : {errorCode}");
                return false;
            }

            // The symbol is looked up by its content name in the environment, which now holds the
            // unarchived content.
            var symbol = ServiceContainer.Get<EwApplicationX>()?.getEwEnvironment(out _)?.getEwSymbolManager(out _)?.findEwSymbolXByName(manufacturerContentName, out _);

            // Insertion needs a found symbol, a name without a double quote (a quote would end the
            // quoted command argument early), and a type not in the excluded list.
            if (symbol != null && (manufacturerContentName ?? "").IndexOf('"') < 0 && !ShouldNotCallInsertSymbolCommand(symbol.getEwSymbolType(out _)))
            {
                // Builds a command such as ewinsert "Motor 3P" for the name Motor 3P.
                errorCode = ServiceContainer.Get<EwApplicationX>().runCommand(@"ewinsert """ + manufacturerContentName + @"""");
                if (errorCode != EwErrorCode.EW_NO_ERROR)
                {
                    ServiceContainer.Get<Logger>().Error("Drop event received from ECP but an error hapened in the symbol insertion command.\r\n"
                                                         + $"Error code : {errorCode}");
                    return false;
                }
            }
            else
            {
                // Reached for a missing symbol, a name containing a quote, or an excluded type;
                // all show the same warning.
                DisplayToolsECP.ShowNotification(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_OBJECT_NOT_COMPATIBLE_WITH_DRAWING),
                                                 ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_NOTIFICATION_TITLE),
                                                 EwNotificationMessageType.kMessageTypeWarning);
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but symbol is not found after unarchiving or symbol is not of supported type.\r\nTo check not supported type look at listNotSupportedSymbolType in ECPDownloaderAddin - ApplicationDropEventManager.cs");
                return false;
            }
            return true;
        }

        private HttpResponseMessage FileInfoFromECP(string fileId, string ticket)
        {
            using (var httpClient = new HttpClient())
            {
                using (var request = new HttpRequestMessage())
                {
                    request.Method = HttpMethod.Get;
                    request.RequestUri = new Uri(new Uri(Commands.EcpPane.ECPUrl.Value).GetLeftPart(UriPartial.Authority) + @"/api/v1/fileInfo/" + fileId);
                    // The ticket goes in the Authorization header with the X-Platform-Ticket
                    // scheme.
                    request.Headers.Add("Authorization", "X-Platform-Ticket " + ticket);
                    // Blocks on the send; the response is returned to the caller as it is, after
                    // the client and request are disposed.
                    return httpClient.SendAsync(request).Result;
                }
            }
        }

        private void ShowECPDragAndDropNotificationUnknownError()
        {
            DisplayToolsECP.ShowNotification(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_UNKNOWN_ERROR),
                                             ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_IMPORT_NOTIFICATION_TITLE),
                                             EwNotificationMessageType.kMessageTypeError);
        }

        private bool IsECPSymbol(string manufacturerContentTypeId)
        {
            // Range(3, 18) yields 3 to 20 inclusive, so "20" is a symbol and "21" is not.
            var symbolTypeIds = Enumerable.Range(3, 18);
            // A non-numeric id makes int.Parse throw FormatException rather than return false.
            return symbolTypeIds.Contains(int.Parse(manufacturerContentTypeId));
        }
    }
}
