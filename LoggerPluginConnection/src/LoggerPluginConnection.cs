/*
 * Connects a plugin to a logger server over .NET remoting. After the plugin is attached,
 * connecting gets proxies for the server's information and level-reflection objects, hands them to
 * the plugin, and makes one call so that a dead server shows up at once. While the plugin has an
 * event sink and is visible, its handlers are subscribed to the reflection events and server
 * monitoring runs. Hiding or disconnecting unsubscribes them. The status-bar and service-state
 * polls read through the same proxies, and the state poll also asks the plugin to validate.
 */
using System;
using Common;
using LoggerPluginTypes;

namespace LoggerPluginConnection
{
	//*****************************************************
	public class LoggerPluginConnection : IConnection
	{
		/// <summary>
		/// Stays null when the plugin supplies no event sink; every event hookup and replay is then
		/// skipped.
		/// </summary>
		private IReflectionEvent prvILoggerEvent=null;
		private ILoggerPluginControl prvILoggerPluginControl=null;
		private LineLevelReflection reflection=null;
		private CommonInformation LoggerInformation=null;
		private StatusBarEventArgs prvStatusBarEventArgs= new StatusBarEventArgs();
		/// <summary>
		/// Tracks whether handlers are subscribed, so set and reset each act at most once per
		/// cycle.
		/// </summary>
		private bool prvEventsWasSet=false;
		/// <summary>
		/// Last state read by the service poll; -1 until the first read, and used only to decide
		/// when to trace.
		/// </summary>
		private int prvLoggerState=-1;

