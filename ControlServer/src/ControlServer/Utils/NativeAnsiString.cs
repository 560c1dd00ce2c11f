/*
 * Copies a managed string into unmanaged memory as ANSI text on construction, hands out a raw
 * pointer to it for native calls, and frees that memory on Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace ControlServer.Utils;

internal class NativeAnsiString : IDisposable

	{
		public NativeAnsiString(string s)
		{
			this.owningHGlobal = Marshal.StringToHGlobalAnsi(s);
		}

		/// <summary>
		/// The pointer is valid only until Dispose.
		/// </summary>
		public unsafe sbyte* getPointer()
		{
			return (sbyte*)this.owningHGlobal;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void DisposeCore()
		{
			Marshal.FreeHGlobal(this.owningHGlobal);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Marshal.FreeHGlobal(this.owningHGlobal);
			}
		}

		private IntPtr owningHGlobal;
	}
