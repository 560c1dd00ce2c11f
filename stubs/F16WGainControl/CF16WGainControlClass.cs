// Stand-in for the F16W card's COM control (F16WGainControl.CF16WGainControlClass), which talks to
// the cards over their serial line. It simulates two cards of sixteen lines in memory: each card
// keeps its gains so that a write reads back, and every command it gets is appended to the serial
// log file once SetSerialLog has named one.
using System;
using System.IO;

namespace F16WGainControl {
	public class CF16WGainControlClass {
		const int Cards = 2, Lines = 16;
		// Per card and line: gain step (0..15, 4 is 0 dBm), ALC, boost, global line number.
		readonly UInt32[][,] gains = new UInt32[Cards][,];
		readonly int[][] wolfson = new int[Cards][];
		string serialLog;

		public CF16WGainControlClass() {
			for (int d = 0; d < Cards; d++) {
				gains[d] = new UInt32[Lines, 4];
				wolfson[d] = new int[Lines];
				for (int i = 0; i < Lines; i++) {
					gains[d][i, 0] = 4;
					gains[d][i, 3] = (UInt32)(d * Lines + i + 1);
				}
			}
		}

		public int GetDeviceCount() {
			return Cards;
		}

		public object ReadDeviceGains(int device) {
			Log("read gains device {0}", device);
			return gains[device].Clone();
		}

		public void WriteChannelGain(int device, int channel, int gain, int alc, int boost) {
			Log("write gain device {0} channel {1} gain {2} alc {3} boost {4}", device, channel, gain, alc, boost);
			gains[device][channel, 0] = (UInt32)gain;
			gains[device][channel, 1] = (UInt32)alc;
			gains[device][channel, 2] = (UInt32)boost;
		}

		public void WriteWolfsonRegister(int device, int channel, int value) {
			Log("write wolfson device {0} channel {1} register 0x{2:x4}", device, channel, value);
			wolfson[device][channel] = value;
		}

		public void SetSerialLog(ref string fileName) {
			serialLog = fileName;
		}

		void Log(string format, params object[] args) {
			if (serialLog != null) {
				lock (this) {
					File.AppendAllText(serialLog, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + string.Format(format, args) + Environment.NewLine);
				}
			}
		}
	}
}