		public StatusBarEventArgs pubGetStatusBarArgs()
		{
			string locStatusStr="";
			if (LoggerInformation!=null)
			{
				int locChannelsNumber=LoggerInformation.pubGetDevicesNumber();
				// Stops one channel short so the last entry is added without a trailing separator:
				// 3 devices give "a; b; c".
				for(int i=0;i<locChannelsNumber-1;i++)
				{
					locStatusStr+=reflection.pubGetChannelInfo(i)+"; ";
				}
				if(locChannelsNumber!=0)
				{
					locStatusStr+=reflection.pubGetChannelInfo(locChannelsNumber-1);
				}
			}

			// Compared before being overwritten so that only status changes are traced.
			if(prvStatusBarEventArgs.pubString!=locStatusStr)
				System.Diagnostics.Trace.WriteLine("New status: " + locStatusStr 
					+"Current Logger state: " + prvLoggerState.ToString());
			prvStatusBarEventArgs.pubColor=0;
			prvStatusBarEventArgs.pubString=locStatusStr;

			// The same instance is mutated and returned on every call.
			return prvStatusBarEventArgs;
		}
		//------------------------------------------
		public void pubAttachToPlugin(IPlugin parILoggerControl)
		{
			// Throws InvalidCastException if the plugin does not implement ILoggerPluginControl;
			// this must run before connecting, which calls the control.
			this.prvILoggerPluginControl=(ILoggerPluginControl)parILoggerControl;
			prvILoggerEvent=prvILoggerPluginControl.pubGetIReflectionEventInterface();
		}
		//-----------------------------------------
		public void pubDetachFromPlugin()
		{
			prvILoggerPluginControl=null;
			prvILoggerEvent=null;
		}
		//-----------------------------------------
		public void pubConnectToLoggerServer(string parURI)
		{
			//create remoting object instances of DRI service
			LoggerInformation=(CommonInformation)Activator.GetObject(typeof(CommonInformation),
				parURI+"/BraneNo/CommonInformation");
			// The reflection proxy is created for every plugin, as the status bar reads the channel
			// information through it; events are only set on it when the plugin supplied a sink.
			reflection=(LineLevelReflection)Activator.GetObject(typeof(LineLevelReflection),
				parURI+"/BraneNo/LineLevelReflection");
			//Set output objects:	
			prvILoggerPluginControl.pubSetCommonInterface(LoggerInformation);
			if (prvILoggerEvent!=null)
				prvILoggerPluginControl.pubSetReflectionControlInterface(reflection);

			//if plugin visible is true then
			//the following will initialise events
			//so this occurs only if the plugin dialog is displayed
			if(prvILoggerEvent!=null)
				prvSetLoggerEvents();

			//try to connect
			LoggerInformation.pubGetChannelsNumber();
		}
		//-----------------------------------------
		private void prvSetLoggerEvents()
		{
			//reset Logger Events - no double event occurance
			prvResetLoggerEvents();
			// The reset above always clears the flag, so this block always resubscribes and
			// restarts monitoring.
			if(!prvEventsWasSet)
			{
				//set new Logger Events
				reflection.dlgLevel+=new dlgLevelEvent(prvILoggerEvent.pubLevelEvent);
				reflection.dlgLevelArray+=new dlgLevelArrayEvent(prvILoggerEvent.pubLevelArrayEvent);
				reflection.dlgTrigerLevel+=new dlgTrigerLevelEvent(prvILoggerEvent.pubTrigerLevelEvent);
				reflection.dlgVoxMode+=new dlgVoxModeEvent(prvILoggerEvent.pubVoxModeEvent);
				reflection.dlgChannelInfo+=new dlgChannelInfoEvent(prvILoggerEvent.pubChannelInfoEvent);
				reflection.dlgAllocatedSpace+=new dlgAllocatedSpaceEvent(prvILoggerEvent.pubAllocatedSpaceEvent);
				reflection.dlgLocalPath+=new dlgLocalPathEvent(prvILoggerEvent.pubLocalPathEvent);
				reflection.dlgLineName+=new dlgLineNameEvent(prvILoggerEvent.pubLineNameEvent);

				//Start Monitoring Process in Logger server:
				reflection.pubStartMonitoring();
				prvEventsWasSet=true;
			}
		}
		//-----------------------------------------
		private void prvResetLoggerEvents()
		{
			// Removing freshly created delegates works because delegate equality compares target
			// and method, not instance.
			if(prvEventsWasSet)
			{
				//Stop Monitoring Process in Logger server:
				reflection.pubStopMonitoring();
				//reset Logger Events
				reflection.dlgLevel-=new dlgLevelEvent(prvILoggerEvent.pubLevelEvent);
				reflection.dlgLevelArray-=new dlgLevelArrayEvent(prvILoggerEvent.pubLevelArrayEvent);
				reflection.dlgTrigerLevel-=new dlgTrigerLevelEvent(prvILoggerEvent.pubTrigerLevelEvent);
				reflection.dlgVoxMode-=new dlgVoxModeEvent(prvILoggerEvent.pubVoxModeEvent);
				reflection.dlgChannelInfo-=new dlgChannelInfoEvent(prvILoggerEvent.pubChannelInfoEvent);
				reflection.dlgAllocatedSpace-=new dlgAllocatedSpaceEvent(prvILoggerEvent.pubAllocatedSpaceEvent);
				reflection.dlgLocalPath-=new dlgLocalPathEvent(prvILoggerEvent.pubLocalPathEvent);
				reflection.dlgLineName-=new dlgLineNameEvent(prvILoggerEvent.pubLineNameEvent);
				prvEventsWasSet=false;
			}
		}

