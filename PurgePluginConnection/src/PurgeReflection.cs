/*
 * Runs as a remoting object in the server process, forwards every query to the RemotePurgeServer
 * singleton and relays that singleton's events to its own subscribers. pubStartMonitoring starts
 * the callback scheduler and then subscribes the five relay handlers to the singleton;
 * pubStopMonitoring removes them and then stops the scheduler, so the scheduler is running
 * whenever events can arrive. Each relay handler takes a snapshot of its event and passes the
 * invocation list to the scheduler with two callbacks: one that calls a subscriber with the event
 * args, and one that removes that subscriber from the event.
 */
using System;
using System.Runtime.Remoting;
using PurgePluginTypes;
using CSharpUtils;

namespace PurgePluginConnection
{
    public class PurgeReflection : MarshalByRefObject, IPurgeEvent, IPurgeControl
    {
        #region IPurgeControl Members
        /// <summary>
        /// Created together with the object; it is started and stopped only by pubStartMonitoring
        /// and pubStopMonitoring.
        /// </summary>
        private ICallbackScheduler scheduler = CallbackSchedulerFactory.createDefault();

        //
        // Events
        //
        public event dlgPurgeEvent             dlgPurge;
        public event dlgPurgeLineEvent         dlgPurgeLine;
        public event dlgPurgeDriveEvent        dlgPurgeDrive;
        public event dlgPurgeDrivesNumberEvent dlgPurgeDrivesNumber;
        public event dlgPurgeLinesNumberEvent  dlgPurgeLinesNumber;

