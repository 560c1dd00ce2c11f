/*
 * Connects a plugin to a PurgeReflection object served over .NET remoting and relays that object's
 * five purge events to the plugin's event sink. The plugin must be attached before connecting:
 * pubAttachToPlugin stores the plugin's control interface and the event sink it supplies.
 * pubConnectToLoggerServer then gets a proxy for the URI, hands the proxy to the plugin as its
 * control interface, subscribes the sink's handlers and starts monitoring.
 * pubDisconnectFromLoggerServer undoes this in reverse order, and pubCheckConnection probes the
 * proxy with a cheap remote call.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Diagnostics;
using PurgeServer;


namespace PurgePluginConnection
{
	public class PurgePluginConnection : Common.IConnection
	{
        #region IConnection Members

        /// <summary>
        /// The same args object is returned on every call and reset to empty text and colour 0
        /// first, so any earlier changes a caller made to it are lost.
        /// </summary>
        public Common.StatusBarEventArgs pubGetStatusBarArgs()
        {
            prvStatusBarEventArgs.pubString = "";
            prvStatusBarEventArgs.pubColor  = 0;
            return prvStatusBarEventArgs;
        }

        public void pubAttachToPlugin( Common.IPlugin parIPurgePluginControl )
        {
            // The cast throws InvalidCastException if the plugin does not implement
            // IPurgePluginControl. The event sink comes from the plugin itself, so it is null
            // whenever the plugin returns none.
            prvIPurgePluginControl = (PurgePluginTypes.IPurgePluginControl)parIPurgePluginControl;
            prvIPurgeEvent         = prvIPurgePluginControl.pubGetIPurgeEventInterface();
        }

        public void pubDetachFromPlugin()
        {
            prvIPurgeEvent         = null;
            prvIPurgePluginControl = null;
        }

        public void pubConnectToLoggerServer( string parURI )
        {
            // Activator.GetObject only builds a proxy and does not contact the server, so a bad
            // URI or an unreachable server shows up on the first remote call. The object URI is
            // parURI followed by "/TorraNix/PurgeReflection".
            prvPurgeReflection = (PurgeReflection)Activator.GetObject( typeof(PurgeReflection), 
                                                                             parURI + "/TorraNix/PurgeReflection" );
            // Both fields are set together in attach and cleared together in detach, and the sink
            // is taken from the control, so a non-null sink means a control is present.
            if (prvIPurgeEvent != null)
            {
                prvIPurgePluginControl.pubSetPurgeControlInterface( prvPurgeReflection );
            }

            if (prvIPurgeEvent != null)
            {
                prvPurgeReflection.dlgPurge              += prvIPurgeEvent.pubPurgeEvent;
                prvPurgeReflection.dlgPurgeDrive         += prvIPurgeEvent.pubPurgeDriveEvent;
                prvPurgeReflection.dlgPurgeLine          += prvIPurgeEvent.pubPurgeLineEvent;
                prvPurgeReflection.dlgPurgeDrivesNumber  += prvIPurgeEvent.pubPurgeDrivesNumberEvent;
                prvPurgeReflection.dlgPurgeLinesNumber   += prvIPurgeEvent.pubPurgeLinesNumberEvent;

                // Monitoring starts only after all five handlers are subscribed, so the server's
                // first events already reach the plugin.
                prvPurgeReflection.pubStartMonitoring();
            }
        }

        public void pubDisconnectFromLoggerServer()
        {
            if (prvIPurgeEvent != null)
            {
                // Monitoring stops before the handlers are removed, so no new events are relayed
                // while the subscriptions are torn down.
                prvPurgeReflection.pubStopMonitoring();
                // Records which removal is in progress so the trace names the event whose
                // unsubscription threw; the removals after it are skipped.
                string handlerName = "???";
                try
                {
                    handlerName = "dlgPurge";
                    prvPurgeReflection.dlgPurge             -= prvIPurgeEvent.pubPurgeEvent;
                    handlerName = "dlgPurgeDrive";
                    prvPurgeReflection.dlgPurgeDrive        -= prvIPurgeEvent.pubPurgeDriveEvent;
                    handlerName = "dlgPurgeLine";
                    prvPurgeReflection.dlgPurgeLine         -= prvIPurgeEvent.pubPurgeLineEvent;
                    handlerName = "dlgPurgeDrivesNumber";
                    prvPurgeReflection.dlgPurgeDrivesNumber -= prvIPurgeEvent.pubPurgeDrivesNumberEvent;
                    handlerName = "dlgPurgeLinesNumber";
                    prvPurgeReflection.dlgPurgeLinesNumber  -= prvIPurgeEvent.pubPurgeLinesNumberEvent;
                }
                catch
                {
                    Trace.WriteLine("exception: "+handlerName);
                }

            }
        }

        public bool pubCheckConnection()
        {
            try
            {
                // With no proxy yet this reports true; with a proxy, any exception from the remote
                // call, such as a dropped channel, yields false.
                if (prvPurgeReflection != null) prvPurgeReflection.pubGetPurgeLinesNumber();
            }
            catch
            {
                return false;
            }

            return true;
        }

        public string pubGetDefaultPort()
        {
            return "8086";
        }

        public void pubPluginVisibleChanged( bool parVisible )
        {
        }
        public int pubGetServiceState()
        {
            return 0;
        }
        public string pubGetServiceName()
        {
            return "TorraNix";
        }

        #endregion

        /// <summary>
        /// One args instance is reused across every pubGetStatusBarArgs call.
        /// </summary>
        private Common.StatusBarEventArgs        prvStatusBarEventArgs = new Common.StatusBarEventArgs();
        private PurgePluginTypes.IPurgeEvent     prvIPurgeEvent         = null;
        private PurgeReflection                  prvPurgeReflection     = null;
        private PurgePluginTypes.IPurgePluginControl prvIPurgePluginControl = null;
    }
}
