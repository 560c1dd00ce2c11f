// Example caller of PurgePluginConnection, playing the purge plug-in that the tree lacks: it attaches
// itself to the connection, connects to TorraNix (tcp://localhost:8086, or the URI given as the
// argument), prints the events the connection relays and the drive and line figures it reads
// through IPurgeControl (again after each purge). Enter disconnects.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Windows.Forms;
using PurgePluginTypes;

namespace PurgeMonitor
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets the purge service call the event and control methods
	/// on this object by reference, rather than on a copy.
	/// </summary>
	public class PurgeMonitor : MarshalByRefObject, Common.IPlugin, IPurgePluginControl, IPurgeEvent
	{
		/// <summary>
		/// This stays null until the connection calls pubSetPurgeControlInterface; PrintFigures
		/// dereferences it without a check.
		/// </summary>
		private IPurgeControl prvPurgeControl;

		static void Main(string[] args)
		{
			IDictionary props = new Hashtable();
			// Port 0 lets the system pick a free port, which the remote side needs to call the
			// event sink back.
			props["port"] = 0;
			BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
			// Full filter level is needed for object references such as this sink to be
			// deserialized when they are passed in remoting calls.
			server.TypeFilterLevel = TypeFilterLevel.Full;
			ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server), false);

			PurgeMonitor monitor = new PurgeMonitor();
			PurgePluginConnection.PurgePluginConnection connection = new PurgePluginConnection.PurgePluginConnection();
			connection.pubAttachToPlugin(monitor);
			// With no argument, the URI is built from the connection's default port.
			connection.pubConnectToLoggerServer(args.Length > 0 ? args[0] : "tcp://localhost:" + connection.pubGetDefaultPort());
			monitor.PrintFigures();
			Console.WriteLine("Enter disconnects.");
			// ReadLine gives null when standard input is closed, and the sleep then keeps the
			// process alive to receive events instead of disconnecting at once.
			if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
			connection.pubDisconnectFromLoggerServer();
		}

		void PrintFigures()
		{
			// The line count is read once, but the drive count is asked again on every loop test,
			// each time through a remote call.
			int lines = prvPurgeControl.pubGetPurgeLinesNumber();
			for (int d = 0; d < prvPurgeControl.pubGetPurgeDrivesNumber(); d++)
			{
				Console.WriteLine("drive {0} {1} ({2}={3}): size {4} MB, free {5} MB (min {6} MB), recordings {7} MB of {8} MB",
					d, prvPurgeControl.pubGetGetPurgeDriveName(d), prvPurgeControl.pubGetStoragePathSettingName(d),
					prvPurgeControl.pubGetStoragePath(d), prvPurgeControl.pubGetPurgeDriveSize(d),
					prvPurgeControl.pubGetPurgeDriveFreeSpace(d), prvPurgeControl.pubGetMinDriveFreeSpace(d),
					prvPurgeControl.pubGetPurgeDriveUsedSpace(d), prvPurgeControl.pubGetAllocSpace(d));
				// The drive number goes in as the ChannelNumber argument, just as the event
				// handlers print pubChannelNumber as the drive.
				for (int l = 0; l < lines; l++)
					Console.WriteLine("  line {0} {1}: {2} MB of {3} MB", l, prvPurgeControl.pubGetLineStoragePathSettingName(d, l),
						prvPurgeControl.pubGetLineUsedSpace(d, l), prvPurgeControl.pubGetLineAllocSpace(d, l));
			}
		}

		/// <summary>
		/// A null lease means the object never expires, so the service can keep calling it for as
		/// long as the process runs.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }

		#region IPurgePluginControl, IPurgeEvent
		/// <summary>
		/// The monitor is its own event sink, so events and the control interface meet in one
		/// object.
		/// </summary>
		public IPurgeEvent pubGetIPurgeEventInterface() { return this; }
		public void pubSetPurgeControlInterface(IPurgeControl parPurgeControl) { prvPurgeControl = parPurgeControl; }

		public void pubPurgeEvent(PurgeEventArgs locEvent)
		{
			Console.WriteLine("event: purge " + (locEvent.pubPurge ? "started" : "finished"));
			// pubPurge false marks the end of a purge, and the figures are printed again to show
			// its effect.
			if (!locEvent.pubPurge) PrintFigures();
		}
		public void pubPurgeLineEvent(PurgeLineEventArgs locEvent)
		{
			Console.WriteLine("event: drive {0} line {1} uses {2} MB", locEvent.pubChannelNumber, locEvent.pubLineNumber, locEvent.pubUsedDiskSpace);
		}
		public void pubPurgeDriveEvent(PurgeDriveEventArgs locEvent)
		{
			Console.WriteLine("event: drive {0} {1}: recordings {2} MB, free {3} MB", locEvent.pubChannelNumber, locEvent.pubDrive, locEvent.pubUsedDiskSpace, locEvent.pubFreeDiskSpace);
		}
		public void pubPurgeDrivesNumberEvent(PurgeDrivesNumberEventArgs locEvent) { Console.WriteLine("event: {0} drives", locEvent.pubPurgeDrivesNumber); }
		public void pubPurgeLinesNumberEvent(PurgeLinesNumberEventArgs locEvent) { Console.WriteLine("event: {0} lines", locEvent.pubPurgeLinesNumber); }
		#endregion

		#region Common.IPlugin (not shown in a console here)
		/// <summary>
		/// Nothing is shown in a window: there is no control, icon or menu, and NeedThisConnection
		/// refuses every connection.
		/// </summary>
		public Control GetControl() { return null; }
		public String GetCaption() { return "Purge Monitor"; }
		public Icon GetIcon() { return null; }
		public MenuItem[] GetMenu() { return null; }
		public String GetVersion() { return "1.0"; }
		public bool NeedThisConnection(string parConnectionName) { return false; }
		public void Connected(string parConnectionName) { }
		public void CheckControl() { }
		public void ReleasePlugin() { }
		#endregion
	}
}
