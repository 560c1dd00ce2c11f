/*
 * Holds one process-wide PurgeInstance, passes queries to it and turns its events, which carry
 * plain arguments, into events that carry typed args objects. The constructor subscribes the five
 * translating handlers to the instance; pubStart and pubStop start and stop its scanning, and
 * events arrive only while it runs. Each handler builds its args object only when it has a
 * subscriber and discards any exception from the subscribers.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using PurgePluginTypes;
using PurgeServer;

namespace PurgePluginConnection
{
	public class RemotePurgeServer
	{
		/// <summary>
		/// volatile makes the lock-free first check in Instance see either null or a fully
		/// constructed object, never a partly built one.
		/// </summary>
		private static volatile RemotePurgeServer instance;
		static private object  syncRoot = new Object();

		//
		// Fields
		//
		private PurgeServer.IPurgeInstance  prvIPurgeInstance;

		public RemotePurgeServer()
		{
			// The handlers attached here stay for the object's whole lifetime and are never
			// removed.
			prvIPurgeInstance = new PurgeServer.PurgeInstance();
			prvIPurgeInstance.Purge             += pubPurgeEventHandler;
			prvIPurgeInstance.PurgeLine         += pubPurgeLineEventHandler;
			prvIPurgeInstance.PurgeDrive        += pubPurgeDriveEventHandler;
			prvIPurgeInstance.PurgeDrivesNumber += pubPurgeDrivesNumberEventHandler;
			prvIPurgeInstance.PurgeLinesNumber  += pubPurgeLinesNumberEventHandler;
		}
		//
		// Properties
		//
		public static RemotePurgeServer Instance
		{
			get
			{
				// Double-checked locking: after the first creation the getter returns without
				// locking, and the inner check stops two threads that both saw null from building
				// two objects.
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null) 
							instance = new RemotePurgeServer();
					}
				}
				return instance;
			}
		}
		//
		// Events
		//
        public event dlgPurgeEvent              dlgPurge;
		public event dlgPurgeLineEvent          dlgPurgeLine;
		public event dlgPurgeDriveEvent         dlgPurgeDrive;
		public event dlgPurgeDrivesNumberEvent  dlgPurgeDrivesNumber;
		public event dlgPurgeLinesNumberEvent   dlgPurgeLinesNumber;
		//
		// Methods
		//
		public int  pubGetPurgeLinesNumber()
		{
            // PurgeInstance counts the Lines values of the numbered Device sections in Logger.ini,
            // numbering lines from 0 across all devices.
            return prvIPurgeInstance.GetPurgeLinesNumber();
		}
		public int  pubGetPurgeDrivesNumber()
		{
			// PurgeInstance reports a single drive, so DriveNumber 0 is the only index the queries
			// below accept; any other index throws from its array lookup.
			return this.prvIPurgeInstance.GetPurgeDrivesNumber();
		}
		public string  pubGetPurgeDriveName(int DriveNumber)
		{
            return this.prvIPurgeInstance.GetPurgeDriveName(DriveNumber);
		}
		public int  pubGetPurgeDriveUsedSpace(int DriveNumber)
		{
            return this.prvIPurgeInstance.GetPurgeDriveUsedSpace(DriveNumber);
		}
		public int  pubGetPurgeDriveFreeSpace(int DriveNumber)
		{
            return this.prvIPurgeInstance.GetPurgeDriveFreeSpace(DriveNumber);
		}
		public int  pubGetPurgeDriveSize(int DriveNumber)
		{
            return this.prvIPurgeInstance.GetPurgeDriveSize(DriveNumber);
		}
		public int  pubGetLineUsedSpace(int ChannelNumber, int LineNumber)
		{
            return this.prvIPurgeInstance.GetLineUsedSpace(ChannelNumber, LineNumber);
		}
		public string  pubGetLineStoragePathSettingName(int ChannelNumber, int LineNumber)
		{
            return this.prvIPurgeInstance.GetLineStoragePathSettingName(ChannelNumber, LineNumber);
		}
		public int  pubGetLineAllocSpace(int ChannelNumber, int LineNumber)
		{
            return this.prvIPurgeInstance.GetLineAllocSpace(ChannelNumber, LineNumber);
		}

        public string pubGetStoragePath(int DriveNumber)
        {
            return this.prvIPurgeInstance.GetStoragePath(DriveNumber);
        }
        public string pubGetStoragePathSettingName(int DriveNumber)
        {
            return this.prvIPurgeInstance.GetStoragePathSettingName(DriveNumber);
        }
        public int pubGetAllocSpace(int DriveNumber)
        {
            return this.prvIPurgeInstance.GetAllocSpace(DriveNumber);
        }
        public int pubGetMinDriveFreeSpace(int DriveNumber)
        {
            return this.prvIPurgeInstance.GetMinDriveFreeSpace(DriveNumber);
        }

		/// <summary>
		/// PurgeInstance scans at once and then every second on a timer thread, so the handlers
		/// below run on that thread.
		/// </summary>
		public void  pubStart()
		{
            prvIPurgeInstance.Start();
		}

		public void  pubStop()
		{
            // Disposes the scan timer, and a scan already waiting on the lock returns without
            // work.
            prvIPurgeInstance.Stop();
		}

        /// <summary>
        /// Sizes arrive in whole megabytes, rounded down: 1,572,864,000 bytes / 1,048,576 = 1500. A
        /// subscriber's exception is discarded so it never reaches the scan, but subscribers after
        /// it in the invocation list miss this event.
        /// </summary>
        public void pubPurgeLineEventHandler(int parChannelNumber, int parLineNumber, int parUsedDiskSpace)
        {
            if (dlgPurgeLine != null)
            {
                PurgeLineEventArgs locEvent = new PurgeLineEventArgs();
                locEvent.pubChannelNumber = parChannelNumber;
                locEvent.pubLineNumber    = parLineNumber;
                locEvent.pubUsedDiskSpace = parUsedDiskSpace;
                try
                {
                    dlgPurgeLine.Invoke(locEvent);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Raised when a drive's used or free megabytes change; parDrive is the drive's root name.
        /// </summary>
        public void pubPurgeDriveEventHandler(string parDrive, int parChannelNumber, int parUsedDiskSpace, int parFreeDiskSpace)
        {
            if (dlgPurgeDrive != null)
            {
                PurgeDriveEventArgs locEvent = new PurgeDriveEventArgs();
                locEvent.pubDrive         = parDrive;
                locEvent.pubFreeDiskSpace = parFreeDiskSpace;
                locEvent.pubChannelNumber = parChannelNumber;
                locEvent.pubUsedDiskSpace = parUsedDiskSpace;
                try
                {
                    dlgPurgeDrive.Invoke(locEvent);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 0 maps to false and any other value to true. The scan raises 1 before it deletes a batch
        /// of recordings and 0 after, so subscribers see true and then false around each purge.
        /// </summary>
        public void pubPurgeEventHandler(int parPurge)
        {
            if (dlgPurge != null)
            {
                PurgeEventArgs locEvent = new PurgeEventArgs();
                if (parPurge == 0) locEvent.pubPurge = false;
                else               locEvent.pubPurge = true;
                try
                {
                    dlgPurge.Invoke(locEvent);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Raised on the first scan and whenever the drive count differs from the last value
        /// reported.
        /// </summary>
        public void pubPurgeDrivesNumberEventHandler(int parPurgeDrivesNumber)
        {
            if (dlgPurgeDrivesNumber != null)
            {
                PurgeDrivesNumberEventArgs locEvent = new PurgeDrivesNumberEventArgs();
                locEvent.pubPurgeDrivesNumber = parPurgeDrivesNumber;
                try
                {
                    dlgPurgeDrivesNumber.Invoke(locEvent);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Raised on the first scan and whenever the summed line count changes.
        /// </summary>
        public void pubPurgeLinesNumberEventHandler(int parPurgeLinesNumber)
        {
            if (dlgPurgeLinesNumber != null)
            {
                PurgeLinesNumberEventArgs locEvent = new PurgeLinesNumberEventArgs();
                locEvent.pubPurgeLinesNumber = parPurgeLinesNumber;
                try
                {
                    dlgPurgeLinesNumber.Invoke(locEvent);
                }
                catch (Exception)
                {
                }
            }
        }

	}
}
