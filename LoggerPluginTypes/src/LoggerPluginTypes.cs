/*
 * Declares the shared contract between a logger and its plugins: delegate types, serializable
 * event-argument classes and four interfaces. Each argument class has a parameterized constructor
 * that takes a snapshot by calling the matching getters on an IReflectionControl for one channel,
 * or for one channel and line. ILoggerPluginControl lets a caller get a plugin's IReflectionEvent
 * and hand it an IReflectionControl and an ICommon. IReflectionEvent then receives the argument
 * objects through methods whose signatures match the delegates one for one.
 */
using System;

// *************
// The common types of Logger Plugins
// *************.


namespace LoggerPluginTypes
{
	#region Define of delegate types

	/// <summary>
	/// Each delegate has the same parameter list as one IReflectionEvent method, so any of those
	/// methods can be bound to the matching delegate.
	/// </summary>
	public delegate void dlgLevelEvent(LevelEventArgs locEvent);

	/// <summary>
	/// The level array is typed as object, so its element type and length are left to the sender
	/// and receiver to agree on.
	/// </summary>
	public delegate void dlgLevelArrayEvent(int parChannelNumber, object parLevelArray);

	public delegate void dlgTrigerLevelEvent(TrigerLevelEventArgs locEvent);

	public delegate void dlgVoxModeEvent(VoxModeEventArgs locEvent);

	public delegate void dlgChannelInfoEvent(ChannelInfoEventArgs locEvent);
	
	public delegate void dlgAllocatedSpaceEvent(AllocatedSpaceEventArgs locEvent);

	public delegate void dlgLocalPathEvent(LocalPathEventArgs locEvent);

	public delegate void dlgLineNameEvent(LineNameEventArgs locEvent);

	#endregion // Define of delegate types
	
	#region Define of Event Arguments

	/// <summary>
	/// The fields are public Int32, Double and String values, so a serialized copy carries the full
	/// snapshot.
	/// </summary>
	[Serializable] 
	public class LevelEventArgs
	{
		public Int32	pubChannelNumber;
		public Int32	pubLineNumber;
		public Int32	pubLevel;
		public Double	pubDBmLevel;
		public Int32	pubEnableRecord;

		public LevelEventArgs()
		{
		}

        /// <summary>
        /// Values are read once, here, and are not refreshed later. Build a new instance to get
        /// current levels. A null control throws NullReferenceException.
        /// </summary>
        public LevelEventArgs(Int32 parChannelNumber, Int32 parLineNumber, IReflectionControl parIReflectionControl)
		{
			pubChannelNumber	= parChannelNumber;
			pubLineNumber		= parLineNumber;
			// The stored channel and line fields are passed to the getters, so all three readings
			// refer to the same channel and line.
			pubLevel			= parIReflectionControl.pubGetLevel(pubChannelNumber, pubLineNumber);
			pubDBmLevel			= parIReflectionControl.pubGetdBmLevel(pubChannelNumber, pubLineNumber);
			pubEnableRecord		= parIReflectionControl.pubGetEnableRecord(pubChannelNumber, pubLineNumber);
		}
	}

	[Serializable] 
	public class TrigerLevelEventArgs
	{
		public Int32	pubChannelNumber;
		public Int32	pubLineNumber;
		public Int32	pubTrigerLevel;

		public TrigerLevelEventArgs()
		{
		}

        /// <summary>
        /// Only the trigger level is queried, keyed by the same channel and line numbers the
        /// instance stores.
        /// </summary>
        public TrigerLevelEventArgs(Int32 parChannelNumber, Int32 parLineNumber, IReflectionControl parIReflectionControl)
		{
			pubChannelNumber	= parChannelNumber;
			pubLineNumber		= parLineNumber;
			pubTrigerLevel		= parIReflectionControl.pubGetTrigerLevel(pubChannelNumber, pubLineNumber);
		}
	}

	[Serializable] 
	public class VoxModeEventArgs
	{
		public Int32	pubChannelNumber;
		public Int32	pubLineNumber;
		public String	pubVoxMode;

		public VoxModeEventArgs()
		{
		}

        public VoxModeEventArgs(Int32 parChannelNumber, Int32 parLineNumber, IReflectionControl parIReflectionControl)
		{
			pubChannelNumber	= parChannelNumber;
			pubLineNumber		= parLineNumber;
			pubVoxMode			= parIReflectionControl.pubGetVoxMode(pubChannelNumber, pubLineNumber);
		}
		}

	[Serializable] 
	public class ChannelInfoEventArgs
	{
		public Int32	pubChannelNumber;
		public String  pubChannelInfo;

		public ChannelInfoEventArgs()
		{
		}

        /// <summary>
        /// Channel-level arguments carry no line number, and their getters take only the channel.
        /// </summary>
        public ChannelInfoEventArgs(Int32 parChannelNumber, IReflectionControl parIReflectionControl)
		{
			pubChannelNumber	= parChannelNumber;
			pubChannelInfo		= parIReflectionControl.pubGetChannelInfo(pubChannelNumber);
		}
	}

	[Serializable] 
	public class AllocatedSpaceEventArgs
	{
		public Int32		pubChannelNumber;
		public double		pubAllocatedSpace;
		/// <summary>
		/// The drive letter is kept as a signed byte, matching
		/// IReflectionControl.pubGetDriveLetter, not as a char.
		/// </summary>
		public sbyte		pubDiskLatter;

