using System;
using System.Collections.Generic;

namespace LoggerPluginConnection 
{
/// <summary>
/// This is the Proxy between LoggerPlugin and LoggerServer
/// </summary>
public class LoggerServerHandler
{
    //subscribers of the events published by this proxy
    private LoggerPluginTypes.dlgLevelEvent levelEvent;//level event
    private LoggerPluginTypes.dlgLevelArrayEvent levelArrayEvent;//levelarray event
    private LoggerPluginTypes.dlgTrigerLevelEvent trigerLevelEvent;//trigerlevel event
    private LoggerPluginTypes.dlgVoxModeEvent voxModeEvent;//voxmode event
    private LoggerPluginTypes.dlgChannelInfoEvent channelInfoEvent;//channelinfo event
    private LoggerPluginTypes.dlgAllocatedSpaceEvent allocatedSpaceEvent;//allocatedspace event
    private LoggerPluginTypes.dlgLocalPathEvent localPathEvent;//localpath event
    private LoggerPluginTypes.dlgLineNameEvent lineNameEvent;//linename event
    
    //this is the instance for singletone implemantation.
    private static volatile LoggerServerHandler instance=new LoggerServerHandler();
    
    //syncRoot will be locked so one thread can lock it at a time.(singletone)
    private static object syncRoot=new object();

    /// <summary>
    /// this is the LoggerServerHandler instance so other classes can use it(singletone)
    /// </summary>
    public static LoggerServerHandler Instance
    {
    	get
    	{
    		// The field initializer creates the instance when the type initializes, so this check
    		// normally finds it set and returns without locking.
    		if(instance==null)
    		{
    			// Only one thread at a time can enter here. The second null check stops a thread
    			// that waited on the lock from creating a second instance.
    			lock(syncRoot)
    			{
    				if(instance==null)
    					instance=new LoggerServerHandler();
    			}
    		}
    		// Every caller shares this one handler, so all plugins see the same subscriber lists
    		// and the same server connection.
    		return instance;
    	}
    }
    /// <summary>
    /// Every query and the start and stop actions go through this single reference to the recording
    /// server. Each pub method is a direct pass-through, so any exception the server call raises
    /// reaches the plugin unchanged.
    /// </summary>
    private LoggerServer.IRealTimeLogger prvIRealTimeLogger = new LoggerServer.RealTimeLogger();

