/*
 * Hosts a VU meter control for a logger plugin and keeps it in sync with logger configuration held
 * in a LoggerConfigKeeper. GetControl builds the control lazily once a config snapshot exists, and
 * CheckControl then either rebuilds it fully or refreshes only per-line live values, followed by
 * device status. Level, trigger, mode and name events from the host are posted to the control's UI
 * thread with BeginInvoke. Edits made in the control travel back as "LineNN" parameters through
 * UpdateLineSetting. control_lock guards the control and the last applied snapshot, and view
 * choices from the Settings menu are saved in LoggerPluginConfig.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using Common;

using CControl = VuMeterLibrary.VuMeterControl;

using System.Windows.Forms;
using System.Drawing;

using ConfigPluginTypes;
using LoggerPluginTypes;

namespace LoggerPlugin {
	public class CPlugin : MarshalByRefObject, IPlugin, IConfigNotificator, IConfigPluginControl, ILoggerPluginControl, IReflectionEvent {
		public CPlugin() {
			
			// ReadSettings returns a default config (Lines view, multi-page) when nothing could be
			// read, so pluginConfig is never null here.
			pluginConfig = (LoggerPluginConfig)LoggerPluginConfig.ReadSettings();
			
			// The menu items must exist before any ResetControl runs, because ShowCurrentView sets
			// their Checked state.
			InitializeMenu();
		}
		
		#region IPlugin
		public Control GetControl() {
			lock (control_lock) {
			// A null snapshot means no configuration has arrived yet, so the host gets null back
			// and no control is created.
			LoggerConfigKeeper.ConfigSnapshot m = configkeeper.ExtractConfig();
			
			// The control is built only once; later calls return the same instance until
			// ReleasePlugin clears it.
			if (m != null && control==null) {
				control = new CControl();
				// subscribe for control's events
				control.LineTriggerLevelChanged += Control_LineTriggerLevelChanged;
				control.LineRecordingModeChanged += Control_LineRecordingModeChanged;
				control.LineNameChanged += Control_LineNameChanged;

				// ResetControl takes control_lock again, which is allowed because a thread can
				// re-enter a lock it already holds.
				ResetControl(m);
				// Becomes the baseline that CheckControl compares new snapshots against.
				oldconfig = m;
			}
			
			return control;
			}
		}
		
		public string GetCaption() {
			return "Instant Logger";
		}
		
		public Icon GetIcon() {
			return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("LoggerPlugin.LoggerPlugin.ico"), 48, 48);
		}
		
		public MenuItem[] GetMenu() {
			lock (control_lock) {
			// The Settings menu is offered only after GetControl has created the control.
			return (control == null) ? null : (new MenuItem[] { mnuSettings });
			}
		}
	
		public void ReleasePlugin() {
			lock (control_lock) {
			if (control != null) {
				// After this, the next GetControl builds a fresh control and resets oldconfig.
				control.Dispose();
				control = null;
			}
			}
		}
		#endregion

		#region IPlugin: connections and version
		// since we are connecting to channel by symbolic name - it always returns valid connection
		// but no guarantee it is similar to what we expect
		public bool NeedThisConnection(string conn_name) {
			Trace.WriteLine(conn_name);
			
			// Only the connection with exactly this name is requested.
			return (conn_name == "ConfigPluginConnection");
		}
		
		public string GetVersion() {
			FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			return info.FileVersion;
		}
		
		// we don't use this event here
		public void Connected(string conn_name) {
		}
		#endregion
		
		public void CheckControl() {
			lock (control_lock) {
			LoggerConfigKeeper.ConfigSnapshot s = configkeeper.ExtractConfig();
			// Nothing to refresh until a snapshot exists and GetControl has built the control.
			if (s == null || control == null)
				return;
			
			// A significant change rebuilds the whole control. Otherwise only visibility, level,
			// active state and trigger-enabled are updated, so names, modes, trigger levels and
			// paths keep their last reset values.
			if (s.IsSignificantlyChangedSince(oldconfig)) {
				oldconfig = s;
				ResetControl(s);
			} else {
				RefreshLines(s);
			}
			
			// Status is only refreshed when a config snapshot and the control were available.
			LoggerConfigKeeper.StatusInfo si = configkeeper.ExtractStatus();
			if (si == null)
				return;
			
			RefreshStatus(si);
			}
		}
		
		private void ResetControl(LoggerConfigKeeper.ConfigSnapshot data) {
			lock (control_lock) {
			control.Reset();
			
			// add channels data
			int[] ch = new int[data.lines.Length];
			for (int i=0; i<data.lines.Length; i++)
				ch[i] = data.lines[i].Length;
			control.SetChannels(ch);

			// add lines data
			for (int i=0; i<data.lines.Length; i++)
				for (int j=0; j<data.lines[i].Length; j++) {
					control.SetLineName(i, j, data.lines[i][j].name);
					// The control shows short codes, e.g. "continuous" becomes "CNT".
					control.SetLineRecordingMode(i, j, Utils.CollapseLineRecordingMode(data.lines[i][j].recordingMode));
					control.SetLineVisibility(i, j, data.lines[i][j].isVisible);
					control.SetLineTriggerLevel(i, j, data.lines[i][j].triggerLevel);
					control.SetLineTriggerLevelEnabled(i, j, data.lines[i][j].isTriggerLevelEnabled);
					control.SetLineLocalPath(i, j, data.lines[i][j].localPath);
					control.SetLineRecordingModes(i, j, data.lines[i][j].allRecordingModes);
					// The level is truncated to an int, e.g. -12.7 becomes -12.
					control.SetLineLevel(i, j, (int)data.lines[i][j].level);
					control.SetLineActive(i, j, data.lines[i][j].isRecording);
				}
			
			// less common things
			control.SetMinLevel(data.minLevel);
			control.SetLevelRange(data.levelRange);
			control.SetGreenLevel(data.greenLevel);
			control.SetYellowLevel(data.yellowLevel);
			control.SetLevelPrecision(data.levelPrecision);
			
			// Reapplies the saved view mode and menu checks after every rebuild.
			ShowCurrentView();
			}
		}
		
		/// <summary>
		/// Called only from CheckControl while control_lock is held, with the same line layout that
		/// the last reset applied.
		/// </summary>
		private void RefreshLines(LoggerConfigKeeper.ConfigSnapshot data) {
			for (int i=0; i<data.lines.Length; i++)
				for (int j=0; j<data.lines[i].Length; j++) {
					control.SetLineVisibility(i, j, data.lines[i][j].isVisible);
					control.SetLineLevel(i, j, (int)data.lines[i][j].level);
					control.SetLineActive(i, j, data.lines[i][j].isRecording);
					control.SetLineTriggerLevelEnabled(i, j, data.lines[i][j].isTriggerLevelEnabled);
				}
		}
		
		private void RefreshStatus(LoggerConfigKeeper.StatusInfo si) {
			control.SetLoggerModel(si.loggerModel);
			control.SetServiceVersion(si.serviceVer);
			control.SetAdapterVersion(si.adapterVer);
			control.SetDriverVersion(si.driverVer);
			control.SetFirmwareVersion(si.firmwareVer);
			control.SetHardwareVersion(si.hardwareVer);
		}
		
		#region IConfigNotificator, IConfigPluginControl, ILoggerPluginControl
			public void pubNewConfigurationEvent(ConfigurationEventArgs locEvent) { }
			public void pubNewSettingsEvent() { }
	
			public void pubSetLoggerConfigInterface(ILoggerConfig iloggerconfig) {
				// The keeper uses this interface as its source for the snapshots read in
				// GetControl and CheckControl.
				configkeeper.SetLoggerConfig(iloggerconfig);
			}

			public void pubCheckConfiguration() { }
			
			public LoggerPluginTypes.IReflectionEvent pubGetIReflectionEventInterface() {
				// Returns this instance, so the host delivers reflection events to the pub*Event
				// methods below.
				return this;
			}
		#endregion

		#region ILoggerPluginControl, IReflectionEvent
			public void pubSetReflectionControlInterface(LoggerPluginTypes.IReflectionControl reflectionControl) {
				configkeeper.SetLineReflection(reflectionControl);
			}
			public void pubSetCommonInterface(LoggerPluginTypes.ICommon icommon) {
				configkeeper.SetCommonConfig(icommon);
			}

			public void pubValidate() {
				lock (control_lock) {
				if (control == null)
					return;
				
				// The work runs later on the control's UI thread. It re-checks for null under the
				// lock because ReleasePlugin may have disposed and cleared the control in the
				// meantime.
				control.BeginInvoke( new MethodInvoker( () => {
					 lock (control_lock) {
					if (control != null)
						control.Validate();
					 }
				 }) );
				}
			}

			public void SetLoggerPluginConnection(Common.IConnection conn) {
			}
			public void pubLevelEvent(LevelEventArgs e) {
				try {
				// BeginInvoke needs a window handle, so events that arrive before the handle
				// exists are dropped. Exceptions are written to Trace and never reach the caller.
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
							lock (control_lock) {
							try {
							int ch = e.pubChannelNumber;
							int l = e.pubLineNumber;
							// The dBm level is truncated to an int, and any nonzero
							// pubEnableRecord marks the line active.
							int lev = (int)e.pubDBmLevel;
							bool enable = e.pubEnableRecord != 0;
							
							control.SetLineLevel(ch, l, lev);
							control.SetLineActive(ch, l, enable);
							} catch (Exception exc) {
								Trace.WriteLine("Exception: " + exc.ToString());
							}
							}
						}
					));
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
			public void pubLevelArrayEvent(int channel, object data) {
				try {
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
							lock (control_lock) {
							try {
							Array a = (Array)data;
							for (int i=0; i< a.GetLength(0); i++) {
								int nline = (int)a.GetValue(i, 0);
								double lev = (double)a.GetValue(i, 1);
								bool enable = (int)a.GetValue(i, 2) != 0;
								
								control.SetLineLevel(channel, nline, (int)lev);
								control.SetLineActive(channel, nline, enable);
							}
							} catch (Exception exc) {
								Trace.WriteLine("Exception: " + exc.ToString());
							}
							}
						}
					));
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
			public void pubTrigerLevelEvent(TrigerLevelEventArgs e) {
				try {
				lock (control_lock) {
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
							lock (control_lock) {
							try {
							// Trigger level is passed through unchanged, unlike the line level,
							// which is truncated.
							control.SetLineTriggerLevel(e.pubChannelNumber, e.pubLineNumber, e.pubTrigerLevel);
							} catch (Exception exc) {
								Trace.WriteLine("Exception: " + exc.ToString());
							}
							}
						}
					));
				}
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
			public void pubVoxModeEvent(VoxModeEventArgs e) {
				try {
				lock (control_lock) {
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
							lock (control_lock) {
							try {
							// The incoming mode is collapsed to the same short code that
							// ResetControl uses.
							control.SetLineRecordingMode(e.pubChannelNumber, e.pubLineNumber, Utils.CollapseLineRecordingMode(e.pubVoxMode));
							} catch (Exception exc) {
								Trace.WriteLine("Exception: " + exc.ToString());
							}
							}
						}
					));
				}
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
			public void pubLineNameEvent(LineNameEventArgs e) {
				try {
				lock (control_lock) {
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
							lock (control_lock) {
							try {
							control.SetLineName(e.pubChannelNumber, e.pubLineNumber, e.pubLineName);
							} catch (Exception exc) {
								Trace.WriteLine("Exception: " + exc.ToString());
							}
							}
						}
					));
				}
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
			public void pubChannelInfoEvent(ChannelInfoEventArgs e) {
				try {
				lock (control_lock) {
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
						}
					));
				}
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
			public void pubAllocatedSpaceEvent(AllocatedSpaceEventArgs e) {
				try {
				lock (control_lock) {
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
						}
					));
				}
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
			public void pubLocalPathEvent(LocalPathEventArgs e) {
				try {
				lock (control_lock) {
				if (control != null && control.IsHandleCreated)
					control.BeginInvoke(new MethodInvoker(delegate()
						{
						}
					));
				}
				} catch (Exception exc) {
					Trace.WriteLine("Exception: " + exc.ToString());
				}
			}
		#endregion
		
		#region ctrl -> config event handlers
		/// <summary>
		/// gnum is the line's global number, used for the config key; ch and line are only logged.
		/// </summary>
		void Control_LineNameChanged(object sender, int ch, int line, int gnum, string value) {
			Trace.WriteLine("namechanged: " + ch.ToString() + " " + line.ToString() + " " + value);

			try {
				if (value != null)
					UpdateLineSetting(gnum, "ChannelName", value);
			} catch {
				// Any failure while updating the config is reported to the user instead of being
				// thrown.
				MessageBox.Show("Can't change line name, please check if config server is running...");
			}
		}

		void Control_LineRecordingModeChanged(object sender, int ch, int line, int gnum, string value) {
			Trace.WriteLine("modechanged: " + ch.ToString() + " " + line.ToString() + " " + value);

			try {
				// Unrecognised codes expand to null and are not sent.
				string v = Utils.ExpandLineRecordingMode(value);
				if (v != null)
					UpdateLineSetting(gnum, "Mode", v);
			} catch {
				MessageBox.Show("Can't change line mode, please check if config server is running...");
			}
		}

		void Control_LineTriggerLevelChanged(object sender, int ch, int line, int gnum, float value) {
			Trace.WriteLine("triggerchanged: " + ch.ToString() + " " + line.ToString() + " " + value.ToString());

			try {
				// The trigger level is truncated toward zero before sending, e.g. -20.7 is sent as
				// "-20".
				UpdateLineSetting(gnum, "VoxTriggerLevel", ((int)value).ToString());
			} catch {
				MessageBox.Show("Can't change trigger level, please check if config server is running...");
			}
		}
		
		private void UpdateLineSetting(int gnum, string paramname, string value) {
			// Keys are 1-based and zero-padded to two digits, e.g. gnum 0 gives "Line01" and gnum
			// 11 gives "Line12".
			configkeeper.UpdateConfigParameter("Line" + (gnum+1).ToString("D2"), paramname, value);
		}
		#endregion
		
		private void ShowCurrentView() {
			lock (control_lock) {
			CControl.ViewMode m = pluginConfig.ViewMode;
			CControl.LinesViewMode v = pluginConfig.LinesViewMode;
			
			control.SetViewMode(m);
			control.SetLinesViewMode(v);

			mnuViewLines.Checked = m == CControl.ViewMode.Lines;
			// Each pair acts as a radio group, so exactly one item of each pair is checked.
			mnuViewStatus.Checked = !mnuViewLines.Checked;

			mnuSinglePage.Checked = v == CControl.LinesViewMode.SinglePage;
			mnuMultiPage.Checked = !mnuSinglePage.Checked;
			}
		}
		
		#region menu handling
		
		MenuItem CreateMenuItem(int index, string text) {
			return CreateMenuItem(index, text, null);
		}

		/// <summary>
		/// onclick is optional; a null handler leaves the item without a Click subscription.
		/// </summary>
		MenuItem CreateMenuItem(int index, string text, EventHandler onclick) {
			MenuItem m = new MenuItem();
			m.Index = index;
			m.Text = text;
			if (onclick != null)
				m.Click += onclick;
			return m;
		}
		
		void InitializeMenu() {
			mnuViewLines = CreateMenuItem(0, "Lines", mnuViewLines_Click);
			mnuViewStatus = CreateMenuItem(1, "Status", mnuViewStatus_Click);
			mnuSinglePage = CreateMenuItem(2, "Single page", mnuSinglePage_Click);
			mnuMultiPage = CreateMenuItem(3, "Multiple pages", mnuMultiPage_Click);

			MenuItem mnu = new MenuItem();
			// A WinForms MenuItem with text "-" is drawn as a separator.
			mnu.Text = "-";
			
			mnuSettings = CreateMenuItem(-1, "Settings");
			mnuSettings.MenuItems.AddRange(new MenuItem[] {
				mnuViewLines, mnuViewStatus, mnu, mnuSinglePage, mnuMultiPage});
		}
		
		void mnuViewLines_Click(object sender, EventArgs e) {
			pluginConfig.ViewMode = CControl.ViewMode.Lines;
			// Each choice is saved right away and then applied to the control and the menu.
			pluginConfig.WriteSettings();
			ShowCurrentView();
		}

		void mnuViewStatus_Click(object sender, EventArgs e) {
			pluginConfig.ViewMode = CControl.ViewMode.Status;
			pluginConfig.WriteSettings();
			ShowCurrentView();
		}

		void mnuMultiPage_Click(object sender, EventArgs e) {
			pluginConfig.LinesViewMode = CControl.LinesViewMode.MultiPage;
			pluginConfig.WriteSettings();
			ShowCurrentView();
		}

		void mnuSinglePage_Click(object sender, EventArgs e) {
			pluginConfig.LinesViewMode = CControl.LinesViewMode.SinglePage;
			pluginConfig.WriteSettings();
			ShowCurrentView();
		}
		#endregion
		
		#region masks and fields
		
		LoggerPluginConfig pluginConfig;

		/// <summary>
		/// Holds the latest configuration and status gathered from the host interfaces.
		/// </summary>
		LoggerConfigKeeper configkeeper = new LoggerConfigKeeper();	// info container
		CControl control = null;
		/// <summary>
		/// The snapshot last applied by ResetControl.
		/// </summary>
		LoggerConfigKeeper.ConfigSnapshot oldconfig = null;
		
		/// <summary>
		/// Guards control and oldconfig across host calls and UI-thread callbacks.
		/// </summary>
		object control_lock = new Object();

		MenuItem mnuSettings = null;
		MenuItem mnuViewLines = null;
		MenuItem mnuViewStatus = null;
		MenuItem mnuSinglePage = null;
		MenuItem mnuMultiPage = null;

		#endregion

	}
}
