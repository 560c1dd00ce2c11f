/*
 * The main console window keeps one tab per loaded plug-in, and each tab's Tag holds that
 * plug-in's HostedPlugin. The constructor restores the saved window bounds and then loads the
 * plug-ins through PluginHost. Selecting a tab makes its plug-in active: its connections are told
 * it is visible, and its menu items are placed between File and Help. A one-second timer polls
 * every plug-in's connections, fetches a control again when a connection comes up, and rewrites
 * the status bar. Accepting the connection dialog unloads and reloads all plug-ins, and closing
 * the window saves its bounds before unloading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;
using CSharpUtils;

namespace ConfApp
{
	/// <summary>
	/// The console: one tab per plug-in (caption and icon), the active plug-in's menu between File
	/// and Help, one status bar panel per plug-in connection, and a timer that checks the
	/// connections, reconnects them and lets the plug-ins check their controls.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private IContainer components;
		private MainMenu prvMainMenu;
		private MenuItem prvMenuItemFile;
		private MenuItem prvMenuItemConnections;
		private MenuItem prvMenuItemExit;
		private MenuItem prvMenuItemHelp;
		private MenuItem prvMenuItemAbout;
		private TabControl prvTabControl;
		private ImageList prvImageList;
		private StatusBar prvStatusBar;
		private Timer prvTimer;

		/// <summary>
		/// Read once in the constructor and written when the connection dialog is accepted and on
		/// closing. ActivePluginName changes whenever a non-null plug-in becomes active.
		/// </summary>
		private ConfAppSettings prvSettings;
		private PluginHost prvHost;
		private HostedPlugin prvActivePlugin;
		/// <summary>
		/// The items currently spliced into the main menu, kept so they can be removed before the
		/// next plug-in's items go in.
		/// </summary>
		private MenuItem[] prvPluginMenu;

		[STAThread]
		static void Main()
		{
			// Runs before the form exists, so it takes effect before PluginHost loads any plug-in.
			CommonServerInitialization.ConfigureWorkingDirectoryAndRemoting();
			Application.Run(new FormMain());
		}

		public FormMain()
		{
			InitializeComponent();
			prvSettings = ConfAppSettings.ReadSettings();
			// Manual is needed so that Windows Forms places the window at the saved Location
			// instead of choosing a position itself.
			StartPosition = FormStartPosition.Manual;
			Location = prvSettings.Location;
			Size = prvSettings.Size;
			WindowState = prvSettings.WindowState;
			// Loaded last, because PluginHost and the tab matching both read prvSettings.
			prvLoadPlugins();
		}

		private void prvLoadPlugins()
		{
			prvHost = new PluginHost(prvSettings, AppDomain.CurrentDomain.BaseDirectory);
			TabPage active = null;
			foreach (HostedPlugin hp in prvHost.Plugins)
			{
				TabPage page = new TabPage(hp.Plugin.GetCaption());
				page.Tag = hp;
				try
				{
					// If the icon or adding it throws, the tab is added without an image and the
					// failure is only traced.
					prvImageList.Images.Add(hp.Plugin.GetIcon());
					page.ImageIndex = prvImageList.Images.Count - 1;
				}
				catch
				{
					System.Diagnostics.Trace.WriteLine("no icon for " + hp.Name);
				}
				prvTabControl.TabPages.Add(page);
				if (hp.Name == prvSettings.ActivePluginName)
					active = page;
			}
			if (active != null)
				prvTabControl.SelectedTab = active;
			// Called directly so the selected tab's plug-in is activated and its menu merged even
			// if adding the pages raised no selection event.
			prvTabControl_SelectedIndexChanged(null, null);
			// A first poll runs at once, so connections and the status bar don't wait a full
			// interval.
			prvTimer_Tick(null, null);
			prvTimer.Start();
		}

		private void prvUnloadPlugins()
		{
			// The timer stops first, so no tick polls plug-ins that are being released.
			prvTimer.Stop();
			prvSetActivePlugin(null);
			prvHost.Release();
			// The pages, icons and panels are cleared so a reload starts from index 0.
			// prvUpdateStatusBar adds panels only when its counter reaches the panel count.
			prvTabControl.TabPages.Clear();
			prvImageList.Images.Clear();
			prvStatusBar.Panels.Clear();
		}

		/// <summary>
		/// The old plug-in is hidden before the new one is shown.
		/// </summary>
		private void prvSetActivePlugin(HostedPlugin parPlugin)
		{
			if (prvActivePlugin != null)
				prvHost.SetVisible(prvActivePlugin, false);
			prvActivePlugin = parPlugin;
			if (prvActivePlugin != null)
			{
				prvSettings.ActivePluginName = prvActivePlugin.Name;
				prvHost.SetVisible(prvActivePlugin, true);
			}
			prvUpdateMenu();
		}

		private void prvUpdateMenu()
		{
			if (prvPluginMenu != null)
				foreach (MenuItem item in prvPluginMenu)
					prvMainMenu.MenuItems.Remove(item);
			// Item i goes to index 1+i, right after File at index 0. For example, two items take
			// positions 1 and 2 and push Help to 3.
			prvPluginMenu = (prvActivePlugin == null) ? null : prvActivePlugin.Plugin.GetMenu();
			if (prvPluginMenu != null)
				for (int i = 0; i < prvPluginMenu.Length; i++)
					prvMainMenu.MenuItems.Add(1 + i, prvPluginMenu[i]);
		}

		/// <summary>
		/// Replaces the plug-in's control with a freshly fetched one (after a connect, or while it
		/// has none yet).
		/// </summary>
		private void prvFetchControl(TabPage parPage, HostedPlugin parPlugin, bool parReconnected)
		{
			Control old = parPlugin.Control;
			if (old != null)
				parPage.Controls.Remove(old);
			parPlugin.Plugin.ReleasePlugin();
			parPlugin.Control = parPlugin.Plugin.GetControl();
			if (parPlugin.Control != null)
			{
				parPlugin.Control.Dock = DockStyle.Fill;
				parPage.Controls.Add(parPlugin.Control);
			}
			// Calling prvSetActivePlugin on the plug-in that is already active sends its connected
			// connections false and then true, and rebuilds its menu from GetMenu. This covers a
			// connection that has just come up.
			if (parPlugin == prvActivePlugin && (parReconnected || old != parPlugin.Control))
				prvSetActivePlugin(parPlugin);
		}

		private void prvTimer_Tick(object sender, EventArgs e)
		{
			foreach (TabPage page in prvTabControl.TabPages)
			{
				HostedPlugin hp = (HostedPlugin)page.Tag;
				try
				{
					bool reconnected = prvHost.Poll(hp);
					// The control is also fetched while the plug-in has none and all its
					// connections are up. TrueForAll is true for an empty list, so a plug-in with
					// no connections is asked on every tick until GetControl returns a control.
					if (reconnected || (hp.Control == null && hp.Connections.TrueForAll(c => c.Connected)))
						prvFetchControl(page, hp, reconnected);
					if (hp.Control != null)
						hp.Plugin.CheckControl();
				}
				catch (Exception ex)
				{
					// A failure in one plug-in is traced and does not stop the polling of the
					// others.
					System.Diagnostics.Trace.WriteLine(hp.Name + ": " + ex);
				}
			}
			// Runs after every poll, so the panels show this tick's Connected flags.
			prvUpdateStatusBar();
		}

		private void prvUpdateStatusBar()
		{
			// n is the next panel index, counted over the plug-ins and their connections in order.
			// Panels are added here but removed only by an unload.
			int n = 0;
			foreach (HostedPlugin hp in prvHost.Plugins)
				foreach (HostedConnection hc in hp.Connections)
				{
					// A connection is shown only under the plug-in whose port it uses, so joined
					// copies of another plug-in's connection get no panel of their own.
					if (hc.PortOf != hp.Name)
						continue;
					if (n == prvStatusBar.Panels.Count)
						prvStatusBar.Panels.Add("").AutoSize = StatusBarPanelAutoSize.Contents;
					string text = "not connected";
					try
					{
						if (hc.Connected)
							text = hc.Connection.pubGetStatusBarArgs().pubString;
					}
					catch
					{
						// A throwing status call marks the connection down, so the next poll
						// reconnects it and this panel shows "not connected".
						hc.Connected = false;
					}
					// An empty status string from a live connection shows as "connected". For
					// example, ConfigPluginConnection always returns "", giving "ControlServer:
					// connected".
					prvStatusBar.Panels[n++].Text = hc.Connection.pubGetServiceName() + ": " + (text == "" ? "connected" : text);
				}
		}

		private void prvTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			TabPage page = prvTabControl.SelectedTab;
			prvSetActivePlugin(page == null ? null : (HostedPlugin)page.Tag);
		}

		private void prvMenuItemConnections_Click(object sender, EventArgs e)
		{
			ConnectionConfig dlg = new ConnectionConfig(prvSettings);
			dlg.ShowDialog(this);
			if (!dlg.IsAccepted)
				return;
			prvSettings.WriteSettings();
			// Kept across the unload and put back before loading, because prvLoadPlugins matches
			// tab names against it to reselect the same tab.
			string active = prvSettings.ActivePluginName;
			prvUnloadPlugins();
			prvSettings.ActivePluginName = active;
			prvLoadPlugins();
		}

		private void prvMenuItemAbout_Click(object sender, EventArgs e)
		{
			List<string> versions = new List<string>();
			foreach (HostedPlugin hp in prvHost.Plugins)
				versions.Add(hp.Plugin.GetCaption() + ": " + hp.Plugin.GetVersion());
			new FormAbout(versions.ToArray()).ShowDialog(this);
		}

		private void prvMenuItemExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// RestoreBounds is used when minimized or maximized, so the normal-size bounds are the
			// ones saved.
			Rectangle bounds = (WindowState == FormWindowState.Normal) ? Bounds : RestoreBounds;
			prvSettings.Location = bounds.Location;
			prvSettings.Size = bounds.Size;
			prvSettings.WindowState = WindowState;
			prvSettings.WriteSettings();
			prvUnloadPlugins();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.prvMenuItemConnections = new MenuItem("&Connections...", new EventHandler(prvMenuItemConnections_Click));
			this.prvMenuItemExit = new MenuItem("E&xit", new EventHandler(prvMenuItemExit_Click));
			this.prvMenuItemFile = new MenuItem("&File", new MenuItem[] { prvMenuItemConnections, new MenuItem("-"), prvMenuItemExit });
			this.prvMenuItemAbout = new MenuItem("&About...", new EventHandler(prvMenuItemAbout_Click));
			this.prvMenuItemHelp = new MenuItem("&Help", new MenuItem[] { prvMenuItemAbout });
			this.prvMainMenu = new MainMenu(new MenuItem[] { prvMenuItemFile, prvMenuItemHelp });
			this.prvImageList = new ImageList(this.components);
			this.prvImageList.ColorDepth = ColorDepth.Depth32Bit;
			this.prvImageList.ImageSize = new Size(16, 16);
			this.prvTabControl = new TabControl();
			this.prvTabControl.Dock = DockStyle.Fill;
			this.prvTabControl.ImageList = this.prvImageList;
			this.prvTabControl.SelectedIndexChanged += new EventHandler(prvTabControl_SelectedIndexChanged);
			this.prvStatusBar = new StatusBar();
			this.prvStatusBar.ShowPanels = true;
			this.prvTimer = new Timer(this.components);
			this.prvTimer.Interval = 1000;
			this.prvTimer.Tick += new EventHandler(prvTimer_Tick);
			this.SuspendLayout();
			this.Controls.Add(this.prvTabControl);
			this.Controls.Add(this.prvStatusBar);
			this.Menu = this.prvMainMenu;
			this.Name = "FormMain";
			this.Text = "WELLAVEX Logger Integration Utility";
			this.ResumeLayout(false);
		}
	}
}
