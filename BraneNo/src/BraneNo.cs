/*
 * Runs as a Windows service that starts and stops a logger server through a handler obtained when
 * the service object is built, or installs or removes itself when given a command-line switch.
 * Main picks the path. The constructor configures the process and then fetches the handler, which
 * OnStart and OnStop use. Each of these steps goes through Do, which traces progress and passes
 * any failure on.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using LoggerPluginConnection;

namespace BraneNo
{
    public class BraneNo : ServiceBase
    {
        /// <summary>
        /// Assigned in the constructor, before ServiceBase.Run can call OnStart or OnStop.
        /// </summary>
        LoggerServerHandler prvLoggerServerHandler;

        private static void Log(string text)
        {
            Trace.WriteLine("BraneNo: " + text);
        }

        private delegate void Step();

        /// <summary>
        /// Traces "trying", runs the step, then traces "done". An exception is traced with its full
        /// text and thrown again, so "done" only appears after success.
        /// </summary>
        private static void Do(string description, Step step)
        {
            try
            {
                Log(description + ": trying...");
                step();
                Log(description + ": done");
            }
            catch (Exception e)
            {
                Log(description + ": failure: " + e.ToString());
                throw e;
            }
        }

        public BraneNo()
        {
            // ServiceBase writes no start or stop entries to the event log; the Trace output from
            // Log is the record instead.
            this.AutoLog = false;
            this.CanPauseAndContinue = false;
            this.ServiceName = "BraneNo";

            CSharpUtils.CommonServerInitialization.ConfigureWorkingDirectoryAndRemoting();

            Do(
                "new LoggerServerHandler",
                delegate() { prvLoggerServerHandler = LoggerServerHandler.Instance; }
            );
        }

        /// <summary>
        /// The main entry point for the process
        /// </summary>
        static void Main()
        {
            Log("Service initialization");
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so a length above one means a switch was given. A
            // switch other than install or uninstall, compared in lower case, matches neither
            // branch, and the process exits without running the service.
            if (args.Length > 1)
            {
                // command line install
                if (args[1].ToLower() == "-install" || args[1].ToLower() == "/install")
                {
                    Log("Installing the service");
                    SelfInstaller.InstallMe();
                }

                // command line uninstall
                else if (args[1].ToLower() == "-uninstall" || args[1].ToLower() == "/uninstall")
                {
                    Log("Uninstalling the service");
                    SelfInstaller.UninstallMe();
                }
            }

            // run the service
            else
            {
                ServiceBase.Run(new BraneNo());
            }
        }

        protected override void OnStart(string[] args)
        {
            Do(
                "Start",
                delegate () { prvLoggerServerHandler.pubStartServer(); }
            );
        }

        protected override void OnStop()
        {
            Do(
                "Stop",
                delegate () { prvLoggerServerHandler.pubStopServer(); }
            );
        }
        
    }
}
