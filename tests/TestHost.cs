using System;
using System.IO;
using ElectricalAddinSDK.General;
using EwAPI;
using EwAPI.Host;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Tests
{
    /// <summary>
    /// A fresh in-memory host for each test, shared through the service container as the host
    /// shares its application, API and log with every add-in.
    /// </summary>
    internal static class TestHost
    {
        public static readonly MemoryTarget Log = new MemoryTarget { Layout = "${message}" };

        static TestHost()
        {
            var configuration = new LoggingConfiguration();
            configuration.AddRuleForAllLevels(Log);
            LogManager.Configuration = configuration;
        }

        public static HostInteropFactory Create()
        {
            ServiceContainer.Instance.Reset(true);
            Log.Logs.Clear();
            var factory = new HostInteropFactory(new HostApplication(Path.Combine(Path.GetTempPath(), "backend-tests", Guid.NewGuid().ToString("N"))));
            ServiceContainer.RegisterSharedInstance<EwApplicationX>(factory.Application, true);
            ServiceContainer.RegisterSharedInstance<EwAPIX>(factory.Api, true);
            ServiceContainer.RegisterSharedInstance<Logger>(LogManager.GetLogger("tests"), true);
            return factory;
        }
    }
}
