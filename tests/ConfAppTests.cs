/*
 * Drives the ConfApp console host against a ControlServer.LoggerConfig published over test
 * remoting. Each test instance gets a fresh temp folder holding copies of bin's Logger.ini and
 * LoggerCatalog.xml. The constructor publishes the server and makes that folder the working
 * directory, because plugin.cfg and the ConfApp settings are read from there. Dispose withdraws
 * whichever server is published at that moment, restores the old directory and deletes the folder.
 * Every test writes its settings and plugin.cfg first and only then builds a PluginHost or
 * FormMain, which reads them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ConfApp;
using Xunit;

public class ConfAppTests : IDisposable
{
	/// <summary>
	/// The Guid suffix gives each test instance a folder of its own, so runs never share files.
	/// </summary>
	string prvDir = Path.Combine(Path.GetTempPath(), "confapp" + Guid.NewGuid().ToString("N"));
	string prvOldDir = Directory.GetCurrentDirectory();
	string prvIni;
	/// <summary>
	/// One test withdraws and republishes the server, so this holds the current handle for Dispose.
	/// </summary>
	IDisposable prvPublished;

	public ConfAppTests()
	{
		Directory.CreateDirectory(prvDir);
		string bin = AppDomain.CurrentDomain.BaseDirectory;
		prvIni = Path.Combine(prvDir, "Logger.ini");
		File.Copy(Path.Combine(bin, "Logger.ini"), prvIni);
		File.Copy(Path.Combine(bin, "LoggerCatalog.xml"), Path.Combine(prvDir, "LoggerCatalog.xml"));
		prvPublished = TestRemoting.Publish(new ControlServer.LoggerConfig(prvIni, Path.Combine(prvDir, "LoggerCatalog.xml")), "ControlServer/LoggerConfig");
		// ConfAppSettings reads plugin.cfg and ConfAppSettings.xml from the working directory, as beside ConfApp.exe.
		Directory.SetCurrentDirectory(prvDir);
	}

	public void Dispose()
	{
		prvPublished.Dispose();
		Directory.SetCurrentDirectory(prvOldDir);
		// A failed delete of the temp folder does not fail the test.
		try { Directory.Delete(prvDir, true); } catch { }
	}

	/// <summary>
	/// Writes plugin.cfg into the working folder, then builds the host from the settings read from
	/// that same folder and the test's base directory.
	/// </summary>
	PluginHost Host(string parPluginCfg)
	{
		File.WriteAllText("plugin.cfg", parPluginCfg);
		return new PluginHost(ConfAppSettings.ReadSettings(), AppDomain.CurrentDomain.BaseDirectory);
	}

	/// <summary>
	/// Port 0 lets the system pick a free port. The listener is then stopped, so tests use the port
	/// as a server that is not there.
	/// </summary>
	static int ClosedPort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	[Fact]
	public void PluginsAndTheirConnectionsAreJoinedFromPluginCfgAndSettings()
	{
		ConfAppSettings s = new ConfAppSettings();
		s.Host = "server1";
		s.AdjustPluginSettings("ConfigPlugin", true, "9100");
		s.AdjustPluginSettings("EventPlugin", false, null);
		s.WriteSettings();
		// plugin.cfg here holds a '#' line, a blank line, EventPlugin (disabled in the settings),
		// LoggerPlugin (no settings entry) and an unknown name. Only ConfigPlugin and LoggerPlugin
		// are expected to load.
		PluginHost host = Host("# plug-ins\nConfigPlugin\n\nEventPlugin\nLoggerPlugin\nNoSuchPlugin\n");

		Assert.Equal(new[] { "ConfigPlugin", "LoggerPlugin" }, host.Plugins.Select(p => p.Name));
		Assert.IsType<ConfigPlugin.CPlugin>(host.Plugins[0].Plugin);
		HostedConnection config = Assert.Single(host.Plugins[0].Connections);
		Assert.IsType<ConfigPluginConnection.ConfigPluginConnection>(config.Connection);
		Assert.Equal("tcp://server1:9100", host.GetUri(config));
		// LoggerPlugin asks for ConfigPluginConnection: its own instance, on ConfigPlugin's port.
		HostedConnection[] logger = host.Plugins[1].Connections.ToArray();
		Assert.Equal(new[] { "LoggerPluginConnection", "ConfigPluginConnection" }, logger.Select(c => c.Name));
		// LoggerPluginConnection has no port in the settings, and 8087 is expected as its port.
		// The host name comes from the settings.
		Assert.Equal("tcp://server1:8087", host.GetUri(logger[0]));
		Assert.Equal("tcp://server1:9100", host.GetUri(logger[1]));
		// Two plug-ins asking for the same connection type get separate connection objects, even
		// on the same port.
		Assert.NotSame(config.Connection, logger[1].Connection);
		host.Release();
	}

	[Fact]
	public void PortChangedInConnectionConfigIsUsedOnTheNextConnect()
	{
		ConfAppSettings s = new ConfAppSettings();
		// Starts on a closed port, so the first Poll fails and the connection reports not
		// connected.
		s.AdjustPluginSettings("ConfigPlugin", true, ClosedPort().ToString());
		s.WriteSettings();
		PluginHost host = Host("ConfigPlugin\n");
		HostedPlugin plugin = host.Plugins[0];
		Assert.False(host.Poll(plugin));
		Assert.False(plugin.Connections[0].Connected);

		// Edits the port through the dialog's own controls. The first node under the first tree
		// node is selected. The one control that is neither tree nor button is the editing panel,
		// and its single text box gets the test server's port.
		ConnectionConfig dlg = new ConnectionConfig(host.Settings);
		dlg.Show();
		TreeView tree = dlg.Controls.OfType<TreeView>().Single();
		tree.SelectedNode = tree.Nodes[0].Nodes[0];
		Control panel = dlg.Controls.Cast<Control>().Single(c => !(c is TreeView) && !(c is Button));
		panel.Controls.OfType<TextBox>().Single().Text = TestRemoting.Port.ToString();
		dlg.Controls.OfType<Button>().Single(b => b.Text == "&OK").PerformClick();
		Assert.True(dlg.IsAccepted);

		// The same host, not rebuilt, connects on the next Poll. The dialog therefore edited the
		// very Settings object the host uses.
		Assert.True(host.Poll(plugin));
		Assert.True(plugin.Connections[0].Connected);
		Assert.NotNull(plugin.Plugin.GetControl());
		host.Release();
	}

	[Fact]
	public void ConnectionIsReconnectedWhenTheServerComesBack()
	{
		ConfAppSettings s = new ConfAppSettings();
		s.AdjustPluginSettings("ConfigPlugin", true, TestRemoting.Port.ToString());
		s.WriteSettings();
		PluginHost host = Host("ConfigPlugin\n");
		HostedPlugin plugin = host.Plugins[0];
		Assert.True(host.Poll(plugin));
		// Withdrawing the published object makes the next Poll fail. Publishing a new LoggerConfig
		// under the same name lets the same host connect again.
		prvPublished.Dispose();
		Assert.False(host.Poll(plugin));
		Assert.False(plugin.Connections[0].Connected);
		prvPublished = TestRemoting.Publish(new ControlServer.LoggerConfig(prvIni, Path.Combine(prvDir, "LoggerCatalog.xml")), "ControlServer/LoggerConfig");
		Assert.True(host.Poll(plugin));
		host.Release();
	}

	[Fact]
	public void WindowPlaceAndActivePluginAreKeptAcrossARestart()
	{
		ConfAppSettings s = new ConfAppSettings();
		s.Location = new Point(120, 90);
		s.ActivePluginName = "EventPlugin";
		// Both plug-ins point at closed ports, so the form starts without reaching any server.
		s.AdjustPluginSettings("ConfigPlugin", true, ClosedPort().ToString());
		s.AdjustPluginSettings("EventPlugin", true, ClosedPort().ToString());
		s.WriteSettings();
		File.WriteAllText("plugin.cfg", "ConfigPlugin\nEventPlugin\n");
		FormMain form = new FormMain();
		form.Show();
		TabControl tabs = form.Controls.OfType<TabControl>().Single();
		// The selected tab's caption shows that ActivePluginName from the saved settings chose
		// EventPlugin on start.
		Assert.Equal("Logger Event Log", tabs.SelectedTab.Text);
		Assert.Equal(new Point(120, 90), form.Location);

		tabs.SelectedIndex = 0;
		form.Location = new Point(140, 110);
		// Closing the form saves the tab at index 0 and the new location, which a fresh read of
		// the settings returns.
		form.Close();
		s = ConfAppSettings.ReadSettings();
		Assert.Equal("ConfigPlugin", s.ActivePluginName);
		Assert.Equal(new Point(140, 110), s.Location);
	}

	[Fact]
	public void ConfigPluginSavesAnEditedParameterIntoLoggerIni()
	{
		// Connects the plug-in straight to the test server without PluginHost. The parameter is
		// then set through the control's property descriptors by its display name.
		ConfigPlugin.CPlugin plugin = new ConfigPlugin.CPlugin();
		ConfigPluginConnection.ConfigPluginConnection conn = new ConfigPluginConnection.ConfigPluginConnection();
		conn.pubAttachToPlugin(plugin);
		conn.pubConnectToLoggerServer(TestRemoting.Uri);
		Form form = new Form();
		Control control = plugin.GetControl();
		form.Controls.Add(control);
		form.Show();

		TypeDescriptor.GetProperties(control)["Minimum free space, MB"].SetValue(control, "600");
		// Save is found among the control's grandchildren, not its direct children.
		control.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>()
			.Single(b => b.Text == "Save").PerformClick();

		Assert.Contains("MinFreeMegabytes=600", File.ReadAllText(prvIni));
		conn.pubDisconnectFromLoggerServer();
		form.Close();
	}
}
