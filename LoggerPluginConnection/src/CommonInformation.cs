/*
 * Gives plugins read access to logger server information through a remotable object, and each
 * method passes its arguments unchanged to the LoggerServerHandler singleton and returns its
 * result. Because the class derives from MarshalByRefObject, remoting clients hold a proxy, so
 * every call runs in the process hosting the object and reads that process's handler state.
 */
using System;


namespace LoggerPluginConnection
{

	//*****************************************************
	public class CommonInformation : MarshalByRefObject, LoggerPluginTypes.ICommon
	{
		/// <summary>
		/// The channel number is not range-checked here, so out-of-range values are left to the
		/// handler.
		/// </summary>
		public int pubGetLinesNumber(int parChannelNumber)
		{
			return LoggerServerHandler.Instance.pubGetLinesNumber(parChannelNumber);
		}
		public int pubGetChannelsNumber()
		{
			return LoggerServerHandler.Instance.pubGetChannelsNumber();
		}

		public int pubGetWholeLinesNumber()
		{
			return LoggerServerHandler.Instance.pubGetWholeLinesNumber();
		}
		public float pubGetVuLevelMin()
		{
			return LoggerServerHandler.Instance.pubGetVuLevelMin();
		}
		public float pubGetVuLevelRange()
		{
			return LoggerServerHandler.Instance.pubGetVuLevelRange();
		}
		public float pubGetGreenVuLevel()
		{
			return LoggerServerHandler.Instance.pubGetGreenVuLevel();
		}
		public float pubGetYellowVuLevel()
		{
			return LoggerServerHandler.Instance.pubGetYellowVuLevel();
		}
		public string pubGetVuLevelPrecision()
		{
			return LoggerServerHandler.Instance.pubGetVuLevelPrecision();
		}
		public string pubGetAppVersion()
		{
			return LoggerServerHandler.Instance.pubGetAppVersion();
		}
		public string pubGetCmpVersion()
		{
			return LoggerServerHandler.Instance.pubGetCmpVersion();
		}
		public string pubGetDrvVersion()
		{
			return LoggerServerHandler.Instance.pubGetDrvVersion();
		}
		public string pubGetFrmVersion()
		{
			return LoggerServerHandler.Instance.pubGetFrmVersion();
		}
		public string pubGetHrdVersion()
		{
			return LoggerServerHandler.Instance.pubGetHrdVersion();
		}
		public string pubGetLoggerModel()
		{
			return LoggerServerHandler.Instance.pubGetLoggerModel();
		}
		/// <summary>
		/// The state code is returned as a raw int; the connection class reads codes 1–4, 10, 17
		/// and 18 as distinct cases.
		/// </summary>
		public int pubGetLoggerState(int channelNumber)
		{
			return LoggerServerHandler.Instance.pubGetLoggerState(channelNumber);
		}
		public int pubGetDevicesNumber()
		{
			return LoggerServerHandler.Instance.pubGetDevicesNumber();
		}
	}
}
