using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Common;

namespace ConfApp
{
	/// <summary>
	/// A connection joined to a plug-in; PortOf names the plug-in whose port setting it uses.
	/// </summary>
	public class HostedConnection
	{
		public string Name;
		public string PortOf;
		public IConnection Connection;
		public bool Connected;
	}

	public class HostedPlugin
	{
		public string Name;
		public IPlugin Plugin;
		public Control Control;
		public List<HostedConnection> Connections = new List<HostedConnection>();
	}

	/// <summary>
	/// Loads the present and enabled plug-ins of plugin.cfg from the given folder: plug-in X is the
	/// IPlugin class in X.dll, its connection the IConnection class in XConnection.dll; a plug-in
	/// also gets every other listed connection its NeedThisConnection accepts.
	/// </summary>
	public class PluginHost
	{
		public ConfAppSettings Settings;
		public List<HostedPlugin> Plugins = new List<HostedPlugin>();
		private string prvFolder;

		public PluginHost(ConfAppSettings parSettings, string parFolder)
		{
			Settings = parSettings;
			prvFolder = parFolder;
			List<PluginInfo> present = Settings.GetPresentPlugins();
			foreach (PluginInfo pi in present)
			{
				if (!pi.Enabled)
					continue;
				HostedPlugin hp = new HostedPlugin();
				hp.Name = pi.Name;
				hp.Plugin = (IPlugin)prvCreate(pi.Name, typeof(IPlugin));
				if (hp.Plugin == null)
					continue;
				prvJoin(hp, pi.Name);
				foreach (PluginInfo other in present)
					if (other != pi && hp.Plugin.NeedThisConnection(other.Name + "Connection"))
						prvJoin(hp, other.Name);
				Plugins.Add(hp);
			}
		}

		private void prvJoin(HostedPlugin parPlugin, string parPortOf)
		{
			IConnection conn = (IConnection)prvCreate(parPortOf + "Connection", typeof(IConnection));
			if (conn == null)
				return;
			conn.pubAttachToPlugin(parPlugin.Plugin);
			HostedConnection hc = new HostedConnection();
			hc.Name = parPortOf + "Connection";
			hc.PortOf = parPortOf;
			hc.Connection = conn;
			parPlugin.Connections.Add(hc);
		}

		private object prvCreate(string parName, Type parInterface)
		{
			try
			{
				Assembly asm = Assembly.LoadFrom(Path.Combine(prvFolder, parName + ".dll"));
				foreach (Type t in asm.GetTypes())
					if (t.IsClass && !t.IsAbstract && parInterface.IsAssignableFrom(t))
						return Activator.CreateInstance(t);
			}
			catch (Exception e)
			{
				Trace.WriteLine(parName + ": " + e.Message);
			}
			return null;
		}

		public string GetUri(HostedConnection parConnection)
		{
			string port = Settings.GetPluginSettings(parConnection.PortOf).Port;
			if (port == null || port.Trim() == "")
				port = parConnection.Connection.pubGetDefaultPort();
			return "tcp://" + Settings.Host + ":" + port.Trim();
		}

		/// <summary>
		/// Checks the plug-in's connections and connects those that are down; returns true when one
		/// came up, so the plug-in's control must be fetched again.
		/// </summary>
		public bool Poll(HostedPlugin parPlugin)
		{
			bool connected = false;
			foreach (HostedConnection hc in parPlugin.Connections)
			{
				if (hc.Connected)
				{
					hc.Connected = prvTry(delegate { return hc.Connection.pubCheckConnection(); });
					continue;
				}
				hc.Connected = prvTry(delegate
				{
					hc.Connection.pubConnectToLoggerServer(GetUri(hc));
					return hc.Connection.pubCheckConnection();
				});
				if (hc.Connected)
				{
					parPlugin.Plugin.Connected(hc.Name);
					connected = true;
				}
			}
			return connected;
		}

		private static bool prvTry(Func<bool> parCall)
		{
			try
			{
				return parCall();
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.Message);
				return false;
			}
		}

		public void SetVisible(HostedPlugin parPlugin, bool parVisible)
		{
			foreach (HostedConnection hc in parPlugin.Connections)
				if (hc.Connected)
					prvTry(delegate { hc.Connection.pubPluginVisibleChanged(parVisible); return true; });
		}

		public void Release()
		{
			foreach (HostedPlugin hp in Plugins)
			{
				foreach (HostedConnection hc in hp.Connections)
				{
					if (hc.Connected)
						prvTry(delegate { hc.Connection.pubDisconnectFromLoggerServer(); return true; });
					hc.Connection.pubDetachFromPlugin();
				}
				hp.Plugin.ReleasePlugin();
			}
			Plugins.Clear();
		}
	}
}
