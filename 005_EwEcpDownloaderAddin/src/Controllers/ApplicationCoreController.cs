/*
 * Unarchives tewzip files and answers a few application lookups through the electrical application
 * services, running the work on one stored UI dispatcher. Each instance method first checks
 * whether it is on that dispatcher and, if not, calls itself again there synchronously, so
 * worker-thread callers get the same behaviour as UI callers. The constructor stores the
 * dispatcher in a static field that most static helpers also read. Until an instance exists, those
 * helpers run on the caller's thread. Unarchiving either opens the application's unarchive wizard
 * or unarchives directly behind a progress dialog, optionally after a confirmation dialog whose
 * answer can be remembered.
 */
using ElectricalAddinSDK.General;
using EwAPI;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using static EwCsUtility.EwLanguageUtil;

namespace EwEcpDownloaderAddin.Controllers
{
    public class ApplicationCoreController
    {
        /// <summary>
        /// This field must respect singleton pattern
        /// </summary>
        public static Dispatcher DispatcherMainThread;


        //This enumeration is for the answer of the wizardX progress dialog
        private enum AnswerRunningWizard
        {
            /// <summary>
            /// Yes is 0 and No is 1; these ints are both the dialog button ids and the stored
            /// remembered answer, so reordering the members changes what saved answers mean.
            /// </summary>
            Unknown = -1,
            Yes,
            No
        }

        public ApplicationCoreController(Dispatcher dispatcherMainThread)
        {
            // Replaces the static dispatcher used by every method of this class, instance or
            // static.
            DispatcherMainThread = dispatcherMainThread;
        }

        public void UnarchiveTewzipWithWizard(string tewzipFilePath)
        {
            // Off the stored dispatcher thread, the call is replayed synchronously on it; if no
            // dispatcher was stored, the null-conditional skips the call and the method returns
            // having done nothing.
            if (DispatcherMainThread != Dispatcher.CurrentDispatcher)
            {
                DispatcherMainThread?.Invoke(() =>
                {
                    UnarchiveTewzipWithWizard(tewzipFilePath);
                });
                return;
            }

            //-- Unarchive Environnement
            FileInfo fileInfoTewzip = new FileInfo(tewzipFilePath);
            // A missing file is only logged; no wizard is opened.
            if (!fileInfoTewzip.Exists)
            {
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but error during the unarchive with wizard the tewzip does not exists.\r\nTewzip path: " + fileInfoTewzip.FullName);
                return;
            }

            // Any null in the chain (application service, environment or wizard) gives null; the
            // out error codes are discarded, so only null is checked.
            EwDialogUnarchiveEnvironnementX unarchiveWizard = ServiceContainer.Get<EwApplicationX>()?.getEwEnvironment(out EwErrorCode _)?.getEwUnArchiveWizard(out _);
            if (unarchiveWizard is null)
            {
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but error during the unarchive with wizard, not able to get the wizard.");
                return;
            }
            // The wizard receives the full path before it is shown.
            unarchiveWizard.setArchiveFilePath(fileInfoTewzip.FullName);
            unarchiveWizard.show();
        }

        public bool UnarchiveTewzipWithoutWizard(string tewzipFilePath, bool bAskForUnarchive)
        {
            if (DispatcherMainThread != Dispatcher.CurrentDispatcher)
            {
                // Off-thread calls return the value computed on the dispatcher; with no dispatcher
                // stored the null-conditional yields null and the ?? turns it into false.
                return DispatcherMainThread?.Invoke(() =>
                {
                    return UnarchiveTewzipWithoutWizard(tewzipFilePath, bAskForUnarchive);
                }) ?? false;
            }

            //-- Unarchive Environment
            FileInfo fileInfoTewzip = new FileInfo(tewzipFilePath);
            if (!fileInfoTewzip.Exists)
            {
                ServiceContainer.Get<Logger>().Error("Drop event received from ECP but error during the unarchive without wizard the tewzip does not exists.\r\nTewzip path: " + fileInfoTewzip.FullName);
                return false;
            }

            // The prompt appears only when the caller asks for it; ApplicationECPDropEventManager
            // passes false, so drops never show it.
            if (bAskForUnarchive && !AskForUnarchiveWithoutInterface())
            {
                // We consider the drop treated in this case smaller part of code error.
                return true;
            }

            // The using block disposes the progress dialog on both the failure and the success
            // return.
            using (var progressDialog = new ElectricalAddinSDK.ElectricalApiOverlay.ManagedEwProgressDialog())
            {
                progressDialog.setTitle(Properties.Resources.ElectricalContentPortal);
                progressDialog.setMessage(LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_UNARCHIVE));
                progressDialog.SetSnake(true);
                progressDialog.Show(true);
                string archiveFilePath = fileInfoTewzip.FullName;
                // The path goes by ref, so the environment may rewrite the local copy without
                // touching fileInfoTewzip. If the application or environment is missing the result
                // is null, which is not EW_NO_ERROR, so an empty code is logged and false is
                // returned.
                EwErrorCode? unarchiveErrorCode = ServiceContainer.Get<EwApplicationX>()?.getEwEnvironment(out EwErrorCode _)?.unarchiveEnvironment(ref archiveFilePath);
                if (unarchiveErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    ServiceContainer.Get<Logger>().Error("Drop event received from ECP but error during the unarchive environement.\r\nEwErrorCode: " + unarchiveErrorCode.ToString());
                    return false;
                }
                return true;
            }

        }