		//-----------------------------------------
		public void pubDisconnectFromLoggerServer()
		{
			// The proxies are left in place, so the connection check and the polls still reach the
			// server after a disconnect.
			prvILoggerPluginControl.pubSetCommonInterface(null);

			if (prvILoggerEvent!=null)
				prvResetLoggerEvents();
		}
		//-----------------------------------------
		public bool pubCheckConnection()
		{

			//Check connection with server
			try
			{
				// Any exception, not only a network failure, is reported as a lost connection.
				LoggerInformation.pubGetChannelsNumber();
			}
			catch
			{					
				return false;
			}

			return true;
		}
		//-----------------------------------------
		public string pubGetDefaultPort()
		{

			// Default port offered for the server URI.
			return "8087";

		}
		//-----------------------------------------
		public void pubPluginVisibleChanged(bool parVisible)
		{
			// Without an event sink, visibility changes have no effect.
			if (prvILoggerEvent != null)
			{
				//if plugin is displayed set events:
				if(parVisible)
				{
					prvSetLoggerEvents();

					// IMPORTANT! When we do not use Event provided by reflection,
					// in addition no use of IdleLoggerTest function (which also 
					// calls events), we use pubLoggerEvent to initiate
					// this events by hand.
					int locChannelsNumber=LoggerInformation.pubGetChannelsNumber();
					// Replays the current values of each line to the sink, so the plugin can
					// display the state without waiting for server events.
					for(int i=0;i<locChannelsNumber;i++)
					{
						int locLinesNumber=LoggerInformation.pubGetLinesNumber(i);
						for(int j=0;j<locLinesNumber;j++)
						{
							LevelEventArgs locLevelEventArg = 
								new LevelEventArgs(i,j,reflection);
							prvILoggerEvent.pubLevelEvent(locLevelEventArg);

							TrigerLevelEventArgs locTrigerLevelEventArgs = 
								new TrigerLevelEventArgs(i,j,reflection);
							prvILoggerEvent.pubTrigerLevelEvent(locTrigerLevelEventArgs);

							VoxModeEventArgs locVoxModeEventArgs = 
								new VoxModeEventArgs(i,j,reflection);
							prvILoggerEvent.pubVoxModeEvent(locVoxModeEventArgs);

							LineNameEventArgs locLineNameEventArgs = 
								new LineNameEventArgs(i,j,reflection);
							prvILoggerEvent.pubLineNameEvent(locLineNameEventArgs);
						}
					}

					// Channel info and local path are replayed only for index 0.
					ChannelInfoEventArgs locChInfoEventArgs = 
						new ChannelInfoEventArgs(0,reflection);
					prvILoggerEvent.pubChannelInfoEvent(locChInfoEventArgs);

					LocalPathEventArgs locLpthEventArgs = 
						new LocalPathEventArgs(0,reflection);
					prvILoggerEvent.pubLocalPathEvent(locLpthEventArgs);
				}
				//if plugin is not displayed reset events 	
				else
				{
					prvResetLoggerEvents();
				}
			}
		}
		//---------------------------------------------------------
		public int pubGetServiceState()
		{
			// Returns -1 when not connected, on a socket error, when there are no channels, or
			// when every channel is in a continuing state.
			if(LoggerInformation!=null)
			{
				try
				{
					int locChannelsNumber=LoggerInformation.pubGetChannelsNumber();

					for(int locChannel=0;locChannel<locChannelsNumber;locChannel++)
					{
						int locState=LoggerInformation.pubGetLoggerState(locChannel);
						if(prvLoggerState!=locState)
							System.Diagnostics.Trace.WriteLine("New State: " + locState.ToString()
								+" Logger #" + locChannel.ToString()
								+" Current Status: " + prvStatusBarEventArgs.pubString);

						// Shared by all channels, so with several channels a trace is written
						// whenever adjacent channels differ.
						prvLoggerState=locState;

						// States 1–4, 17 and 18 validate and go on to the next channel. State 10
						// validates and returns 0. Any other state returns 1 at once. For example,
						// states 2 then 5 validate once and return 1.
						switch (locState)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 17:
							case 18:
								if(prvILoggerPluginControl!= null)
								{
									prvILoggerPluginControl.pubValidate();
								}
								break;
							
							case 10:
								if(prvILoggerPluginControl!= null)
								{
									prvILoggerPluginControl.pubValidate();
								}
								return 0;

							default:
								return 1;

						}
					}
				}
				catch(System.Net.Sockets.SocketException)
				{
				}
			}

			return -1;
		}
		//---------------------------------------------------------
		public string pubGetServiceName()
		{

			// Must match the path segment used in the remoting URIs built on connect.
			return "BraneNo";
		}
		//---------------------------------------------------------
	}

}
