using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows;
using EwAPI;
using NLog;
using NLog.Config;
using NLog.Targets;
using ElectricalAddinSDK.Internals;
using ElectricalAddinSDK.ElectricalApiOverlay;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Markup;

namespace ElectricalAddinSDK.General
{
    /// <summary>
    /// Base class for the add-in. Expected order: InitializeConfigAndCustomLoader, then
    /// connectToEwAPI, then disconnectFromEwApi.
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class AddinBasicSkeleton : EwAddIn, IEwAddIn, ISerializable
    {
        protected string LicenseKey { get; private set; }
        /// <summary>
        /// Identifies the add-in; each add-in sets it in its static constructor.
        /// </summary>
        protected static int AddinId { get; set; }
        private AddinCommandRegistrator addinCommandRegistrator;
        private string currentCallerDllPath;

        public AddinBasicSkeleton(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        /// <summary>
        /// The keys must match the names written in GetObjectData.
        /// </summary>
        protected AddinBasicSkeleton(SerializationInfo info, StreamingContext context)
        {
            currentCallerDllPath = info.GetString("currentCallerDllPath");
            LicenseKey = info.GetString("licenseKey");
            addinCommandRegistrator = info.GetValue("addinCommandRegistrator", typeof(AddinCommandRegistrator)) as AddinCommandRegistrator;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("currentCallerDllPath", currentCallerDllPath);
            info.AddValue("licenseKey", LicenseKey);
            info.AddValue("addinCommandRegistrator", addinCommandRegistrator);
        }

        public void InitializeConfigAndCustomLoader()
        {
            // GetCallingAssembly is the assembly of the method that called this one. Calling
            // through another helper changes which config file and probing folder are used.
            Assembly currentCallingAssembly = Assembly.GetCallingAssembly();
            currentCallerDllPath = Path.GetDirectoryName(currentCallingAssembly.Location);

            // The config path is the DLL path plus ".config", e.g. "C:\Addins\MyAddin.dll.config".
            AppConfigLoader.LoadConfig(currentCallingAssembly.Location + ".config");

            // Removing before adding keeps a single subscription when this is called again on the
            // same instance. Removing a handler that is not subscribed does nothing.
            AppDomain.CurrentDomain.AssemblyResolve -= CustomAssemblyResolverToLocalAddinFolder;
            AppDomain.CurrentDomain.AssemblyResolve += CustomAssemblyResolverToLocalAddinFolder;
        }

        public bool connectToEwAPI(object ewInteropFactory)
        {
            // The first of the three interop factory types that the object casts to is used. The
            // calls below are dynamic because no common type for them appears here.
            dynamic ewInteropFactoryDynamic = new object[] { ewInteropFactory as EwInteropFactoryX, ewInteropFactory as ESXInteropFactoryX, ewInteropFactory as ESX3DInteropFactoryX }.FirstOrDefault(f => f != null)
                ?? throw new NullReferenceException("InteropFactoryX is not initialized.");

            // A null result throws before the code is checked. A non-null result with an error
            // code also throws.
            EwApplicationX ewApplicationX = ewInteropFactoryDynamic.getEwApplication(LicenseKey, out EwErrorCode ewErrorCode) ?? throw new NullReferenceException(string.Format("Cannot get EwApplicationX with code: '{0}'", ewErrorCode));
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                throw new ApplicationException(string.Format("Cannot get EwApplicationX with code: '{0}'", ewErrorCode));

            EwAPIX ewAPIX = ewInteropFactoryDynamic.getEwAPI(out ewErrorCode) ?? throw new NullReferenceException(string.Format("Cannot get ewAPIX with code: '{0}'", ewErrorCode));
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                throw new ApplicationException(string.Format("Cannot get EwAPIX with code: '{0}'", ewErrorCode));

            // Both are registered before OnConnectToEwAPI, because its error handler calls
            // ServiceContainer.Get<EwAPIX>().
            ServiceContainer.RegisterSharedInstance<EwAPIX>(ewAPIX);
            ServiceContainer.RegisterSharedInstance<EwApplicationX>(ewApplicationX);

            // progress is null on this path, so overrides and the hook methods must accept null.
            return OnConnectToEwAPI(ewApplicationX, ewAPIX, null);
        }

        protected virtual bool OnConnectToEwAPI(EwApplicationX ewApplicationX, EwAPIX ewAPIX, ManagedEwProgressDialog progress)
        {
            try
            {
                // Store current assembly to be used to identify addin: the assembly of the concrete
                // add-in class, whether or not it overrides this method
                ServiceContainer.RegisterInstance<Assembly>(GetType().Assembly);

                // The logger is configured first, so the hooks can log. The catch below still
                // tolerates a missing logger.
                ConfigureLogger(ewApplicationX);

                EwErrorCode errorCode = BeforeLockingServiceContainer(progress);
                if (errorCode != EwErrorCode.EW_NO_ERROR)
                    throw new ApplicationException(string.Format("BeforeLockingServiceContainer fail: '{0}'", errorCode));

                // Cancelling returns false with no commands registered and no exception.
                if (CancelLoadAddin())
                    return false;

                errorCode = BeforeRegisterCommand(progress);
                if (errorCode != EwErrorCode.EW_NO_ERROR)
                    throw new Exception("BeforeRegisterCommand fail");

                addinCommandRegistrator = new AddinCommandRegistrator();
                errorCode = addinCommandRegistrator.RegisterAllCommands();

                if (errorCode != EwErrorCode.EW_NO_ERROR)
                {
                    // Rolls back whatever was registered before the failure, then still throws.
                    addinCommandRegistrator.UnregisterAllCommands();
                    throw new Exception(string.Format("RegisterAllCommands fail with code: '{0}'", errorCode));
                }

                // Commands stay registered when this step fails. Only the exception is raised.
                errorCode = AfterRegisterCommand(progress);
                if (errorCode != EwErrorCode.EW_NO_ERROR)
                    throw new Exception(string.Format("AfterRegisterCommand fail with code: '{0}'", errorCode));
            }
            catch (Exception ex)
            {
                // The resource string is used as a format with {0} for the exception message. The
                // lookup's own error code is ignored.
                string errMessage =
                    string.Format(ServiceContainer.Get<EwAPIX>().loadUiCommonString(EwUiCommonResourceText.k_EW_STR_3DX_ERROR_DURING_INITIALIZATION_ADDIN, out EwErrorCode err), ex.Message);
                ServiceContainer.Get<Logger>()?.Fatal(errMessage);
                throw;
            }

            return true;
        }

        public bool disconnectFromEwApi()
        {
            return OnDisconnectFromEwApi();
        }

        protected virtual bool OnDisconnectFromEwApi()
        {
            // Null when the connection never reached command registration.
            addinCommandRegistrator?.UnregisterAllCommands();
            ServiceContainer.Instance.Reset(false);
            return true;
        }

        /// <summary>
        /// Function used to register the add-in in the current user registry
        /// To launch it, make sure that your addin dll is exposed to COM. It means that please make sure that when building, in propreties
        /// settings your addin project, Register for COM interop is ticked.
        /// This was setup to be launched from SOLIDWORKS post-build event in Visual Studio, to run, simply right click on the project, go to properties
        /// Build Events, and enter post-builds commands, for example in Command line, go to post-build event command line, and put something like :
        /// the path to Register_ELECTRICALDLL_COM.exe "$(TargetPath)" "$(ProjectName)" "$(ProjectName)", the first one being the name of the assembly and its dll must be in the same folder as the register .exe
        /// the second one is the title of the addin, and the third the description of the addin
        /// In Vb, Project > Properties > Compile > Register for COM interop
        /// </summary>
        /// <param name="t">Type of the concrete add-in</param>
        /// <param name="title">Title</param>
        /// <param name="description">Description displayed in the addin manager window</param>
        protected static void RegisterAddin(Type t, string title, string description)
        {
            try
            {
                // Skip(1) drops RegisterAddin's own frame, so the first entry is the location of
                // the direct caller's assembly. That path is written to the registry.
                List<string> assemblyLocalisation = (
                    from frame
                    in new StackTrace().GetFrames()
                    select frame.GetMethod().ReflectedType.Assembly.Location
                    )
                    .Skip(1)
                    .ToList();

                string addinPath = assemblyLocalisation.First();

                RegistryKey localMachineHive = Registry.LocalMachine;
                RegistryKey currentUserHive = Registry.CurrentUser;

                // The doubled braces produce literal braces around the GUID, e.g.
                // "AddIns\{<guid>}". UnregisterAddin must build the same path.
                string keyPath = string.Format(@"SOFTWARE\SOLIDWORKS\SOLIDWORKS Electrical\AddIns\{{{0}}}", t.GUID.ToString());

                // Writing under HKLM needs administrator rights. Any failure is only written to
                // the console and no exception escapes.
                using (RegistryKey key = localMachineHive.CreateSubKey(keyPath))
                {
                    key.SetValue(null, 0);
                    key.SetValue("Description", description);
                    key.SetValue("Title", title);
                    key.SetValue("Path", addinPath);
                }

                // StartUp is written per user in HKCU as a DWORD, separately from the machine-wide
                // entry.
                using (RegistryKey userKey = currentUserHive.CreateSubKey(keyPath))
                {
                    userKey.SetValue("StartUp", 1, RegistryValueKind.DWord);
                }
            }
            catch (NullReferenceException nre)
            {
                Console.WriteLine("There was a problem registering this dll. \n\"" + nre.Message + "\"");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Function used to unregister the add-in in the current user registry hive.
        /// It handles both the local machine hive and the current user hive, in order to remove from every level that could affect the addin behaviour.
        /// It's used in the addin 'setup_ELECTRICALDLL_COM.msi' after installation, but run in the 'uninstall - unregister - remove' mode /u
        /// </summary>
        /// <param name="t">Type of the concrete add-in</param>
        protected static void UnregisterAddin(Type t)
        {
            try
            {
                string keyPath = @"SOFTWARE\SOLIDWORKS\SOLIDWORKS Electrical\AddIns\{" + t.GUID.ToString() + "}";

                // Delete the key from HKCU first: it needs no administrator rights, so a failure
                // on HKLM below cannot leave it behind. A key that is already gone is no error.
                Registry.CurrentUser.DeleteSubKey(keyPath, false);

                // Delete the key from HKLM
                Registry.LocalMachine.DeleteSubKey(keyPath, false);
            }
            catch (NullReferenceException nre)
            {
                Console.WriteLine("There was a problem unregistering this dll: " + nre.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was a problem unregistering this dll: " + ex.Message);
            }
        }

        /// <summary>
        /// By overriding this method, you can change the default NLog configuration and thus where your log file is created.
        /// </summary>
        /// <param name="ewApplicationX">object of type ewApplicationX that let you interact with solidworks</param>
        protected virtual void ConfigureLogger(EwApplicationX ewApplicationX)
        {
            // An existing NLog configuration is extended rather than replaced.
            LoggingConfiguration configuration = LogManager.Configuration ?? new LoggingConfiguration();

            DebuggerTarget debuggerTarget = new DebuggerTarget();
            // Produces lines like "14:05:09 message".
            debuggerTarget.Layout = "${date:format=HH\\:mm\\:ss} ${message}";
            configuration.AddTarget("console", debuggerTarget);

            FileTarget fileTarget = new FileTarget();
            string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            string fileName = "addin.log";
            string temporaryAppData = ewApplicationX.getFolderPath(EwApplicationFolderPathValue.kApplicationFolderTemporary, out EwErrorCode ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                fileTarget.FileName = fileName;
            else
                fileTarget.FileName = Path.Combine(temporaryAppData, assemblyName, fileName);
            // At most the current file plus one archive, each rolling over after 10 * 1024 * 1024
            // = 10,485,760 bytes.
            fileTarget.MaxArchiveFiles = 1;
            fileTarget.ArchiveAboveSize = 10 * 1024 * 1024; //archive file after 10 MB
            configuration.AddTarget("file", fileTarget);

            // Debug and above go to the debugger output. Only Error and above reach the file.
            LoggingRule debuggerRule = new LoggingRule("*", NLog.LogLevel.Debug, debuggerTarget);
            configuration.LoggingRules.Add(debuggerRule);
            LoggingRule fileRule = new LoggingRule("*", NLog.LogLevel.Error, fileTarget);
            configuration.LoggingRules.Add(fileRule);
            LogManager.Configuration = configuration;

            // Both loggers are named after this assembly, not the add-in's assembly.
            ServiceContainer.RegisterSharedInstance<NLog.ILogger>(LogManager.GetLogger(assemblyName));
            ServiceContainer.RegisterInstance<Logger>(LogManager.GetLogger(assemblyName));
        }

        /// <summary>
        /// Subclasses can override this step to initialize custom services before we
        /// lock the container (no more service from now on, no more dependency).
        /// </summary>
        protected virtual EwErrorCode BeforeLockingServiceContainer(ManagedEwProgressDialog progress)
        {
            return EwErrorCode.EW_NO_ERROR;
        }

        /// <summary>
        /// Subclasses can override this step to initialize things which need
        /// a fully operational ServiceContainer like creating command handlers.
        /// </summary>
        protected virtual EwErrorCode BeforeRegisterCommand(ManagedEwProgressDialog progress)
        {
            return EwErrorCode.EW_NO_ERROR;
        }

        /// <summary>
        /// Subclasses can override this method to setup stuff which need the
        /// commands to be registered.
        /// Example : used for enabling a default command once all other commands
        /// are registered.
        /// </summary>
        protected virtual EwErrorCode AfterRegisterCommand(ManagedEwProgressDialog progress)
        {
            return EwErrorCode.EW_NO_ERROR;
        }

        /// <summary>
        /// Subclasses can override this method to cancel the addin loading.
        /// </summary>
        protected virtual bool CancelLoadAddin()
        {
            return false;
        }

        /// <summary>
        /// Used to load any assemblies located in the current calling assembly location rather than relying on the main assembly folder to vendor the addin assemblies.
        /// </summary>
        private Assembly CustomAssemblyResolverToLocalAddinFolder(object sender, ResolveEventArgs args)
        {
            AssemblyName parsingAssemblyName = new AssemblyName(args.Name);

            //using the name to grab the right assembly located in the local add-in folder
            string assemblyPath = Path.Combine(currentCallerDllPath, parsingAssemblyName.Name + ".dll");

            // Only the simple name is matched, so any version in the add-in folder is loaded.
            // Returning null lets normal resolution fail as usual.
            return File.Exists(assemblyPath) ? Assembly.LoadFrom(assemblyPath) : null;
        }
    }
}
