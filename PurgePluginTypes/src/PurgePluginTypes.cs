using System;

// *************
// The common types of the Purge plugin and its connection
// *************

namespace PurgePluginTypes
{
	#region Define of delegate types

	public delegate void dlgPurgeEvent(PurgeEventArgs locEvent);

	public delegate void dlgPurgeLineEvent(PurgeLineEventArgs locEvent);

	public delegate void dlgPurgeDriveEvent(PurgeDriveEventArgs locEvent);

	public delegate void dlgPurgeDrivesNumberEvent(PurgeDrivesNumberEventArgs locEvent);

	public delegate void dlgPurgeLinesNumberEvent(PurgeLinesNumberEventArgs locEvent);

	#endregion // Define of delegate types

	#region Define of Event Arguments

	[Serializable]
	public class PurgeEventArgs
	{
		public Boolean	pubPurge;
	}

	[Serializable]
	public class PurgeLineEventArgs
	{
		public Int32	pubChannelNumber;
		public Int32	pubLineNumber;
		public Int32	pubUsedDiskSpace;
	}

	[Serializable]
	public class PurgeDriveEventArgs
	{
		public String	pubDrive;
		public Int32	pubChannelNumber;
		public Int32	pubUsedDiskSpace;
		public Int32	pubFreeDiskSpace;
	}

	[Serializable]
	public class PurgeDrivesNumberEventArgs
	{
		public Int32	pubPurgeDrivesNumber;
	}

	[Serializable]
	public class PurgeLinesNumberEventArgs
	{
		public Int32	pubPurgeLinesNumber;
	}

	#endregion // Define of Event Arguments

	#region Interface of Event Reflections

	/// <summary>
	/// Entry point a purge plugin exposes: the connection takes its event sink and hands it the
	/// control interface.
	/// </summary>
	public interface IPurgePluginControl
	{
		IPurgeEvent	pubGetIPurgeEventInterface();
		void		pubSetPurgeControlInterface(IPurgeControl parPurgeControl);
	}

	/// <summary>
	/// Queries into the purge service: drives, and the lines stored on each drive.
	/// </summary>
	public interface IPurgeControl
	{
		String	pubGetGetPurgeDriveName(Int32 DriveNumber);
		Int32	pubGetPurgeDriveUsedSpace(Int32 DriveNumber);
		Int32	pubGetPurgeDriveFreeSpace(Int32 DriveNumber);
		Int32	pubGetPurgeDriveSize(Int32 DriveNumber);
		Int32	pubGetLineUsedSpace(Int32 ChannelNumber, Int32 LineNumber);
		String	pubGetLineStoragePathSettingName(Int32 ChannelNumber, Int32 LineNumber);
		Int32	pubGetLineAllocSpace(Int32 ChannelNumber, Int32 LineNumber);
		Int32	pubGetPurgeLinesNumber();
		Int32	pubGetPurgeDrivesNumber();
		String	pubGetStoragePath(Int32 DriveNumber);
		String	pubGetStoragePathSettingName(Int32 DriveNumber);
		Int32	pubGetAllocSpace(Int32 DriveNumber);
		Int32	pubGetMinDriveFreeSpace(Int32 DriveNumber);
	}

	/// <summary>
	/// Sink that receives each notification; its methods match the delegate types above one for one.
	/// </summary>
	public interface IPurgeEvent
	{
		void pubPurgeEvent(PurgeEventArgs locEvent);
		void pubPurgeLineEvent(PurgeLineEventArgs locEvent);
		void pubPurgeDriveEvent(PurgeDriveEventArgs locEvent);
		void pubPurgeDrivesNumberEvent(PurgeDrivesNumberEventArgs locEvent);
		void pubPurgeLinesNumberEvent(PurgeLinesNumberEventArgs locEvent);
	}

	#endregion //Interface of Event Reflections
}