        public static string GetCurrentLanguageCode()
        {
            // Marshals only when a dispatcher exists and differs from the current one; otherwise
            // the setting is read on the calling thread.
            if (DispatcherMainThread != null && DispatcherMainThread != Dispatcher.CurrentDispatcher)
                return DispatcherMainThread.Invoke<string>(GetCurrentLanguageCode);

            string elecLanguageCode = ServiceContainer.Get<EwApplicationX>().getEwApplicationSettings(out _)?.getValue(EwApplicationSettingsValue.kLanguageCode, out _);

            // An empty or missing setting falls back to en-us, and the code is lower-cased before
            // mapping, e.g. EN-US becomes en-us.
            return GetAddInLngCodeFromEwLngCode((string.IsNullOrEmpty(elecLanguageCode) ? "en-us" : elecLanguageCode).ToLower());
        }

        public static string GetECPFolderPath()
        {
            if (DispatcherMainThread != null && DispatcherMainThread != Dispatcher.CurrentDispatcher)
                return DispatcherMainThread.Invoke<string>(GetECPFolderPath);

            // Builds <application temporary folder>\ECP and creates it on first use, so callers
            // get an existing directory.
            var folderPath = Path.Combine(ServiceContainer.Get<EwApplicationX>().getFolderPath(EwApplicationFolderPathValue.kApplicationFolderTemporary, out _), "ECP");
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            return folderPath;
        }

        public static string GetECPTewzipDownloadFolderPath()
        {
            // No dispatcher check here; marshaling happens inside GetECPFolderPath. The result is
            // <temp>\ECP\Download, created if absent.
            var folderPath = Path.Combine(GetECPFolderPath(), "Download");
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            return folderPath;
        }

        public static string LoadStrEwiUiRc(EwUiCommonResourceText nResID)
        {
            // An absent API service or a null string both give "", so callers can pass the result
            // to string.Format or a dialog without a null check.
            return ServiceContainer.Get<EwAPIX>()?.loadUiCommonString(nResID, out _) ?? "";
        }

        protected bool AskForUnarchiveWithoutInterface()
        {
            if (DispatcherMainThread != null && DispatcherMainThread != Dispatcher.CurrentDispatcher)
                return DispatcherMainThread.Invoke<bool>(AskForUnarchiveWithoutInterface);
            
            // The remembered answer is stored under this key and the add-in type's GUID.
            string sDoNotAskAgainKey = "ECP_unarchiveMute";
            //Checks if the user already answered for this wizard and has checked the "Do not ask again"
            ServiceContainer.Get<EwApplicationX>().readDoNotAskAgainValues(typeof(Main).GUID.ToString(), sDoNotAskAgainKey, out bool bDoNotAskAgain, out int answerId);

            // The dialog is skipped only when the flag is set and the stored answer is Yes (0); a
            // stored No never suppresses the prompt.
            if (bDoNotAskAgain && answerId == Convert.ToInt32(AnswerRunningWizard.Yes))
                return true;

            EwDialogTaskX dialogConfirmation = ServiceContainer.Get<EwApplicationX>().getEwDialogTask(out _);
            dialogConfirmation.setInstructions(LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_OBJECT_WILL_BE_ADDED_AUTOMATICALLY_TO_THE_ENVIRONNEMENT));
            dialogConfirmation.setContent(LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_ARE_YOU_SURE_TO_PROCEED));
            dialogConfirmation.setCheck(LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_DO_NOT_SHOW_AGAIN), false);
            dialogConfirmation.setMainIcon(EwIconIndex.kIconHelp);
            // Button ids are the enum's int values, so show returns 0 for Yes and 1 for No.
            dialogConfirmation.addButton(LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_UNARCHIVE_WITHOUT_WIZARD), Convert.ToInt32(AnswerRunningWizard.Yes));
            dialogConfirmation.addButton(LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_DO_NOTHING), Convert.ToInt32(AnswerRunningWizard.No));
            int answer = dialogConfirmation.show(out _);
            //Saves the user's answer between two instance of Electrical Projet
            if (answer != Convert.ToInt32(AnswerRunningWizard.No))
            {
                // Writes only when the answer is not No, so choosing to do nothing is never
                // stored; the checkbox state and the answer are saved together.
                ServiceContainer.Get<EwApplicationX>().writeDoNotAskAgainValues(typeof(Main).GUID.ToString(), sDoNotAskAgainKey, "Objects will be added automatically to the environment after downloading", (int)EwDoNotAskAgainState.kDoNotAskAgain, dialogConfirmation.getCheckState(), answer);
            }
            // Any answer other than Yes (0) counts as a refusal.
            return answer == Convert.ToInt32(AnswerRunningWizard.Yes);
        }
    }
}
