/*
 * Sets up the global Serilog logger through one lazily created instance. Output goes to daily
 * rolling files under a logs folder, with a level switch that starts at Information. InitLogger
 * creates the logger before it reads the client configuration, and only afterwards lowers the
 * switch to Debug when debugging is enabled.
 */
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;
using System.Reflection;

namespace Mirolor.Client.Config
{
    class LogHelper
    {
        private static readonly Lazy<LogHelper> lazy = new Lazy<LogHelper>(() => new LogHelper());

        public static LogHelper Instance { get { return lazy.Value; } }

        private readonly LoggingLevelSwitch levelSwitch = new LoggingLevelSwitch(LogEventLevel.Information);

        private LogHelper()
        {
        }

        public void InitLogger()
        {
            string template = "[{Timestamp:HH:mm:ss} {Level}] {SourceContext} {Message}{NewLine}{Exception}";
            Log.Logger = new LoggerConfiguration()
               .Enrich.FromLogContext()
               .MinimumLevel.ControlledBy(this.levelSwitch)
               .WriteTo.File("logs/.log", outputTemplate: template, rollingInterval: RollingInterval.Day, fileSizeLimitBytes: 1024 * 1024 * 1024, retainedFileCountLimit: 15)
               .CreateLogger();

            Log.Information("Avvio MIROLOR Client {version}", typeof(App).Assembly.GetName().Version.ToString());

            // If this read is what first builds the configuration, the Debug lines written while
            // loading it are dropped, because the switch is still at Information.
            if (ConfigurationFactory.GetClientConfiguration().DebugEnabled)
            {
                this.levelSwitch.MinimumLevel = LogEventLevel.Debug;
            }
        }
    }
}
