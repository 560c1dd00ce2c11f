using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace F16WGainWPF {
	/// <summary>
	/// Interaction logic for LineGain.xaml
	/// </summary>
	public partial class LineGain : UserControl {
		#region Events and delegates
		public delegate void GainChangedDelegate(object sender, int value);
		public delegate void ALCChangedDelegate(object sender, bool value);
		public delegate void BoostChangedDelegate(object sender, bool value);
		public delegate void ApplySettingsDelegate(object sender);
		public delegate void RevertSettingsDelegate(object sender);
		public event GainChangedDelegate GainChanged;
		public event ALCChangedDelegate ALCChanged;
		public event BoostChangedDelegate BoostChanged;
		public event ApplySettingsDelegate ApplySettings;
		public event RevertSettingsDelegate RevertSettings;
		#endregion // Events and delegates

		#region Members
		int line;
		UInt32 global_line;
		#endregion // Members

		#region Construction
		public LineGain() {
			InitializeComponent();
			Gain = 0;
			Boost = false;
			ALC = false;
		}
		#endregion // Construction
		#region Methods
		/// <summary>
		/// Maps slider steps 0..15 to -12..+33 in steps of 3. For example, 4 gives 0 and 15 gives
		/// +33.
		/// </summary>
		private int CalcGainBySlider(int sliderValue) {
			return sliderValue * 3 - 12;
		}

		private void AdjustGainValueLabel(int value) {
			// The slider is declared before the label, so this can run before the label exists.
			if (lblGainValue != null) {
				// Positive values get a sign and zero prints as "0", so 3 gives "+3 dBm".
				lblGainValue.Content = CalcGainBySlider(value).ToString("+#;-#;0") + " dBm";
			}
		}
		private void AdjustLineNameLabel() {
			lblLineName.Content = this.line + " [" + this.global_line + "]";
		}
		#endregion // Methods

		#region Properties
		public int Line {
			get { return line; }
			set {
				line = value;
				AdjustLineNameLabel();
			}
		}
		public UInt32 GlobalLine {
			get { return global_line; }
			set {
				global_line = value;
				AdjustLineNameLabel();
			}
		}
		public int Gain {
			// Snap-to-tick keeps the value whole, so the cast drops nothing.
			get { return (int)sliGain.Value; }
			set {
				// When the value really changes, the slider's ValueChanged raises GainChanged,
				// so it is raised here only when the slider kept its value.
				double old = this.sliGain.Value;
				this.sliGain.Value = value;
				// label is not automatically adjusted if we assigned new value to slider
				AdjustGainValueLabel(value);
				if (this.sliGain.Value == old && GainChanged != null) {
					GainChanged(this, value);
				}
			}
		}
		public bool ALC {
			get { return chkALC.IsChecked == true; }
			set {
				// A real change raises Checked or Unchecked, which disables the slider and raises
				// ALCChanged, so it is raised here only when the box kept its state.
				bool old = ALC;
				this.chkALC.IsChecked = value;
				if (ALC == old && ALCChanged != null) {
					ALCChanged(this, value);
				}
			}
		}
		public bool Boost {
			get { return chkBoost.IsChecked == true; }
			set {
				// As with ALC, a real change raises BoostChanged through Checked or Unchecked.
				bool old = Boost;
				this.chkBoost.IsChecked = value;
				if (Boost == old && BoostChanged != null) {
					BoostChanged(this, value);
				}
			}
		}
		#endregion // Properties

		#region Event handlers
		private void chkALC_Checked(object sender, RoutedEventArgs e) {
			bool value = chkALC.IsChecked == true;
			// While ALC is on, the slider and its label are disabled.
			lblGainValue.IsEnabled = sliGain.IsEnabled = !value;
			if (ALCChanged != null) {
				ALCChanged(this, value);
			}
		}

		private void chkBoost_Checked(object sender, RoutedEventArgs e) {
			if (BoostChanged != null) {
				BoostChanged(this, chkBoost.IsChecked == true);
			}
		}

		private void Apply_Click(object sender, RoutedEventArgs e) {
			if (ApplySettings != null) {
				ApplySettings(this);
			}
		}

		private void Revert_Click(object sender, RoutedEventArgs e) {
			if (RevertSettings != null) {
				RevertSettings(this);
			}
		}

		private void sliGain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
			AdjustGainValueLabel((int)sliGain.Value);
			if (GainChanged != null) {
				GainChanged(this, (int)sliGain.Value);
			}
		}
		#endregion // Event handlers
	}
}