    private LoggerServerHandler()
    {
    	prvIRealTimeLogger.Level += pubLevelEventHandler;
    	prvIRealTimeLogger.LineName += pubLineNameEventHandler;
    	prvIRealTimeLogger.VoxMode += pubVoxModeEventHandler;
    	prvIRealTimeLogger.TrigerLevel += pubTrigerLevelEventHandler;
    }
    #region LoggerPluginTypes.Events publishers
    //LoggerPluginTypes.dlgLevelEvent
    public event LoggerPluginTypes.dlgLevelEvent dlgLevel
    {
    	add
    	{
    		LoggerPluginTypes.dlgLevelEvent handler2;
            // Lock-free subscribe: read the current list, build a new combined list, and publish
            // it only if the field still holds what was read. Delegates are immutable, so the old
            // list is never changed in place.
            LoggerPluginTypes.dlgLevelEvent handler1 = this.levelEvent;
            do
            {
                handler2 = handler1;
                // Combine with a null value returns handler2 unchanged. Adding the same handler
                // twice stores it twice, and it is then called twice per event.
                LoggerPluginTypes.dlgLevelEvent handler3 = (LoggerPluginTypes.dlgLevelEvent) System.Delegate.Combine(handler2, value);
                // CompareExchange returns what the field held. If another thread changed it since
                // the read, that value differs from handler2 and the loop retries on the newer
                // list, so no concurrent subscription is lost.
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLevelEvent>(ref this.levelEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    	remove
    	{
    		LoggerPluginTypes.dlgLevelEvent handler2;
            // Same compare-and-swap retry as add, so concurrent removes and adds on this event
            // cannot overwrite each other.
            LoggerPluginTypes.dlgLevelEvent handler1 = this.levelEvent;
            do
            {
                handler2 = handler1;
                // Delegate.Remove drops only the last matching entry. Removing a handler that was
                // never added leaves the list as it was, and removing the last one sets the field
                // to null.
                LoggerPluginTypes.dlgLevelEvent handler3 = (LoggerPluginTypes.dlgLevelEvent) System.Delegate.Remove(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLevelEvent>(ref this.levelEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    }

    //LoggerPluginTypes.dlgLevelArrayEvent
    public event LoggerPluginTypes.dlgLevelArrayEvent dlgLevelArray
    {
    	add
    	{
			LoggerPluginTypes.dlgLevelArrayEvent handler2;
            // Same lock-free compare-and-swap subscribe pattern as dlgLevel, applied to
            // levelArrayEvent.
            LoggerPluginTypes.dlgLevelArrayEvent handler1 = this.levelArrayEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgLevelArrayEvent handler3 = (LoggerPluginTypes.dlgLevelArrayEvent) System.Delegate.Combine(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLevelArrayEvent>(ref this.levelArrayEvent, handler3, handler2);
            }
            while (handler1 != handler2);
	    }
	    remove
	    {
			LoggerPluginTypes.dlgLevelArrayEvent handler2;
        	// Same compare-and-swap unsubscribe pattern as dlgLevel; a handler added twice must be
        	// removed twice.
        	LoggerPluginTypes.dlgLevelArrayEvent handler1 = this.levelArrayEvent;
	        do
    	    {
	            handler2 = handler1;
        	    LoggerPluginTypes.dlgLevelArrayEvent handler3 = (LoggerPluginTypes.dlgLevelArrayEvent) System.Delegate.Remove(handler2, value);
        	    handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLevelArrayEvent>(ref this.levelArrayEvent, handler3, handler2);
	        }
	        while (handler1 != handler2);
	    }
    }

    //LoggerPluginTypes.dlgTrigerLevelEvent
    public event LoggerPluginTypes.dlgTrigerLevelEvent dlgTrigerLevel
    {
    	add
    	{
        	LoggerPluginTypes.dlgTrigerLevelEvent handler2;
        	// Same lock-free compare-and-swap subscribe pattern as dlgLevel, applied to
        	// trigerLevelEvent.
        	LoggerPluginTypes.dlgTrigerLevelEvent handler1 = this.trigerLevelEvent;
	        do
    	    {
	            handler2 = handler1;
        	    LoggerPluginTypes.dlgTrigerLevelEvent handler3 = (LoggerPluginTypes.dlgTrigerLevelEvent) System.Delegate.Combine(handler2, value);
        	    handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgTrigerLevelEvent>(ref this.trigerLevelEvent, handler3, handler2);
	        }
	        while (handler1 != handler2);
    	}
    	remove
    	{
        	LoggerPluginTypes.dlgTrigerLevelEvent handler2;
        	// Same compare-and-swap unsubscribe pattern as dlgLevel, applied to trigerLevelEvent.
        	LoggerPluginTypes.dlgTrigerLevelEvent handler1 = this.trigerLevelEvent;
	        do
    	    {
	            handler2 = handler1;
        	    LoggerPluginTypes.dlgTrigerLevelEvent handler3 = (LoggerPluginTypes.dlgTrigerLevelEvent) System.Delegate.Remove(handler2, value);
        	    handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgTrigerLevelEvent>(ref this.trigerLevelEvent, handler3, handler2);
	        }
	        while (handler1 != handler2);
    	}
    }

    //LoggerPluginTypes.dlgVoxModeEvent
    public event LoggerPluginTypes.dlgVoxModeEvent dlgVoxMode
    {
    	add
    	{
			LoggerPluginTypes.dlgVoxModeEvent handler2;
            // Same lock-free compare-and-swap subscribe pattern as dlgLevel, applied to
            // voxModeEvent.
            LoggerPluginTypes.dlgVoxModeEvent handler1 = this.voxModeEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgVoxModeEvent handler3 = (LoggerPluginTypes.dlgVoxModeEvent) System.Delegate.Combine(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgVoxModeEvent>(ref this.voxModeEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    	remove
    	{
			LoggerPluginTypes.dlgVoxModeEvent handler2;
            // Same compare-and-swap unsubscribe pattern as dlgLevel, applied to voxModeEvent.
            LoggerPluginTypes.dlgVoxModeEvent handler1 = this.voxModeEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgVoxModeEvent handler3 = (LoggerPluginTypes.dlgVoxModeEvent) System.Delegate.Remove(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgVoxModeEvent>(ref this.voxModeEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    }

    //LoggerPluginTypes.dlgChannelInfoEvent
    public event LoggerPluginTypes.dlgChannelInfoEvent dlgChannelInfo
    {
    	add
    	{
            LoggerPluginTypes.dlgChannelInfoEvent handler2;
            // Same lock-free compare-and-swap subscribe pattern as dlgLevel, applied to
            // channelInfoEvent.
            LoggerPluginTypes.dlgChannelInfoEvent handler1 = this.channelInfoEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgChannelInfoEvent handler3 = (LoggerPluginTypes.dlgChannelInfoEvent) System.Delegate.Combine(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgChannelInfoEvent>(ref this.channelInfoEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    	remove
    	{
            LoggerPluginTypes.dlgChannelInfoEvent handler2;
            // Same compare-and-swap unsubscribe pattern as dlgLevel, applied to channelInfoEvent.
            LoggerPluginTypes.dlgChannelInfoEvent handler1 = this.channelInfoEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgChannelInfoEvent handler3 = (LoggerPluginTypes.dlgChannelInfoEvent) System.Delegate.Remove(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgChannelInfoEvent>(ref this.channelInfoEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    }

    //LoggerPluginTypes.dlgAllocatedSpaceEvent
    public event LoggerPluginTypes.dlgAllocatedSpaceEvent dlgAllocatedSpace
    {
    	add
    	{
            LoggerPluginTypes.dlgAllocatedSpaceEvent handler2;
            // Same lock-free compare-and-swap subscribe pattern as dlgLevel, applied to
            // allocatedSpaceEvent.
            LoggerPluginTypes.dlgAllocatedSpaceEvent handler1 = this.allocatedSpaceEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgAllocatedSpaceEvent handler3 = (LoggerPluginTypes.dlgAllocatedSpaceEvent) System.Delegate.Combine(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgAllocatedSpaceEvent>(ref this.allocatedSpaceEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    	remove
    	{
            LoggerPluginTypes.dlgAllocatedSpaceEvent handler2;
            // Same compare-and-swap unsubscribe pattern as dlgLevel, applied to
            // allocatedSpaceEvent.
            LoggerPluginTypes.dlgAllocatedSpaceEvent handler1 = this.allocatedSpaceEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgAllocatedSpaceEvent handler3 = (LoggerPluginTypes.dlgAllocatedSpaceEvent) System.Delegate.Remove(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgAllocatedSpaceEvent>(ref this.allocatedSpaceEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    }

    //LoggerPluginTypes.dlgLocalPathEvent
    public event LoggerPluginTypes.dlgLocalPathEvent dlgLocalPath
    {
    	add
    	{
            LoggerPluginTypes.dlgLocalPathEvent handler2;
            // Same lock-free compare-and-swap subscribe pattern as dlgLevel, applied to
            // localPathEvent.
            LoggerPluginTypes.dlgLocalPathEvent handler1 = this.localPathEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgLocalPathEvent handler3 = (LoggerPluginTypes.dlgLocalPathEvent) System.Delegate.Combine(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLocalPathEvent>(ref this.localPathEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    	remove
    	{
            LoggerPluginTypes.dlgLocalPathEvent handler2;
            // Same compare-and-swap unsubscribe pattern as dlgLevel, applied to localPathEvent.
            LoggerPluginTypes.dlgLocalPathEvent handler1 = this.localPathEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgLocalPathEvent handler3 = (LoggerPluginTypes.dlgLocalPathEvent) System.Delegate.Remove(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLocalPathEvent>(ref this.localPathEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    }

    //LoggerPluginTypes.dlgLineNameEvent
    public event LoggerPluginTypes.dlgLineNameEvent dlgLineName
    {
    	add
    	{
        	LoggerPluginTypes.dlgLineNameEvent handler2;
        	// Same lock-free compare-and-swap subscribe pattern as dlgLevel, applied to
        	// lineNameEvent.
        	LoggerPluginTypes.dlgLineNameEvent handler1 = this.lineNameEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgLineNameEvent handler3 = (LoggerPluginTypes.dlgLineNameEvent) System.Delegate.Combine(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLineNameEvent>(ref this.lineNameEvent, handler3, handler2);
            }
            while (handler1 != handler2);
    	}
    	remove
    	{
        	LoggerPluginTypes.dlgLineNameEvent handler2;
        	// Same compare-and-swap unsubscribe pattern as dlgLevel, applied to lineNameEvent.
        	LoggerPluginTypes.dlgLineNameEvent handler1 = this.lineNameEvent;
            do
            {
                handler2 = handler1;
                LoggerPluginTypes.dlgLineNameEvent handler3 = (LoggerPluginTypes.dlgLineNameEvent) System.Delegate.Remove(handler2, value);
                handler1 = System.Threading.Interlocked.CompareExchange<LoggerPluginTypes.dlgLineNameEvent>(ref this.lineNameEvent, handler3, handler2);
            }
            while (handler1 != handler2);
        }
    }//LoggerPluginTypes.Events publishers
    #endregion
    #region Functions
    //return LoggerServer_Level , use in this class and other
    public int pubGetLevel(int ChannelNumber,int LineNumber)
    {
    	// Channel and line numbers are passed to the server as given, with no range check here.
    	return prvIRealTimeLogger.GetLevel(ChannelNumber,LineNumber);
    }//return LoggerServer_Level

    //return LoggerServer_DBmLevel , use in this class and other
    public double pubGetdBmLevel(int ChannelNumber,int LineNumber)
    {
    	// Returns the dBm reading for the same channel and line addressing used by pubGetLevel.
    	return prvIRealTimeLogger.GetdBmLevel(ChannelNumber,LineNumber);
    }//return LoggerServer_DBmLevel

    //return LoggerServer_TrigerLevel , use in this class and other
    public int pubGetTrigerLevel(int ChannelNumber,int LineNumber)
    {
    	return prvIRealTimeLogger.GetTrigerLevel(ChannelNumber,LineNumber);
    }//return LoggerServer_TrigerLevel

    //return LoggerServer_VoxMode , use in this class and other
    public string pubGetVoxMode(int ChannelNumber,int LineNumber)
    {
    	return prvIRealTimeLogger.GetVoxMode(ChannelNumber,LineNumber);
    }//return LoggerServer_VoxMode

    //return LoggerServer_EnableRecord , use in this class and other
    public int pubGetEnableRecord(int ChannelNumber,int LineNumber)
    {
    	return prvIRealTimeLogger.GetEnableRecord(ChannelNumber,LineNumber);
    }//return LoggerServer_EnableRecord

    //return LoggerServer_ChannelInfo , use in this class and other
    public string pubGetChannelInfo(int ChannelNumber)
    {
    	// Per-channel query, so only the channel number is needed.
    	return prvIRealTimeLogger.GetChannelInfo(ChannelNumber);
    }//return LoggerServer_ChannelInfo

    //return LoggerServer_AllocatedSpace , use in this class and other
    public double pubGetAllocatedSpace(int ChannelNumber)
    {
    	return prvIRealTimeLogger.GetAllocatedSpace(ChannelNumber);
    }//return LoggerServer_AllocatedSpace

    //return LoggerServer_DriveLetter , use in this class and other
    public sbyte pubGetDriveLetter(int ChannelNumber)
    {
    	// The drive letter comes back as a raw sbyte, not a char; callers must convert it
    	// themselves.
    	return prvIRealTimeLogger.GetDriveLetter(ChannelNumber);
    }//return LoggerServer_DriveLetter

    //return LoggerServer_LocalPath , use in this class and other
    public string pubGetLocalPath(int ChannelNumber)
    {
    	return prvIRealTimeLogger.GetLocalPath(ChannelNumber);
    }//return LoggerServer_LocalPath

    //return LoggerServer_LineName , use in this class and other
    public string pubGetLineName(int ChannelNumber,int LineNumber)
    {
    	return prvIRealTimeLogger.GetLineName(ChannelNumber,LineNumber);
    }//return LoggerServer_LineName

    //return LoggerServer_PurgeDrivesNumber , use in this class and other
    public int pubGetPurgeDrivesNumber()
    {
    	// Drive numbers taken by the purge drive queries below are passed through unchecked.
    	return prvIRealTimeLogger.GetPurgeDrivesNumber();
    }//return LoggerServer_PurgeDrivesNumber

    //return LoggerServer_PurgeDriveName , use in this class and other
    public string pubGetPurgeDriveName(int DriveNumber)
    {
    	return prvIRealTimeLogger.GetPurgeDriveName(DriveNumber);
    }//return LoggerServer_PurgeDriveName

    //return LoggerServer_PurgeDriveUsedSpace , use in this class and other
    public int pubGetPurgeDriveUsedSpace(int DriveNumber)
    {
    	// Used space is returned as an int; the unit is whatever the server reports.
    	return prvIRealTimeLogger.GetPurgeDriveUsedSpace(DriveNumber);
    }//return LoggerServer_PurgeDriveUsedSpace

    //return LoggerServer_PurgeDriveFreeSpace , use in this class and other
    public int pubGetPurgeDriveFreeSpace(int DriveNumber)
    {
    	return prvIRealTimeLogger.GetPurgeDriveFreeSpace(DriveNumber);
    }//return LoggerServer_PurgeDriveFreeSpace

    //return LoggerServer_LineUsedSpace , use in this class and other
    public int pubGetLineUsedSpace(int ChannelNumber,int LineNumber)
    {
    	return prvIRealTimeLogger.GetLineUsedSpace(ChannelNumber,LineNumber);
    }//return LoggerServer_LineUsedSpace

    //an action (to start the LoggerServer) , use in this class and other
    public void pubStartServer()
    {
    	// Starts the recording server. Start and Stop are forwarded directly, with no tracking
    	// here of whether the server is already running.
    	prvIRealTimeLogger.Start();	
    }//an action (to start the LoggerServer)

    //an action (to stop the LoggerServer) , use in this class and other
    public void pubStopServer()
    {
    	prvIRealTimeLogger.Stop();	
    }//an action (to stop the LoggerServer)

    //return LoggerServer_LinesNumber , use in this class and other
    public int pubGetLinesNumber(int parChannelNumber)
    {
    	// The channel number goes to the server unchanged.
    	return prvIRealTimeLogger.GetLinesNumber(parChannelNumber);
    }//return LoggerServer_LinesNumber

    //return LoggerServer_ChannelsNumber , use in this class and other
    public int pubGetChannelsNumber()
    {
    	return prvIRealTimeLogger.GetChannelsNumber();
    }//return LoggerServer_ChannelsNumber

    //return LoggerServer_DevicesNumber , use in this class and other
    public int pubGetDevicesNumber()
    {
    	return prvIRealTimeLogger.GetDevicesNumber();
    }//return LoggerServer_DevicesNumber

    //return LoggerServer_WholeLinesNumber , use in this class and other
    public int pubGetWholeLinesNumber()
    {
    	return prvIRealTimeLogger.GetWholeLinesNumber();
    }//return LoggerServer_WholeLinesNumber

    //return LoggerServer_VuLevelMin , use in this class and other
    public float pubGetVuLevelMin()
    {
        // The VU scale values below are read from the server on every call; nothing is cached
        // here.
        return prvIRealTimeLogger.GetVuLevelMin();
    }//return LoggerServer_VuLevelMin

    //return LoggerServer_VuLevelRange , use in this class and other
    public float pubGetVuLevelRange()
    {
        return prvIRealTimeLogger.GetVuLevelRange();
    }//return LoggerServer_VuLevelRange

    //return LoggerServer_GreenVuLevel , use in this class and other
    public float pubGetGreenVuLevel()
    {
        return prvIRealTimeLogger.GetGreenVuLevel();
    }//return LoggerServer_GreenVuLevel
    
    //return LoggerServer_YellowVuLevel , use in this class and other
    public float pubGetYellowVuLevel()
    {
        return prvIRealTimeLogger.GetYellowVuLevel();
    }//return LoggerServer_YellowVuLevel

    //return LoggerServer_VuLevelPrecision , use in this class and other
    public string pubGetVuLevelPrecision()
    {
        return prvIRealTimeLogger.GetVuLevelPrecision();
    }//return LoggerServer_VuLevelPrecision

    //return LoggerServer_AppVersion , use in this class and other
    public string pubGetAppVersion()
    {
        return prvIRealTimeLogger.GetAppVersion();
    }//return LoggerServer_AppVersion

    //return LoggerServer_CmpVersion , use in this class and other
    public string pubGetCmpVersion()
    {
        return prvIRealTimeLogger.GetCmpVersion();
    }//return LoggerServer_CmpVersion

    //return LoggerServer_DrvVersion , use in this class and other
    public string pubGetDrvVersion()
    {
        return prvIRealTimeLogger.GetDrvVersion();
    }//return LoggerServer_DrvVersion

    //return LoggerServer_FrmVersion , use in this class and other
    public string pubGetFrmVersion()
    {
        return prvIRealTimeLogger.GetFrmVersion();
    }//return LoggerServer_FrmVersion

    //return LoggerServer_HrdVersion , use in this class and other
    public string pubGetHrdVersion()
    {
        return prvIRealTimeLogger.GetHrdVersion();
    }//return LoggerServer_HrdVersion

    //return LoggerServer_LoggerModel , use in this class and other
    public string pubGetLoggerModel()
    {
        return prvIRealTimeLogger.GetLoggerModel();
    }//return LoggerServer_LoggerModel

    //return LoggerServer_LoggerState , use in this class and other
    public int pubGetLoggerState(int channelNumber)
    {
        // Returns the state for one channel, passed through as the server's int.
        return prvIRealTimeLogger.GetLoggerState(channelNumber);
    }//return LoggerServer_LoggerState

    #endregion
    #region LoggerPluginTypes.Events caller
    //an action (call when LoggerServer_LevelArray fire) , use in this class and other
    public void pubLevelArrayEventHandler(int parChannelNumber,object parLevelArray)
    {
        // With no subscribers the notification is dropped silently. The level array is handed on
        // as the same object, not copied or checked.
        if(levelArrayEvent!=null)
            levelArrayEvent?.Invoke(parChannelNumber,parLevelArray);
    }//an action (call when LoggerServer_LevelArray fire)

    //an action (call when LoggerServer_Level fire) , use in this class and other
    public void pubLevelEventHandler(int parChannelNumber,int parLineNumber,int parLevel,double parDBmLevel,int parEnableRecord)
    {	
    	// The args object is built only when someone listens, so with no subscribers a level
    	// notification costs nothing.
    	if(levelEvent!=null)
    	{
    		#region define Arg
    		LoggerPluginTypes.LevelEventArgs theEventArgs;
    		theEventArgs=new LoggerPluginTypes.LevelEventArgs();
    		theEventArgs.pubLevel=parLevel;
    		theEventArgs.pubDBmLevel=parDBmLevel;
    		theEventArgs.pubLineNumber=parLineNumber;
    		theEventArgs.pubChannelNumber=parChannelNumber;
    		theEventArgs.pubEnableRecord=parEnableRecord;
    		#endregion
    		
    		// Subscribers run synchronously on the caller's thread in the order they subscribed.
    		// An exception from one skips the rest and propagates back to whoever raised the
    		// notification.
    		levelEvent?.Invoke(theEventArgs);
    	}
    }//an action (call when LoggerServer_Level fire)
    
    //an action (call when LoggerServer_VoxMode fire) , use in this class and other
    public void pubVoxModeEventHandler(int parChannelNumber,int parLineNumber,string parVoxMode)
    {	
    	// No subscribers means the vox mode change is dropped and no args are allocated.
    	if(voxModeEvent!=null)
    	{
    		#region define Arg
    		LoggerPluginTypes.VoxModeEventArgs theEventArgs;
    		theEventArgs=new LoggerPluginTypes.VoxModeEventArgs();
    		theEventArgs.pubLineNumber=parLineNumber;
    		theEventArgs.pubChannelNumber=parChannelNumber;
    		theEventArgs.pubVoxMode=parVoxMode;
    		#endregion
    		
    		// Runs every voxModeEvent handler synchronously; a throwing handler stops later
    		// handlers and reaches the caller.
    		voxModeEvent?.Invoke(theEventArgs);
    	}
    }//an action (call when LoggerServer_VoxMode fire)
    
    //an action (call when LoggerServer_TrigerLevel fire) , use in this class and other
    public void pubTrigerLevelEventHandler(int parChannelNumber,int parLineNumber,int parTrigerLevel)
    {	
    	// No subscribers means the trigger level change is dropped.
    	if(trigerLevelEvent!=null)
    	{
    		#region define Arg
    		LoggerPluginTypes.TrigerLevelEventArgs theEventArgs;
    		theEventArgs=new LoggerPluginTypes.TrigerLevelEventArgs();
    		theEventArgs.pubTrigerLevel=parTrigerLevel;
    		theEventArgs.pubLineNumber=parLineNumber;
    		theEventArgs.pubChannelNumber=parChannelNumber;
    		#endregion
    		
    		// Handlers run synchronously in subscription order; exceptions propagate to the
    		// caller.
    		trigerLevelEvent?.Invoke(theEventArgs);
    	}
    }//an action (call when LoggerServer_TrigerLevel fire)
    
    //an action (call when LoggerServer_ChannelInfo fire) , use in this class and other
    public void pubChannelInfoEventHandler(int parChannelNumber,string parChannelInfo)
    {	
    	// No subscribers means the channel info change is dropped.
    	if(channelInfoEvent!=null)
    	{
    		#region define Arg
    		LoggerPluginTypes.ChannelInfoEventArgs theEventArgs;
    		theEventArgs=new LoggerPluginTypes.ChannelInfoEventArgs();
    		theEventArgs.pubChannelNumber=parChannelNumber;
    		theEventArgs.pubChannelInfo=parChannelInfo;
    		#endregion
    		
    		// Handlers run synchronously in subscription order; exceptions propagate to the
    		// caller.
    		channelInfoEvent?.Invoke(theEventArgs);
    	}
    }//an action (call when LoggerServer_ChannelInfo fire)
    
    //an action (call when LoggerServer_AllocatedSpace fire) , use in this class and other
    public void pubAllocatedSpaceEventHandler(int parChannelNumber,double parAllocatedSpace,sbyte parDiskLatter)
    {	
    	// No subscribers means the allocated space change is dropped.
    	if(allocatedSpaceEvent!=null)
    	{
    		#region define Arg
    		LoggerPluginTypes.AllocatedSpaceEventArgs theEventArgs;
    		theEventArgs=new LoggerPluginTypes.AllocatedSpaceEventArgs();
    		theEventArgs.pubChannelNumber=parChannelNumber;
    		theEventArgs.pubAllocatedSpace=parAllocatedSpace;
    		// The drive letter is passed through as the raw sbyte it arrived as, with no
    		// conversion to char.
    		theEventArgs.pubDiskLatter=parDiskLatter;
    		#endregion
    		
    		// Handlers run synchronously in subscription order; exceptions propagate to the
    		// caller.
    		allocatedSpaceEvent?.Invoke(theEventArgs);
    	}
    }//an action (call when LoggerServer_AllocatedSpace fire)
    
    //an action (call when LoggerServer_LocalPath fire) , use in this class and other
    public void pubLocalPathEventHandler(int parChannelNumber,string parLocalPath)
    {	
    	// No subscribers means the local path change is dropped.
    	if(localPathEvent!=null)
    	{
    		#region define Arg
    		LoggerPluginTypes.LocalPathEventArgs theEventArgs;
    		theEventArgs=new LoggerPluginTypes.LocalPathEventArgs();
    		theEventArgs.pubChannelNumber=parChannelNumber;
    		theEventArgs.pubLocalPath=parLocalPath;
    		#endregion
    		
    		// Handlers run synchronously in subscription order; exceptions propagate to the
    		// caller.
    		localPathEvent?.Invoke(theEventArgs);
    	}
    }//an action (call when LoggerServer_LocalPath fire)
    
    //an action (call when LoggerServer_LineName fire) , use in this class and other
    public void pubLineNameEventHandler(int parChannelNumber,int parLineNumber,string parLineName)
    {	
    	// No subscribers means the line name change is dropped.
    	if(lineNameEvent!=null)
    	{
    		#region define Arg
    		LoggerPluginTypes.LineNameEventArgs theEventArgs;
    		theEventArgs=new LoggerPluginTypes.LineNameEventArgs();
    		theEventArgs.pubChannelNumber=parChannelNumber;
    		theEventArgs.pubLineNumber=parLineNumber;
    		theEventArgs.pubLineName=parLineName;
    		#endregion
    		
    		// Handlers run synchronously in subscription order; exceptions propagate to the
    		// caller.
    		lineNameEvent?.Invoke(theEventArgs);
    	}
    }//an action (call when LoggerServer_LineName fire)
    
    #endregion
}
}
