/*
 * Base for holders of an IIniFile in the protected file field. Dispose(true) clears that reference
 * and suppresses finalization, and subclasses override Dispose(bool) to release the file before
 * calling this base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using ConfigFile;

namespace ControlServer.Utils;

internal class iniFileOwner : IDisposable

	{
		public iniFileOwner()
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void DisposeCore()
		{
			this.file = null;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.file = null;
			}
		}

		protected IIniFile file;
	}
