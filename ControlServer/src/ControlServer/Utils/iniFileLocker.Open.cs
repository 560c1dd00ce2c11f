using ConfigFile;

namespace ControlServer.Utils;

internal partial class iniFileLocker
	{
		/// <summary>
		/// Locks the file for writing until Dispose, which saves the changes; configurationUnavailable
		/// when it can't be locked within parTimeout milliseconds.
		/// </summary>
		public iniFileLocker(IIniFile parFile, int parTimeout)
		{
			if (!parFile.BeginWrite(parTimeout))
				throw new configurationUnavailable();
			this.file = parFile;
		}

		public void destructiveUnlockFile()
		{
			if (this.file != null)
				this.file.EndWrite();
		}
	}
