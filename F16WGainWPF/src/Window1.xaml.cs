/*
 * Lets the user pick one of the devices reported by the COM gain control, shows each line's gain,
 * ALC and boost in the LineGain controls, and writes edited lines back. Selecting a device reads
 * its gains into a GainSettings and pushes them into the controls. Apply copies the controls into
 * another GainSettings and hands it to a BackgroundWorker. The worker re-reads the device and
 * writes only the lines whose gain, ALC or boost differ, optionally adding a register sequence,
 * and it reports progress as it goes. On completion the controls are re-enabled and the device is
 * read again, so the window shows the device's state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using F16WGainControl;
using F16WGainWPF.Properties;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;



namespace F16WGainWPF {
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>
	public partial class Window1 : Window {
		#region Private fields
		private BackgroundWorker worker = new BackgroundWorker();
		int currentDevice;
		private delegate void SetGains(int channel, int gain, bool alc, bool boost);
		private delegate void SetWolfson(int channel, int value);
		private delegate void CommandCounter();
		/// <summary>
		/// Bundles the settings copy and the checkbox state so the worker never has to touch UI
		/// controls.
		/// </summary>
		private struct WorkerArg {
			public GainSettings gainSettings;
			public bool needToSetWolfson;
			public WorkerArg(GainSettings gs, bool needWolfson) {
				this.needToSetWolfson = needWolfson;
				this.gainSettings = gs;

			}
		}
		private LineGain[] lineGains;
		private CF16WGainControlClass gainControl;
		#endregion // Private fields

		#region Construction
		public Window1() {
			InitializeComponent();
			CreateControlArrays();


			worker.DoWork += new DoWorkEventHandler(worker_OnDoWork);
			worker.ProgressChanged += new ProgressChangedEventHandler(worker_OnProgressChanged);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_OnRunWorkerCompleted);
			worker.WorkerReportsProgress = true;
			gainControl = new CF16WGainControlClass();
			// With no devices the window is disabled and left empty: the combo is never filled, so
			// nothing is read.
			if (gainControl.GetDeviceCount() == 0) {
				System.Windows.MessageBox.Show("No devices found!\nCheck if the proper drivers are installed.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
				this.IsEnabled = false;
				return;
			}
			RefreshDeviceCombo();
		}

		private void CreateControlArrays() {
			lineGains = new LineGain[] {
                lineGain0, lineGain1, lineGain2, lineGain3,
                lineGain4, lineGain5, lineGain6, lineGain7,
                lineGain8, lineGain9, lineGain10, lineGain11,
                lineGain12, lineGain13, lineGain14, lineGain15
            };
		}
		public void RefreshDeviceCombo() {
			cmbDevices.Items.Clear();
			for (int i = 0; i < gainControl.GetDeviceCount(); i++) {
				cmbDevices.Items.Add("F16W #" + (i + 1));
			}
			// The combo is empty after Clear, so selecting index 0 raises SelectionChanged and
			// loads the first device.
			cmbDevices.SelectedIndex = 0;
		}
		#endregion // Construction
		#region Methods
		/// <summary>
		/// Any failure, including a null or malformed array from the device, disables every line
		/// control and Apply instead of leaving stale values editable.
		/// </summary>
		private void ReloadSettings(int deviceIndex) {
			try {
				GainSettings settings = new GainSettings(deviceIndex, gainControl.ReadDeviceGains(deviceIndex));
				// populate controls with new settings
				for (int i = 0; i < F16W.LINES; i++) {
					lineGains[i].IsEnabled = true;
					lineGains[i].Gain = settings.gains[i].gain;
					lineGains[i].ALC = settings.gains[i].alc;
					lineGains[i].Boost = settings.gains[i].boost;
					lineGains[i].Line = i + 1;
					lineGains[i].GlobalLine = settings.gains[i].global_line;
				}
				btnApply.IsEnabled = true;
			} catch {
				for (int i = 0; i < F16W.LINES; i++) {
					lineGains[i].IsEnabled = false;
				}
				btnApply.IsEnabled = false;
				System.Windows.MessageBox.Show("Can't read settings from the device #" + (deviceIndex + 1) + ".\n" +
					 "Try to cycle its power to fix this.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void EnableControls(bool enable) {
			for (int i = 0; i < lineGains.Length; i++) {
				lineGains[i].IsEnabled = enable;
			}
			// The device combo is locked too, because the completion handler reloads whatever
			// currentDevice holds.
			cmbDevices.IsEnabled = enable;
			btnApply.IsEnabled = enable;
			btnRevert.IsEnabled = enable;
			btnLog.IsEnabled = enable;
			chkWolfson.IsEnabled = enable;
		}

		private void StoreSettings() {
			prbOperation.Value = 0;
			// The controls stay disabled until the worker completes, since RunWorkerAsync throws
			// if it is called while the worker is busy.
			EnableControls(false);
			lblOperationStatus.Content = "Updating configuration...";
			// The controls are read here on the UI thread, and the worker sees only this copy.
			worker.RunWorkerAsync(new WorkerArg(new GainSettings(currentDevice, lineGains), chkWolfson.IsChecked.Value));
		}
		#endregion // Methods

		#region Event handlers
		private void chkWolfson_Checked(object sender, RoutedEventArgs e) {
		}

		private void btnLog_Click(object sender, RoutedEventArgs e) {
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Log files (*.log)|*.log|Text files (*.txt)|*.txt|All files (*.*)|*.*";
			sfd.FilterIndex = 0;
			sfd.RestoreDirectory = true;
			if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				String sl = sfd.FileName;
				// Uses a local copy because a property cannot be passed to a ref parameter.
				gainControl.SetSerialLog(ref sl);
			}
		}

		private void btnApply_Click(object sender, RoutedEventArgs e) {
			StoreSettings();
		}

		private void btnRevert_Click(object sender, RoutedEventArgs e) {
			ReloadSettings(currentDevice);
		}
		private void cmbDevices_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			currentDevice = cmbDevices.SelectedIndex;
			ReloadSettings(currentDevice);
		}
		#endregion // Event handlers

		#region Background Worker methods
		private void worker_OnProgressChanged(object sender, ProgressChangedEventArgs e) {
			prbOperation.Value = e.ProgressPercentage;
		}

		private void worker_OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			EnableControls(true);
			prbOperation.Value = 0;
			lblOperationStatus.Content = e.Error == null ? "Complete." : "Failed: " + e.Error.Message;
			// Reloading after both success and failure makes the controls show the device's state
			// rather than the edits.
			ReloadSettings(currentDevice);
		}

		private void worker_OnDoWork(object sender, DoWorkEventArgs e) {
			// ALC
			int[] alcWolfsonCommands = new int[] { 
				591, 1045, 1673, 2072, 2581, 3072, 3594,
				4096, 5128, 5887, 7656, 7935, 16696, 16911,
				20480, 22532, 23184, 24064, 25091, 27712, 28737
			};
			int[] volumeCommands = new int[] { 
				23168, 23172, 23176, 23180, 23184, 23188, 23192, 23196,
				23200, 23204, 23208, 23212, 23216, 23220, 23224, 23228
			};
			WorkerArg arg = ((WorkerArg)e.Argument);
			GainSettings settings = arg.gainSettings;
			List<int> lines = new List<int>();
			// The device is re-read so that only lines differing from its current state are
			// written, and the comparison ignores global_line.
			GainSettings oldsettings = new GainSettings(settings.deviceIndex, gainControl.ReadDeviceGains(settings.deviceIndex));
			// count modified lines
			for (int i = 0; i < F16W.LINES; i++) {
				if (oldsettings.gains[i] != settings.gains[i]) {
					lines.Add(i);
				}
			}
			int commands = 0;
			// Example: with the register sequence on, each changed line costs 1 gain write, 21
			// table entries and 3 more writes, 25 commands in all, so 2 changed lines give 50 and
			// each command adds 2 percent. With no changed lines the total is 0, but no command
			// runs, so the division is never reached.
			int totalCommands = lines.Count * ((arg.needToSetWolfson ? alcWolfsonCommands.Length + 3 : 0) + 1);
			CommandCounter commandProcessed = delegate() {
				// ReportProgress raises ProgressChanged on the thread that started the worker,
				// where the progress bar can be updated.
				worker.ReportProgress(++commands * 100 / totalCommands);
			};
			SetGains setF16wGains = delegate(int channel, int gain, bool alc, bool boost) {
				gainControl.WriteChannelGain(settings.deviceIndex, channel, gain, alc ? 1 : 0, boost ? 1 : 0);
				// tell UI our progress
				commandProcessed();
			};
			SetWolfson setWolfsonRegister = delegate(int channel, int value) {
				gainControl.WriteWolfsonRegister(settings.deviceIndex, channel, value);
				commandProcessed();
			};

			foreach (int i in lines) {
				setF16wGains(i, settings.gains[i].gain, settings.gains[i].alc, settings.gains[i].boost);
				// Write proper Wolfson volume
				if (arg.needToSetWolfson) {
					// set ALC
					for (int j = 0; j < alcWolfsonCommands.Length; j++) {
						setWolfsonRegister(i, alcWolfsonCommands[j]);
					}
					setWolfsonRegister(i, (settings.gains[i].alc ? 0x4138 : 0x4038));
					// set boost
					setWolfsonRegister(i, settings.gains[i].boost ? 0x5f00 : 0x5e00);
					// set volume
					setWolfsonRegister(i, volumeCommands[settings.gains[i].gain]);
				}
			}
		}
		#endregion // Background Worker methods
	}
	/// <summary>
	/// Container class for settings. Stores chosen device and gain values for every line
	/// </summary>
	class GainSettings {
		/// <summary>
		/// Equality compares gain, ALC and boost only, so lines that differ just in global_line
		/// count as unchanged.
		/// </summary>
		public struct Gain {
			public static bool operator ==(Gain a, Gain b) {
				return a.gain == b.gain && a.boost == b.boost && a.alc == b.alc;
			}
			public static bool operator !=(Gain a, Gain b) {
				return !(a == b);
			}
			public Gain(int gain, bool alc, bool boost, UInt32 global_line) {
				this.gain = gain;
				this.alc = alc;
				this.boost = boost;
				this.global_line = global_line;
			}
			public int gain;
			public bool alc, boost;
			public UInt32 global_line;
		};
		public Gain[] gains;
		public int deviceIndex;
		/// <summary>
		/// Construct GainSettings from COM method return value
		/// </summary>
		public GainSettings(int device_idx, object comretval) {
			deviceIndex = device_idx;
			var arr = (Array)comretval;
			// Casting a null COM result gives a null Array, which is turned into an exception for
			// the caller to handle.
			if (arr == null) {
				throw new Exception("Can't read gains");
			}
			gains = new Gain[F16W.LINES];
			for (int i = 0; i < F16W.LINES; i++) {
				// Row i of the two-dimensional array is line i, and columns 0 to 3 hold gain, ALC,
				// boost and global line as UInt32. Each flag is true only when its value is
				// exactly 1.
				gains[i] = new Gain((int)(UInt32)arr.GetValue(i, 0), (UInt32)arr.GetValue(i, 1) == 1, (UInt32)arr.GetValue(i, 2) == 1, (UInt32)arr.GetValue(i, 3));
			}
		}
		/// <summary>
		/// Expects at least F16W.LINES controls, taken in order, so control i becomes line i.
		/// </summary>
		public GainSettings(int device_idx, LineGain[] controls) {
			deviceIndex = device_idx;
			gains = new Gain[F16W.LINES];
			for (int i = 0; i < F16W.LINES; i++) {
				gains[i] = new Gain(controls[i].Gain, controls[i].ALC, controls[i].Boost, controls[i].GlobalLine);
			}

		}
	};
}
