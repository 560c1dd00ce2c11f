/*
 * Links a configuration plug-in to ControlServer's published ILoggerConfig over .NET remoting.
 * pubAttachToPlugin must run first, because connecting hands the proxy to the plug-in and
 * registers the plug-in as notificator. Disconnecting undoes both steps in reverse order. A
 * configuration-ID call serves as the liveness check.
 */
using System;
using Common;
using ConfigPluginTypes;

namespace ConfigPluginConnection
{
	/// <summary>
	/// Connection the console gives the configuration plug-ins: hands them ControlServer's
	/// ILoggerConfig and registers them as its IConfigNotificator.
	/// </summary>
	public class ConfigPluginConnection : IConnection
	{
		private IConfigPluginControl prvIConfigPluginControl = null;
		private IConfigNotificator prvIConfigNotificator = null;
		private ILoggerConfig prvILoggerConfig = null;
		/// <summary>
		/// One args object is reused. Each call resets it to an empty string and color 0, which the
		/// console shows as "connected".
		/// </summary>
		private StatusBarEventArgs prvStatusBarEventArgs = new StatusBarEventArgs();

		public StatusBarEventArgs pubGetStatusBarArgs()
		{
			prvStatusBarEventArgs.pubString = "";
			prvStatusBarEventArgs.pubColor = 0;
			return prvStatusBarEventArgs;
		}

		// Throws InvalidCastException if the plug-in is not a configuration plug-in.
		public void pubAttachToPlugin(IPlugin parIPlugin)
		{
			prvIConfigPluginControl = (IConfigPluginControl)parIPlugin;
			prvIConfigNotificator = (IConfigNotificator)parIPlugin;
		}

		public void pubDetachFromPlugin()
		{
			prvIConfigPluginControl = null;
			prvIConfigNotificator = null;
		}

		public void pubConnectToLoggerServer(string parURI)
		{
			// Activator.GetObject builds a proxy without contacting the server, so an unreachable
			// server first shows up at the SetConfigNotificator call below.
			prvILoggerConfig = (ILoggerConfig)Activator.GetObject(typeof(ILoggerConfig), parURI + "/ControlServer/LoggerConfig");
			prvIConfigPluginControl.pubSetLoggerConfigInterface(prvILoggerConfig);
			prvILoggerConfig.SetConfigNotificator(prvIConfigNotificator);
		}

		public void pubDisconnectFromLoggerServer()
		{
			// The plug-in is unregistered while the proxy is still held, then the proxy is
			// dropped.
			prvILoggerConfig.ResetConfigNotificator(prvIConfigNotificator);
			prvIConfigPluginControl.pubSetLoggerConfigInterface(null);
			prvILoggerConfig = null;
		}

		public bool pubCheckConnection()
		{
			try
			{
				// Any exception, including the one raised when no proxy is held yet, counts as not
				// connected.
				prvILoggerConfig.GetConfigurationID();
			}
			catch
			{
				return false;
			}
			return true;
		}

		public string pubGetDefaultPort()
		{
			return "8088";
		}

		public void pubPluginVisibleChanged(bool parVisible)
		{
		}

		// 0 while connected, 1 otherwise
		public int pubGetServiceState()
		{
			// This reflects only whether a proxy is held, not whether the server answers.
			return prvILoggerConfig != null ? 0 : 1;
		}

		public string pubGetServiceName()
		{
			return "ControlServer";
		}
	}
}
