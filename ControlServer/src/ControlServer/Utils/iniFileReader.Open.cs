using ConfigFile;

namespace ControlServer.Utils;

internal partial class iniFileReader
	{
		/// <summary>
		/// Holds the file for reading until Dispose; configurationUnavailable when it can't be had
		/// within parTimeout milliseconds.
		/// </summary>
		public iniFileReader(IIniFile parFile, int parTimeout)
		{
			if (!parFile.BeginRead(parTimeout))
				throw new configurationUnavailable();
			this.file = parFile;
		}

		public void destructiveUnlockFile()
		{
			if (this.file != null)
				this.file.EndRead();
		}
	}