		public AllocatedSpaceEventArgs()
		{
		}

        public AllocatedSpaceEventArgs(Int32 parChannelNumber, IReflectionControl parIReflectionControl)
		{
			pubChannelNumber	= parChannelNumber;
			// Allocated space and drive letter come from two separate calls, so each reflects its
			// own moment.
			pubAllocatedSpace	= parIReflectionControl.pubGetAllocatedSpace(pubChannelNumber);
			pubDiskLatter		= parIReflectionControl.pubGetDriveLetter(pubChannelNumber);
		}
	}

	[Serializable] 
	public class LocalPathEventArgs
	{
		public Int32		pubChannelNumber;
		public String		pubLocalPath;

		public LocalPathEventArgs()
		{
		}

        public LocalPathEventArgs(Int32 parChannelNumber, IReflectionControl parIReflectionControl)
		{
			pubChannelNumber	= parChannelNumber;
			pubLocalPath		= parIReflectionControl.pubGetLocalPath(pubChannelNumber);
		}
	}

	[Serializable] 
	public class LineNameEventArgs
	{
		public Int32		pubChannelNumber;
		public Int32		pubLineNumber;
		public String		pubLineName;

		public LineNameEventArgs()
		{
		}

        public LineNameEventArgs(Int32 parChannelNumber, Int32 parLineNumber, IReflectionControl parIReflectionControl)
		{
			pubChannelNumber	= parChannelNumber;
			pubLineNumber		= parLineNumber;
			pubLineName			= parIReflectionControl.pubGetLineName(pubChannelNumber, pubLineNumber);
		}
	}


	#endregion // Define of Event Argumets

	#region Interface of Event Reflections

	/// <summary>
	/// The two setters and pubGetIReflectionEventInterface are the only members here that pass the
	/// other interfaces between the two sides.
	/// </summary>
	public interface ILoggerPluginControl
	{
		IReflectionEvent	pubGetIReflectionEventInterface();
		void				pubSetReflectionControlInterface(IReflectionControl parReflectionControl);
		void				pubSetCommonInterface(ICommon parICommon);
		void				pubValidate();
	}

	/// <summary>
	/// The whole-line count and the per-channel line count are separate queries, as are the channel
	/// and device counts.
	/// </summary>
	public interface ICommon
	{
		Int32	pubGetWholeLinesNumber();
		Int32	pubGetLinesNumber(Int32 parChannelNumber);
		Int32	pubGetChannelsNumber();
		Single	pubGetVuLevelMin();
		Single	pubGetVuLevelRange();
		Single	pubGetGreenVuLevel();
		Single	pubGetYellowVuLevel();
		String	pubGetVuLevelPrecision();
		String	pubGetAppVersion();
		String	pubGetCmpVersion();
		String	pubGetDrvVersion();
		String	pubGetFrmVersion();
		String	pubGetHrdVersion();
		String	pubGetLoggerModel();
		/// <summary>
		/// Logger state is the only per-channel value in this interface. All its other members take
		/// no arguments.
		/// </summary>
		Int32	pubGetLoggerState(Int32 channelNumber);
		Int32	pubGetDevicesNumber();

	}

	/// <summary>
	/// The getters here are what every parameterized event-argument constructor above calls to fill
	/// its fields.
	/// </summary>
	public interface IReflectionControl
	{
		/// <summary>
		/// Start and stop take no channel, so monitoring is switched as a whole, not per line.
		/// </summary>
		void 		pubStartMonitoring();
		void 		pubStopMonitoring();
		Int32		pubGetLevel(Int32 ChannelNumber, Int32 LineNumber);
		double		pubGetdBmLevel(Int32 ChannelNumber, Int32 LineNumber);
		Int32		pubGetTrigerLevel(Int32 ChannelNumber, Int32 LineNumber);
		String		pubGetVoxMode(Int32 ChannelNumber, Int32 LineNumber);
		Int32		pubGetEnableRecord(Int32 ChannelNumber, Int32 LineNumber);
		String		pubGetChannelInfo(Int32 ChannelNumber);
		Double		pubGetAllocatedSpace(Int32 ChannelNumber);
		SByte		pubGetDriveLetter(Int32 ChannelNumber);
		String		pubGetLocalPath(Int32 ChannelNumber);
		String		pubGetLineName(Int32 ChannelNumber, Int32 LineNumber);

	}

	/// <summary>
	/// The receiving side of the argument objects built above. Each method takes the same arguments
	/// as the delegate of the same name.
	/// </summary>
	public interface IReflectionEvent
	{
		void pubLevelEvent(LevelEventArgs locEvent);
		void pubLevelArrayEvent(Int32 parChannelNumber, object parLevelArray);
		void pubTrigerLevelEvent(TrigerLevelEventArgs locEvent);
		void pubVoxModeEvent(VoxModeEventArgs locEvent);
		void pubChannelInfoEvent(ChannelInfoEventArgs locEvent);
		void pubAllocatedSpaceEvent(AllocatedSpaceEventArgs locEvent);
		void pubLocalPathEvent(LocalPathEventArgs locEvent);
		void pubLineNameEvent(LineNameEventArgs locEvent);
	}

	#endregion //Interface of Event Reflections 
}
