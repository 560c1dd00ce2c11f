/*
 * A Windows service that creates one LoggerConfig on start, publishes it over .NET remoting, and
 * disconnects it on stop.
 */
using System.Runtime.Remoting;
using System.ServiceProcess;

namespace ControlServer
{
    /// <summary>
    /// Windows service that publishes the logger configuration (Logger.ini, described by
    /// LoggerCatalog.xml, in its folder) as ControlServer/LoggerConfig.
    /// </summary>
    public class ControlServer : ServiceBase
    {
        private LoggerConfig prvLoggerConfig;

        public ControlServer()
        {
            this.AutoLog = false;
            this.ServiceName = "ControlServer";
            // Set up in the constructor, before OnStart opens the relative names "Logger.ini" and
            // "LoggerCatalog.xml".
            CSharpUtils.CommonServerInitialization.ConfigureWorkingDirectoryAndRemoting();
        }

        static void Main()
        {
            ServiceBase.Run(new ControlServer());
        }

        protected override void OnStart(string[] args)
        {
            prvLoggerConfig = new LoggerConfig("Logger.ini", "LoggerCatalog.xml");
            RemotingServices.Marshal(prvLoggerConfig, "ControlServer/LoggerConfig");
        }

        protected override void OnStop()
        {
            RemotingServices.Disconnect(prvLoggerConfig);
        }
    }
}
