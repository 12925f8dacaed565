using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using GalteTix.Properties;

namespace GalteTix.Controllers.Internals
{
    public static class ConnectorLogger
    {
        private const string LoggerName = "DefaultGalteTix";

        private static NLog.Logger _logger;
        private static readonly object LoggerLock = new object();

        public static NLog.Logger GetLogger()
        {
            // The logger is configured once, on first use, under a lock so that two threads never
            // add the file rule twice; a logger set through SetLogger skips this setup.
            lock (LoggerLock)
            {
                if (_logger == null)
                {
                    ConfigureLogger();
                    _logger = LogManager.GetLogger(LoggerName);
                }
            }
            return _logger;
        }
        public static void SetLogger(NLog.Logger logger)
        {
            _logger = logger;
        }

        private static void ConfigureLogger()
        {
            // Logs go under LocalApplicationData in one folder per day, named for the date when
            // the logger is first configured.
            string logFolderPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "DassaultSystemes",
                "CATTemp",
                "Default",
                DateTime.Now.ToString("yyyy-MM-dd")
            );

            // Create a logging configuration
            var loggingConfig = LogManager.Configuration ?? new LoggingConfiguration();

            // Create a file target
            var fileTarget = new FileTarget("logfile")
            {
                Layout = new SimpleLayout("[${level}] ${time}\r\n" +
                                          "${callsite} line ${callsite-linenumber}\r\n" +
                                          "${message}\r\n" +
                                          new string('-', 200)),
                FileName = Path.Combine(logFolderPath, "${shortdate}_3DSWebAPIClient.log"), // File name pattern
                MaxArchiveFiles = 5, // Limit number of files kept
                ArchiveAboveSize = 10 * 1024 * 1024 // Maximum size of each log file (10MB)
            };

            // The minimum level comes from application settings; if reading or using it throws,
            // Warn is used so logging still works.
            try
            {
                // The rule only applies to the logger with this name.
                loggingConfig.AddRule(Settings.Default.MinLogLevel, LogLevel.Fatal, fileTarget, LoggerName);
            }
            catch// Fail back to Warn, else never log
            {
                loggingConfig.AddRule(LogLevel.Warn, LogLevel.Fatal, fileTarget, LoggerName);
            }

            // Apply the configuration
            LogManager.Configuration = loggingConfig;

            // Apply config to the logger
            LogManager.ReconfigExistingLoggers();
        }

    }
}