        public void pubPurgeEvent(PurgeEventArgs locEvent)
        {
            // Copying the event to a local keeps it from turning null between the check and
            // GetInvocationList if the last subscriber leaves concurrently.
            dlgPurgeEvent locHandler = dlgPurge;
            if (locHandler != null)
                scheduler.schedule(locHandler.GetInvocationList(),
                    delegate(Delegate call) { ((dlgPurgeEvent)call)(locEvent); },
                    delegate(Delegate call) { dlgPurge -= (dlgPurgeEvent)call; });
        }
        public void pubPurgeLineEvent(PurgeLineEventArgs locEvent)
        {
            // Same snapshot and scheduling as pubPurgeEvent, for per-line used-space updates.
            dlgPurgeLineEvent locHandler = dlgPurgeLine;
            if (locHandler != null)
                scheduler.schedule(locHandler.GetInvocationList(),
                    delegate(Delegate call) { ((dlgPurgeLineEvent)call)(locEvent); },
                    delegate(Delegate call) { dlgPurgeLine -= (dlgPurgeLineEvent)call; });
        }
        public void pubPurgeDriveEvent(PurgeDriveEventArgs locEvent)
        {
            // Same pattern, for per-drive used and free space updates.
            dlgPurgeDriveEvent locHandler = dlgPurgeDrive;
            if (locHandler != null)
                scheduler.schedule(locHandler.GetInvocationList(),
                    delegate(Delegate call) { ((dlgPurgeDriveEvent)call)(locEvent); },
                    delegate(Delegate call) { dlgPurgeDrive -= (dlgPurgeDriveEvent)call; });
        }
        public void pubPurgeDrivesNumberEvent(PurgeDrivesNumberEventArgs locEvent)
        {
            // Same pattern, for changes in the number of drives.
            dlgPurgeDrivesNumberEvent locHandler = dlgPurgeDrivesNumber;
            if (locHandler != null)
                scheduler.schedule(locHandler.GetInvocationList(),
                    delegate(Delegate call) { ((dlgPurgeDrivesNumberEvent)call)(locEvent); },
                    delegate(Delegate call) { dlgPurgeDrivesNumber -= (dlgPurgeDrivesNumberEvent)call; });
        }
        public void pubPurgeLinesNumberEvent(PurgeLinesNumberEventArgs locEvent)
        {
            // Same pattern, for changes in the number of lines.
            dlgPurgeLinesNumberEvent locHandler = dlgPurgeLinesNumber;
            if (locHandler != null)
                scheduler.schedule(locHandler.GetInvocationList(),
                    delegate(Delegate call) { ((dlgPurgeLinesNumberEvent)call)(locEvent); },
                    delegate(Delegate call) { dlgPurgeLinesNumber -= (dlgPurgeLinesNumberEvent)call; });
        }
        public void pubStartMonitoring()
        {
            // The scheduler starts before the subscriptions, so an event raised at once finds it
            // running. The first use of Instance creates the singleton and its purge instance.
            scheduler.start();
            RemotePurgeServer.Instance.dlgPurge             += pubPurgeEvent;
            RemotePurgeServer.Instance.dlgPurgeLine         += pubPurgeLineEvent;
            RemotePurgeServer.Instance.dlgPurgeDrive        += pubPurgeDriveEvent;
            RemotePurgeServer.Instance.dlgPurgeDrivesNumber += pubPurgeDrivesNumberEvent;
            RemotePurgeServer.Instance.dlgPurgeLinesNumber  += pubPurgeLinesNumberEvent;
        }
        public void pubStopMonitoring()
        {
                // Unsubscribing first means no handler can hand work to the scheduler after it
                // stops.
                RemotePurgeServer.Instance.dlgPurge             -= pubPurgeEvent;
                RemotePurgeServer.Instance.dlgPurgeLine         -= pubPurgeLineEvent;
                RemotePurgeServer.Instance.dlgPurgeDrive        -= pubPurgeDriveEvent;
                RemotePurgeServer.Instance.dlgPurgeDrivesNumber -= pubPurgeDrivesNumberEvent;
                RemotePurgeServer.Instance.dlgPurgeLinesNumber  -= pubPurgeLinesNumberEvent;
                scheduler.stop();
        }
        /// <summary>
        /// This query and the ones below run in the server process and pass their arguments
        /// unchanged to the singleton. Drive and channel numbers are indexes starting at 0.
        /// </summary>
        public string pubGetGetPurgeDriveName(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetPurgeDriveName(DriveNumber);
        }
        public int    pubGetPurgeDriveUsedSpace(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetPurgeDriveUsedSpace(DriveNumber);
        }
        public int    pubGetPurgeDriveFreeSpace(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetPurgeDriveFreeSpace(DriveNumber);
        }
        public int    pubGetPurgeDriveSize(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetPurgeDriveSize(DriveNumber);
        }
        public int    pubGetLineUsedSpace(int ChannelNumber, int LineNumber)
        {
            return RemotePurgeServer.Instance.pubGetLineUsedSpace(ChannelNumber, LineNumber);
        }
        public string pubGetLineStoragePathSettingName(int ChannelNumber, int LineNumber)
        {
            return RemotePurgeServer.Instance.pubGetLineStoragePathSettingName(ChannelNumber, LineNumber);
        }
        public int    pubGetLineAllocSpace(int ChannelNumber, int LineNumber)
        {
            return RemotePurgeServer.Instance.pubGetLineAllocSpace(ChannelNumber, LineNumber);
        }
        /// <summary>
        /// The connection probe calls this one, so any failure here makes the client report the
        /// connection as lost.
        /// </summary>
        public int    pubGetPurgeLinesNumber()
        {
            return RemotePurgeServer.Instance.pubGetPurgeLinesNumber();
        }
        public int    pubGetPurgeDrivesNumber()
        {
            return RemotePurgeServer.Instance.pubGetPurgeDrivesNumber();
        }
        public string pubGetStoragePath(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetStoragePath(DriveNumber);
        }
        public string pubGetStoragePathSettingName(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetStoragePathSettingName(DriveNumber);
        }
        public int pubGetAllocSpace(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetAllocSpace(DriveNumber);
        }
        public int pubGetMinDriveFreeSpace(int DriveNumber)
        {
            return RemotePurgeServer.Instance.pubGetMinDriveFreeSpace(DriveNumber);
        }
        #endregion
    }
}
