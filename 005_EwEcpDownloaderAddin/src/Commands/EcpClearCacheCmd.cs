/*
 * Adds a button to the admin ribbon tab that, once the user confirms, deletes the CEF subfolder of
 * the ECP folder and then closes the application. Register and Unregister run the base class step
 * first and return its error unchanged if it fails. Only after that do they add or remove the
 * button, which lives in a group captioned exactly "ECP" on the tab whose ID matches the admin tab
 * type. The button is inserted under CommandName and captioned with getDescription.
 */
using System;
using EwAPI;
using EwCsUtility;
using EwEcpDownloaderAddin.Controllers;
using EwEcpDownloaderAddin.Properties;
using EwEcpDownloaderAddin.Utils;
using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.General;
using System.IO;

namespace EwEcpDownloaderAddin.Commands
{
    public class EcpClearCacheCmd : AbstractCommand
    {
        public override string CommandName { get { return "resetecpcookies"; } }

        public override EwErrorCode Register()
        {
            // If base registration fails, its error is returned and no ribbon button is added.
            var sRet = base.Register();
            if (sRet != EwErrorCode.EW_NO_ERROR) return sRet;

            return RegisterAdminButton();
        }

        public override EwErrorCode Unregister()
        {
            var sRet = base.Unregister();
            if (sRet != EwErrorCode.EW_NO_ERROR) return sRet;

            return UnregisterAdminButton();
        }

        private EwErrorCode RegisterAdminButton()
        {

            EwRibbonX ewRibbonX = ServiceContainer.Get<EwApplicationX>().getEwRibbon(out var sRet);
            if (sRet != EwErrorCode.EW_NO_ERROR)
                return sRet;

            EwRibbonTabX ewRibbonTabXAdmin = null;

            // The first tab whose ID equals the admin tab type wins; if none matches, registration
            // still reports success with no button added.
            for (int x = 0; x < ewRibbonX.getTabCount(out _ ); x++)
            {
                //Admin Tab
                if (ewRibbonX.getTabAt(x, out _ ) is { } tab && tab.getID(out _ ) == Convert.ToInt32(EwRibbonMainTabType.kEwRibbonMainTabAdmin))
                {
                    ewRibbonTabXAdmin = tab;
                    break;
                }
            }

            if (ewRibbonTabXAdmin == null)
                return EwErrorCode.EW_NO_ERROR;

            EwRibbonGroupX ecpGroup = null;

            // Reusing an existing group captioned "ECP" keeps repeated registration from creating
            // a second group; a new group is added only when none is found.
            for (int x = 0; x < ewRibbonTabXAdmin.getGroupCount(out _); x++)
            {
                EwRibbonGroupX ewRibbonGroupX = ewRibbonTabXAdmin.getGroupAt(x, out _);
                if (ewRibbonGroupX.getCaption(out _) == "ECP")
                {
                    ecpGroup = ewRibbonGroupX;
                    break;
                }
            }

            if (ecpGroup == null)
                ecpGroup = ewRibbonTabXAdmin.addGroup("ECP", out sRet);

            // When an existing group was found, sRet still holds the successful getEwRibbon
            // result, so this check only reacts to addGroup.
            if (sRet != EwErrorCode.EW_NO_ERROR)
                return sRet;

            EwRibbonControlX resetAllFiles = ecpGroup.insertControl(-1, EwRibbonControlType.kControlButton, CommandName, out sRet);
            if (resetAllFiles == null || sRet != EwErrorCode.EW_NO_ERROR)
                return sRet;

            // The caption comes from getDescription, so the button text and the command
            // description stay the same string.
            resetAllFiles.setCaption(getDescription(out _ ));
            resetAllFiles.setToolTip("Delete cookies and other persistent files\n" + "Delete persistent files");
            

            return EwErrorCode.EW_NO_ERROR;

        }

        private EwErrorCode UnregisterAdminButton()
        {
            EwRibbonX ewRibbonX = ServiceContainer.Get<EwApplicationX>().getEwRibbon(out var sRet);
            if (sRet != EwErrorCode.EW_NO_ERROR)
                return sRet;

            EwRibbonTabX ewRibbonTabXAdmin = null;

            // Unlike registration, this loop has no break, so if several tabs carry the admin ID
            // the last one is used.
            for (int x = 0; x < ewRibbonX.getTabCount(out _); x++)
            {
                EwRibbonTabX ewRibbonTabXPointer = ewRibbonX.getTabAt(x, out _ );
                //Admin Tab
                if (ewRibbonTabXPointer != null && ewRibbonTabXPointer.getID(out _ ) == Convert.ToInt32(EwRibbonMainTabType.kEwRibbonMainTabAdmin))
                    ewRibbonTabXAdmin = ewRibbonTabXPointer;
            }

            if (ewRibbonTabXAdmin == null)
                return EwErrorCode.EW_NO_ERROR;

            // Every group captioned "ECP" has its controls cleared before the group itself is
            // removed by index. The value returned is the last removeGroup result, or the
            // getEwRibbon result when no such group exists.
            for (int x = 0; x < ewRibbonTabXAdmin.getGroupCount(out _ ); x++)
            {
                EwRibbonGroupX ewRibbonGroupX = ewRibbonTabXAdmin.getGroupAt(x, out _ );
                if (ewRibbonGroupX.getCaption(out _ ) == "ECP")
                {
                    ewRibbonGroupX.removeAll();
                    sRet = ewRibbonTabXAdmin.removeGroup(x);
                }
            }

            return sRet;
        }


        /// <summary>
        /// Shows a confirmation dialog whose buttons return 1 (remove) and 0 (do nothing). Any
        /// result other than 1 leaves the cache untouched and returns success.
        /// </summary>
        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            var ewDialogTask = ServiceContainer.Get<EwApplicationX>().getEwDialogTask(out var sRet);

            ewDialogTask.setInstructions(String.Format(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_RESET_CACHE_OF_ECP_PAN), Resources.ECP));

            ewDialogTask.setContent(String.Format(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_THIS_COMMAND_WILL_REMOVE_ALL_ECP_CACHE), Resources.ECP));
            ewDialogTask.setMainIcon(EwIconIndex.kIconHelp);

            ewDialogTask.addButton(String.Format(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_YEW_ECP_CACHE_WILL_BE_REMOVED), Resources.ECP), 1);
            ewDialogTask.addButton(ApplicationCoreController.LoadStrEwiUiRc(EwUiCommonResourceText.k_EW_STR_ECP_DO_NOTHING), 0);

            if (ewDialogTask.show(out sRet) != 1)
                return EwErrorCode.EW_NO_ERROR;

            // Only the CEF subfolder is deleted, recursively, and the rest of the ECP folder is
            // kept.
            var directory = Path.Combine(ApplicationCoreController.GetECPFolderPath(), "CEF");


            // Any exception, including one for a missing folder, becomes EW_CANNOT_REMOVE. The
            // finally block closes the application whether or not deletion worked, but it is only
            // reached after the user confirmed.
            try
            {
                Directory.Delete(directory, true);
                sRet = EwErrorCode.EW_NO_ERROR;
            }
            catch
            {
                sRet = EwErrorCode.EW_CANNOT_REMOVE;
            }
            finally
            {
                ServiceContainer.Get<EwApplicationX>().close();
            }
            return sRet;
        }

        public override string getDescription(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return "Delete persistent files";
        }


    }
}
