using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using ConfigFile;

namespace ControlServer.Utils;

internal partial class iniFileReader : iniFileOwner
	{
		public IIniFile getFile()
		{
			// Returns null once the reader has been disposed.
			return this.file;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Unlock runs before the base drops the file reference; finally drops it even
					// if this throws.
					this.destructiveUnlockFile();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
