/*
 * Serves as the COM-visible entry point of an add-in built on AddinBasicSkeleton. It lets loading
 * continue only for two host software types. Before the service container is locked, it registers
 * three controller instances. On connection it shows a progress dialog, runs the base connection
 * and then runs the "launchEcpPane" command. Both constructors run the same config and loader
 * setup.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Threading;
using EwAPI;
using ElectricalAddinSDK.General;
using ElectricalAddinSDK.ElectricalApiOverlay;
using EwEcpDownloaderAddin.Controllers;
using EwEcpDownloaderAddin.Controllers.Events;
using NLog;

namespace EwEcpDownloaderAddin
{
    [Serializable, ComVisible(true)]
    [Guid("57f3d7bd-90cb-33aa-9607-ca8a5757129f")]
    public class Main : AddinBasicSkeleton, ISerializable
    {
        public Main() 
            : base(@"EWX1170810013174")
        {
            InitializeConfigAndCustomLoader();
        }

        protected Main(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            InitializeConfigAndCustomLoader();
        }

        [ComRegisterFunction]
        public static void RegisterFunction(Type t)
        {
        }

        [ComUnregisterFunction]
        public static void UnregisterFunction(Type t)
        {
            // Registration does nothing of its own, while unregistration hands the type to the
            // base helper.
            UnregisterAddin(t);
        }

        static Main()
        {
            // The id comes from the first four bytes of this class's Guid attribute, so it changes
            // only if that attribute changes.
            AddinId = BitConverter.ToInt32(typeof(Main).GUID.ToByteArray(), 0);
        }

        #region Overrides of AddinBasicSkeleton

        /// <summary>
        /// Returning true cancels loading, so every soft type other than the two checked here stops
        /// the add-in.
        /// </summary>
        protected override bool CancelLoadAddin()
        {
            if (ServiceContainer.Get<EwApplicationX>().getSoftType(out _) == EwSeSoftType.kEwSeSoftTypeElectricalSchematicDesign)
            {
                return false;
            }

            if (ServiceContainer.Get<EwApplicationX>().getSoftType(out _) == EwSeSoftType.kEwSeSoftTypeSwElectrical2DApp)
            {
                return false;
            }

            return true;
        }

        protected override EwErrorCode BeforeLockingServiceContainer(ManagedEwProgressDialog progress)
        {
            ServiceContainer.RegisterInstance(new ApplicationECPDropEventManager(), false);
            // CurrentDispatcher takes the dispatcher of the thread running this setup, so the
            // controller is tied to that thread.
            ServiceContainer.RegisterInstance(new ApplicationCoreController(Dispatcher.CurrentDispatcher), false);
            ServiceContainer.RegisterInstance(new CalraFenConnectionAddinClient(), false);
            return EwErrorCode.EW_NO_ERROR;
        }

        protected override bool OnConnectToEwAPI(EwApplicationX ewApplicationX, EwAPIX ewAPIX, ManagedEwProgressDialog progress)
        {
            if (progress == null)
            {
                progress = new ManagedEwProgressDialog();
            }

            // The using block disposes the dialog whether it was passed in or created above,
            // including on the early return.
            using (progress)
            {
                progress.setTitle(ewApplicationX.getName());
                progress.SetSnake(true);
                progress.setMessage(ServiceContainer.Get<EwAPIX>().loadUiCommonString(EwUiCommonResourceText.k_EW_STR_LOADING_ECP, out _));
                progress.Show(true);

                if (!base.OnConnectToEwAPI(ewApplicationX, ewAPIX, progress))
                {
                    return false;
                }

                // The pane opens only after the base connection succeeds, and any other error code
                // reports failure.
                return ServiceContainer.Get<EwApplicationX>().runCommand("launchEcpPane") == EwErrorCode.EW_NO_ERROR;
            }
        }

        protected override bool OnDisconnectFromEwApi()
        {
            ServiceContainer.Get<Logger>().Debug("Disconnect ECP Downloader addin");
            return base.OnDisconnectFromEwApi();
        }
        #endregion
    }
}
