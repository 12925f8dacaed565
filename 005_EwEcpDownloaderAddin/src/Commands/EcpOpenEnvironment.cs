/*
 * Points the ECP pane's embedded browser at the catalog content page, passing the
 * GetEcpServiceTicket value, the UI language, the software type and the application version as
 * query parameters.
 */
using System;
using EwAPI;
using EwCsUtility;
using EwEcpDownloaderAddin.Controllers;
using EwEcpDownloaderAddin.Properties;
using EwEcpDownloaderAddin.Utils;
using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.General;

namespace EwEcpDownloaderAddin.Commands
{
    public class EcpOpenEnvironment: AbstractCommand
    {
        public override string CommandName { get { return "ecpOpenEnv"; } }
        
        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            var ecpUri = ServiceContainer.Get<CalraFenConnectionAddinClient>().GetEcpURL();
            var ticket = ServiceContainer.Get<CalraFenConnectionAddinClient>().GetEcpServiceTicket();
            // The relative path starts with '/', so it replaces the base URL's whole path while
            // the base query is kept: a base of /a/b?x=1 becomes /Page/catalogContent.aspx?x=1.
            var subPath = new Uri(ecpUri, $"/Page/catalogContent.aspx{ecpUri.Query}");

            // Adds '&' when a query is already present and '?' otherwise, so the extra parameters
            // never open a second query.
            var ecpPath = subPath + (subPath.Query.Length > 0 ? "&" : "?") + $"source=ecpdownloader&ticket={ticket}&lang={ApplicationCoreController.GetCurrentLanguageCode()}&s_type={(int) ServiceContainer.Get<EwApplicationX>().getSoftType(out _)}&s_version={ServiceContainer.Get<EwApplicationX>().getApplicationVersion()}";
            // Expects EcpPane's browserPage to exist already; StartBrowser is what creates it.
            ServiceContainer.Get<EcpPane>().browserPage.swcefComBrowser.URL = ecpPath;
                
            return EwErrorCode.EW_NO_ERROR;
        }
        public override string getDescription(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return "Open ECP environment";
        }
    }
}
