/*
 * Exposes the inherited ini file and, on explicit disposal, calls destructiveUnlockFile before the
 * base clears the file reference; the finally block clears it even if unlocking throws.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using ConfigFile;

namespace ControlServer.Utils;

internal partial class iniFileLocker : iniFileOwner
	{
		public IIniFile getFile()
		{
			return this.file;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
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
