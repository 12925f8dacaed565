using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using ElectricalAddinSDK;
using ElectricalAddinSDK.ElectricalApiOverlay;
using ElectricalAddinSDK.General;
using EwAPI;
using EwAPI.Ui.Const;
using EwEcpDownloaderAddin.Controllers;
using EwEcpDownloaderAddin.Controllers.Events;
using NLog;


namespace EwEcpDownloaderAddin
{
    [Guid("57f3d7bd-90cb-33aa-9607-ca8a5757129f")]
    [ComVisible(true)]
    [Serializable()] //necessary for Saving and Restoring the Addin
    public class Main : AddinBasicSkeleton, System.Runtime.Serialization.ISerializable
    {
        #region Constructor & Destructor
        public Main() : base("EWX1170810013174")
        {
            InitializeConfigAndCustomLoader();
        }
        #endregion

        #region SerializationMethods
        /// <summary>
        /// The serialization constructor must repeat the config and loader setup, since restoring
        /// bypasses the public constructor.
        /// </summary>
        protected Main(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            InitializeConfigAndCustomLoader();
        }

        #endregion

        #region COM-Registration

        [ComRegisterFunction]
        public static void RegisterFunction(Type t)
        {
        }

        /// <summary>Unregister the addin during COM-unregistration</summary>
        [ComUnregisterFunction]
        public static void UnregisterFunction(Type t)
        {
            UnregisterAddin(t);
        }

        #endregion



        static Main()
        {
            // The id is the first four bytes of the class GUID read as an Int32, so changing the
            // Guid attribute changes AddinId.
            AddinId = BitConverter.ToInt32(typeof(Main).GUID.ToByteArray(), 0);
        }


        //tells if the addin shall be loaded
        protected override bool CancelLoadAddin()
        {
            EwErrorCode eErrorInfo;

            // Loading is allowed only for the schematic and 2D editions; any other soft type
            // cancels it.
            if (AddinContainer.Get<EwApplicationX>().getSoftType(out eErrorInfo) ==
                EwSeSoftType.kEwSeSoftTypeElectricalSchematicDesign)
            {
                return false;
            }

            if (AddinContainer.Get<EwApplicationX>().getSoftType(out eErrorInfo) ==
                EwSeSoftType.kEwSeSoftTypeSwElectrical2DApp)
            {
                return false;
            }

            return true;
        }

        //Register instances before addin container is locked
        protected override EwErrorCode BeforeLockingAddinContainer(ManagedEwProgressDialog progress)
        {
            // Registration has to happen here, because the container is locked afterwards.
            AddinContainer.RegisterInstance(new ApplicationECPDropEventManager());
            // The controller captures the dispatcher of the thread running this method, so its UI
            // work is marshalled there.
            AddinContainer.RegisterInstance(new ApplicationCoreController(Dispatcher.CurrentDispatcher));
            AddinContainer.RegisterInstance(new CalraFenConnectionAddinClient());
            return EwErrorCode.EW_NO_ERROR;
        }

        protected override bool OnConnectToEwAPI(EwApplicationX ewApplicationX, EwAPIX ewAPIX, ManagedEwProgressDialog progress)
        {
            // A null progress is replaced by a dialog owned here; a passed-in dialog is also
            // disposed when this block ends.
            using (var progressDlg = progress ?? (progress = new ManagedEwProgressDialog()))
            {
                progress.setTitle(ewApplicationX.getName());
                progress.SetSnake(true);
                EwErrorCode errorCode;
                progress.setMessage(AddinContainer.Get<EwAPIX>().loadUiCommonString(
                    EwUiCommonResourceText.k_EW_STR_LOADING_ECP, out errorCode));
                progress.Show(showCancelButton: true);

                // The base connection runs after the dialog is shown, so its loading work appears
                // under the snake progress.
                if (!base.OnConnectToEwAPI(ewApplicationX, ewAPIX, progress))
                    return false;
                

                // The pane opens only after a successful base connection; a failed command makes
                // the whole connect report false.
                return AddinContainer.Get<EwApplicationX>().runCommand("launchEcpPane") == EwErrorCode.EW_NO_ERROR;
            }
        }

        protected override bool OnDisconnectFromEwApi()
        {
            AddinContainer.Get<Logger>().Debug("Disconnect ECP Downloader addin");
            return base.OnDisconnectFromEwApi();
        }
    }

}
