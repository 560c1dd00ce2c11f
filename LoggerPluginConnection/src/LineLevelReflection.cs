using System;
using LoggerPluginTypes;
using CSharpUtils;

namespace LoggerPluginConnection {
	/// <summary>
	/// Plugin implementation.
	/// </summary>
	public class LineLevelReflection : MarshalByRefObject, IReflectionEvent, IReflectionControl {	
	
	#region IReflectionEvent Members
		// DLL to raiseevent
		public event dlgLevelEvent dlgLevel;						// send each incoming level info
		public event dlgLevelArrayEvent dlgLevelArray;						// send done event (sample value array)
		public event dlgTrigerLevelEvent dlgTrigerLevel;				// send trigger level threshold of each line
		public event dlgVoxModeEvent dlgVoxMode;					// send vox mode of each line
		public event dlgChannelInfoEvent dlgChannelInfo;				// send device+driver info
		public event dlgAllocatedSpaceEvent dlgAllocatedSpace;				// send allocated space of each channel
		public event dlgLocalPathEvent dlgLocalPath;					// send local path of each channel
		public event dlgLineNameEvent dlgLineName;					// send line name of each line

		/// <summary>
		/// Publish the levelArray event.
		/// This event is sent when all the lines of a group have 
		/// been converted from analogic to digital.
		/// </summary>
		/// <param name="parChannelNumber">Concerned channel number.</param>
		/// <param name="parArray">Converted values.</param>
		public void pubLevelArrayEvent(int parChannelNumber,object parArray) {
			// An event with no subscribers is null, and GetInvocationList would throw on it. Each
			// subscriber is handed to the scheduler as its own delegate instead of invoking the
			// multicast event directly. Alongside the call, the scheduler receives a second
			// delegate that removes that one subscriber from the event. The array is passed to
			// every subscriber as the same object reference.
			if (null != dlgLevelArray)
				scheduler.schedule(dlgLevelArray.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgLevelArrayEvent)call)(parChannelNumber, parArray); },
					delegate(System.Delegate call) { dlgLevelArray -= (dlgLevelArrayEvent) call; });

		}

		/// <summary>
		/// Publish the aplReportLevel event.
		/// This event is sent for each line after analog to digital
		/// conversion.
		/// </summary>
		/// <param name="locEvent">Raised event info.</param>
		public void pubLevelEvent(LevelEventArgs locEvent) {
			// Same pattern as pubLevelArrayEvent: each subscriber is scheduled separately with its
			// own removal delegate, and nothing is done when the event is null. The same locEvent
			// instance is given to every subscriber.
			if (null != dlgLevel)
				scheduler.schedule(dlgLevel.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgLevelEvent)call)(locEvent); },
					delegate(System.Delegate call) { dlgLevel -= (dlgLevelEvent) call; });
		}

		/// <summary>
		/// Publish the aplReportTriggerLevel event.
		/// This event is sent for each line the trigger level threshold
		/// have been changed.
		/// </summary>
		/// <param name="locEvent">Event info.</param>
		public void pubTrigerLevelEvent(TrigerLevelEventArgs locEvent) {
			// Same per-subscriber scheduling and removal delegate as the other publish methods.
			// Nothing is done when no one is subscribed.
			if (null != dlgTrigerLevel)
				scheduler.schedule(dlgTrigerLevel.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgTrigerLevelEvent)call)(locEvent); },
					delegate(System.Delegate call) { dlgTrigerLevel -= (dlgTrigerLevelEvent) call; });
		}

		/// <summary>
		/// Publish the aplReportVoxMode event.
		/// Thsi event is sent for each line if the vox mode have been
		/// changed.
		/// </summary>
		/// <param name="locEvent">Event info.</param>
		public void pubVoxModeEvent(VoxModeEventArgs locEvent) {
			// Same per-subscriber scheduling and removal delegate as the other publish methods.
			// Nothing is done when no one is subscribed.
			if (null != dlgVoxMode)
				scheduler.schedule(dlgVoxMode.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgVoxModeEvent)call)(locEvent); },
					delegate(System.Delegate call) { dlgVoxMode -= (dlgVoxModeEvent) call; });
		}

		/// <summary>
		/// Publish the reportChannelInfo event.
		/// This event is sent after the initialization of the
		/// device.
		/// </summary>
		/// <param name="locEvent">Event info.</param>
		public void pubChannelInfoEvent(ChannelInfoEventArgs locEvent) {
			// Same per-subscriber scheduling and removal delegate as the other publish methods.
			// Nothing is done when no one is subscribed.
			if (null != dlgChannelInfo)
				scheduler.schedule(dlgChannelInfo.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgChannelInfoEvent)call)(locEvent); },
					delegate(System.Delegate call) { dlgChannelInfo -= (dlgChannelInfoEvent) call; });
		}

		/// <summary>
		/// Publish the aplReportAllocatedSpace event.
		/// This event is sent after each check of the allocated 
		/// free disk space.
		/// </summary>
		/// <param name="locEvent">Event info.</param>
		public void pubAllocatedSpaceEvent(AllocatedSpaceEventArgs locEvent) {
			// Same per-subscriber scheduling and removal delegate as the other publish methods.
			// Nothing is done when no one is subscribed.
			if (null != dlgAllocatedSpace)
				scheduler.schedule(dlgAllocatedSpace.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgAllocatedSpaceEvent)call)(locEvent); },
					delegate(System.Delegate call) { dlgAllocatedSpace -= (dlgAllocatedSpaceEvent) call; });
		}

		/// <summary>
		/// Publish the aplReportLocalPath event.
		/// This event is sent if the local path have been changed.
		/// </summary>
		/// <param name="locEvent">Event info.</param>
		public void pubLocalPathEvent(LocalPathEventArgs locEvent) {
			// Same per-subscriber scheduling and removal delegate as the other publish methods.
			// Nothing is done when no one is subscribed.
			if (null != dlgLocalPath)
				scheduler.schedule(dlgLocalPath.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgLocalPathEvent)call)(locEvent); },
					delegate(System.Delegate call) { dlgLocalPath -= (dlgLocalPathEvent) call; });
		}

		/// <summary>
		/// Publish the aplReportLineName event.
		/// This event is sent if a line's name have been changed.
		/// </summary>
		/// <param name="locEvent">Event info.</param>
		public void pubLineNameEvent(LineNameEventArgs locEvent) {
			// Same per-subscriber scheduling and removal delegate as the other publish methods.
			// Nothing is done when no one is subscribed.
			if (null != dlgLineName)
				scheduler.schedule(dlgLineName.GetInvocationList(), 
					delegate(System.Delegate call) { ((dlgLineNameEvent)call)(locEvent); },
					delegate(System.Delegate call) { dlgLineName -= (dlgLineNameEvent) call; });
		}
		#endregion

		#region IReflectionControl Members
		/// <summary>
		/// Initiates transfert of events from the analog to digital converter
		/// or from any simulator.
		/// These events are sent everytime a line have valid signal, and after each
		/// analog to digital conversion.
		/// </summary>
		public void pubStartMonitoring() {
			// The scheduler is started before the handler subscriptions below. That way, an event
			// raised by the handler right after subscribing never reaches a scheduler that has not
			// started.
			scheduler.start();
			// Adding a method group a second time adds a second entry. If pubStartMonitoring is
			// called twice without a stop in between, every notification is forwarded twice, and
			// one pubStopMonitoring removes only one entry per event.
			LoggerServerHandler.Instance.dlgLevel += pubLevelEvent;
			LoggerServerHandler.Instance.dlgLevelArray += pubLevelArrayEvent;
			LoggerServerHandler.Instance.dlgTrigerLevel += pubTrigerLevelEvent;
			LoggerServerHandler.Instance.dlgVoxMode += pubVoxModeEvent;
			LoggerServerHandler.Instance.dlgChannelInfo += pubChannelInfoEvent;
			LoggerServerHandler.Instance.dlgAllocatedSpace += pubAllocatedSpaceEvent;
			LoggerServerHandler.Instance.dlgLocalPath += pubLocalPathEvent;
			LoggerServerHandler.Instance.dlgLineName += pubLineNameEvent;
		}

		/// <summary>
		/// Close the transfert of events.
		/// </summary>
		public void pubStopMonitoring() {
			// The handler subscriptions are removed first and the scheduler is stopped last. This
			// order keeps the handler from handing new work to a scheduler that has already
			// stopped.
			LoggerServerHandler.Instance.dlgLevel -= pubLevelEvent;
			LoggerServerHandler.Instance.dlgLevelArray -= pubLevelArrayEvent;
			LoggerServerHandler.Instance.dlgTrigerLevel -= pubTrigerLevelEvent;
			LoggerServerHandler.Instance.dlgVoxMode -= pubVoxModeEvent;
			LoggerServerHandler.Instance.dlgChannelInfo -= pubChannelInfoEvent;
			LoggerServerHandler.Instance.dlgAllocatedSpace -= pubAllocatedSpaceEvent;
			LoggerServerHandler.Instance.dlgLocalPath -= pubLocalPathEvent;
			LoggerServerHandler.Instance.dlgLineName -= pubLineNameEvent;
			scheduler.stop();
		} // pubStopMonitoring

		/// <summary>
		/// Get the actual level value for the selected channel and line.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number.</param>
		/// <param name="LineNumber">Concerned line number.</param>
		/// <returns>Actual level value.</returns>
		public int pubGetLevel(int ChannelNumber,int LineNumber) {
			// Direct, synchronous pass-through to the handler singleton. This call does not go
			// through the scheduler and does not need pubStartMonitoring to have run. Channel and
			// line numbers are not checked here.
			return LoggerServerHandler.Instance.pubGetLevel(ChannelNumber, LineNumber);
		}	// pubGetLevel

		/// <summary>
		/// Get the actual level in dBm for the selected channel and line.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number.</param>
		/// <param name="LineNumber">Concerned line number.</param>
		/// <returns>Actual level in dBm.</returns>
		public double pubGetdBmLevel(int ChannelNumber,int LineNumber) {
			// Synchronous pass-through to the handler; the channel and line are not checked here.
			return LoggerServerHandler.Instance.pubGetdBmLevel(ChannelNumber, LineNumber);
		} // pubGetdBmLevel

		/// <summary>
		/// Get the actual trigger level threshold value for the selected 
		/// channel and line.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number.</param>
		/// <param name="LineNumber">Concerned line number.</param>
		/// <returns>Actual trigger level threshold.</returns>
		public int pubGetTrigerLevel(int ChannelNumber,int LineNumber) {
			// Synchronous pass-through to the handler; the channel and line are not checked here.
			return LoggerServerHandler.Instance.pubGetTrigerLevel(ChannelNumber, LineNumber);
		} // pubGetTrigerLevel

		/// <summary>
		/// Get the actual vox mode for the selected channel and line.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number.</param>
		/// <param name="LineNumber">Concerned line number.</param>
		/// <returns>Actual vox mode (on/off).</returns>
		public string pubGetVoxMode(int ChannelNumber,int LineNumber) {
			// Synchronous pass-through to the handler; the mode is returned as a string.
			return LoggerServerHandler.Instance.pubGetVoxMode(ChannelNumber, LineNumber);
		} // pubGetVoxMode

		/// <summary>
		/// Get the actual enable recording flag for the selected channel and line.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number.</param>
		/// <param name="LineNumber">Concerned line number.</param>
		/// <returns>Actual recording flag (0/1).</returns>
		public int pubGetEnableRecord(int ChannelNumber,int LineNumber) {
			// Synchronous pass-through to the handler; the flag is returned as an int.
			return LoggerServerHandler.Instance.pubGetEnableRecord(ChannelNumber, LineNumber);
		} // pubGetEnableRecord

		/// <summary>
		/// Get the actual device and driver info.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number</param>
		/// <returns>device name version + "," + driver version</returns>
		public string pubGetChannelInfo(int ChannelNumber) {
			// Synchronous pass-through to the handler; this query is per channel only, with no
			// line.
			return LoggerServerHandler.Instance.pubGetChannelInfo(ChannelNumber);
		}	// pubGetChannelInfo

		/// <summary>
		/// Get the actual disk space allocation for the selected 
		/// channel.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number</param>
		/// <returns>Allocated free disk space.</returns>
		public double pubGetAllocatedSpace(int ChannelNumber) {
			// Synchronous pass-through to the handler; this query is per channel only.
			return LoggerServerHandler.Instance.pubGetAllocatedSpace(ChannelNumber);
		} // pubGetAllocatedSpace

		/// <summary>
		/// Get the actual destination disk's letter for the selected 
		/// channel.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number</param>
		/// <returns>Disk's letter.</returns>
		public sbyte pubGetDriveLetter(int ChannelNumber) {
			// Synchronous pass-through to the handler; the letter is returned as an sbyte, not a
			// char.
			return LoggerServerHandler.Instance.pubGetDriveLetter(ChannelNumber);
		} // pubGetDriveLetter

		/// <summary>
		/// Get the actual local path for the selected 
		/// channel.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number</param>
		/// <returns>SDC local cutted path.</returns>
		public string pubGetLocalPath(int ChannelNumber) {
			// Synchronous pass-through to the handler; this query is per channel only.
			return LoggerServerHandler.Instance.pubGetLocalPath(ChannelNumber);
		} // pubGetLocalPath

		/// <summary>
		/// Get the actual line name for the selected line.
		/// </summary>
		/// <param name="ChannelNumber">Concerned channel number.</param>
		/// <param name="LineNumber">Concerned line number.</param>
		/// <returns>Line name.</returns>
		public string pubGetLineName(int ChannelNumber,int LineNumber) {
			// Synchronous pass-through to the handler; the channel and line are not checked here.
			return LoggerServerHandler.Instance.pubGetLineName(ChannelNumber, LineNumber);
		} // pubGetLineName
		#endregion

		/// <summary>
		/// Each instance builds its own scheduler when it is constructed. The field initializer
		/// runs before any constructor body, so the scheduler exists before pubStartMonitoring or
		/// any pub*Event can run.
		/// </summary>
		private ICallbackScheduler scheduler = CallbackSchedulerFactory.createDefault();
	} // End of class LineLevelReflection
} // End of namespace LoggerPluginConnection
