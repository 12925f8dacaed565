using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ElectricalAddinSDK.General
{
    /// <summary>
    /// Points the application domain's configuration at an add-in's own "&lt;addin&gt;.dll.config",
    /// so that its settings come from there rather than from the host program's config.
    /// </summary>
    internal static class AppConfigLoader
    {
        public static void LoadConfig(string configFilePath)
        {
            if (!File.Exists(configFilePath))
                return;

            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configFilePath);

            // The configuration system caches the file it read first: clear that cache so the
            // next read takes the new file. A runtime without these fields keeps its cache.
            const BindingFlags staticField = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(ConfigurationManager).GetField("s_initState", staticField)?.SetValue(null, 0);
            typeof(ConfigurationManager).GetField("s_configSystem", staticField)?.SetValue(null, null);
            typeof(ConfigurationManager).Assembly.GetTypes().FirstOrDefault(type => type.FullName == "System.Configuration.ClientConfigPaths")
                ?.GetField("s_current", staticField)?.SetValue(null, null);
        }
    }
}
