/*
 * Connects a plugin control to a remote logger object reached through .NET Remoting and reports
 * the state of that connection. pubAttachToPlugin has to run before connecting or disconnecting,
 * because both pass the logger reference to the attached control and would throw on a null one.
 * Connecting builds a proxy from the given URI plus a fixed object path, and disconnecting clears
 * it on both sides. The stored reference drives pubGetServiceState and pubCheckConnection.
 */
using System;
using System.Collections;   // ArrayList
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using Common;
using EventPluginTypes;
using CSharpUtils;

namespace EventPluginConnection {
    public class EventPluginConnection: IConnection {

        /// <summary>
        /// Both branches reset one shared instance to an empty string and color 0, so every caller
        /// gets the same object back.
        /// </summary>
        public StatusBarEventArgs pubGetStatusBarArgs() {

            if (prvLoggerEventLog != null) {
                prvStatusBarEventArgs.pubString = "";
                prvStatusBarEventArgs.pubColor = 0;
            } else {
                prvStatusBarEventArgs.pubString = "";
                prvStatusBarEventArgs.pubColor = 0;
                
            }
            return prvStatusBarEventArgs;
        }

        public void pubAttachToPlugin(IPlugin parIEventPluginControl) {
            // The cast throws InvalidCastException when the plugin does not implement
            // IEventPluginControl.
            prvIEventPluginControl = (IEventPluginControl)parIEventPluginControl;
        }

        public void pubDetachFromPlugin() {
            prvIEventPluginControl = null;
        }

        public void pubConnectToLoggerServer(string parURI) {
            // GetObject only builds a proxy and does not contact the server, so an unreachable
            // server shows up on the first remote call, such as the one in pubCheckConnection.
            prvLoggerEventLog = (LoggerEventLog)Activator.GetObject(typeof(LoggerEventLog),
                parURI + "/WellavexEventWinService/LoggerEventLog");
            prvIEventPluginControl.pubSetLoggerEventLogInterface(prvLoggerEventLog);
        }

        public void pubDisconnectFromLoggerServer() {
            prvIEventPluginControl.pubSetLoggerEventLogInterface(null);
            prvLoggerEventLog = null;
        }

        public bool pubCheckConnection() {
            // Before a connect the field is null; the resulting exception, like any remoting
            // failure, is caught and reported as false.
            try {
                return prvLoggerEventLog.pubGetEventConnectionStatus();
            }
            catch {
                return false;
            }
        }

        public string pubGetDefaultPort() {
            return "8089";
        }
        public void pubPluginVisibleChanged(bool parVisible) {
        }

        /// <summary>
        /// Returns 0 while a logger is held (from connect to disconnect) and 1 otherwise.
        /// </summary>
        public int pubGetServiceState() {
            if (prvLoggerEventLog != null)
                return 0;
            else
                return 1;
        }

        public string pubGetServiceName() {
            return "WellavexEventWinService";
        }


        //----------------------declarations--------------------------
        private IEventPluginControl prvIEventPluginControl;
        private LoggerEventLog prvLoggerEventLog;
        private StatusBarEventArgs prvStatusBarEventArgs = new StatusBarEventArgs();
    }

}
