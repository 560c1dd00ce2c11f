/*
 * Exposes the shared event log to remote clients as a MarshalByRefObject, both as on-demand entry
 * lists and as live notifications. It reads entries from EventServer.WELLAVEXLog and state from
 * the static EventServerHandler instance, so both must exist before any call. pubStartMonitoring
 * hooks prvMessageEvent into the handler, which then passes each new entry through the scheduler
 * to every remote subscriber. The two index-based queries move the handler's pubPrevIndex to the
 * last entry they read, and pubGetCurrentIndex reports that value.
 */
using System;
using System.Collections;
using System.Diagnostics;

using EventPluginTypes;

using CSharpUtils;


namespace EventPluginConnection {
    public class LoggerEventLog : MarshalByRefObject, 
                ILoggerEventLog {

        // event 
        public event MessageEventDelegate pubMessageEventDelegate;

        /// <summary>
        /// Each subscriber is scheduled separately with the entry; the third argument, when called,
        /// removes that subscriber from the event.
        /// </summary>
        private void prvMessageEvent(EventLogEntryInfo parEvent) {
            MessageEventDelegate locHandler = pubMessageEventDelegate;
            if (locHandler != null)
                scheduler.schedule(locHandler.GetInvocationList(),
                               call => ((MessageEventDelegate)call)(parEvent),
                                       (call) => pubMessageEventDelegate -= ((MessageEventDelegate)call)
                               );
        }

        public bool pubGetEventConnectionStatus() {
            return EventServerHandler.pubEventServerHandler.pubConnectionStatus;
        }

        // start Event processing
        public void pubStartMonitoring() {
            scheduler.start();
            EventServerHandler.pubEventServerHandler.pubMessageEventDelegate += prvMessageEvent;
            // The flag is reset because an earlier failed delivery in EventServerHandler leaves it
            // false and blocks all forwarding.
            EventServerHandler.pubEventServerHandler.pubConnectionStatus = true;
        }

        public void pubStopMonitoring() {
            // Unsubscribing before stopping means no new entry is handed to a stopped scheduler.
            EventServerHandler.pubEventServerHandler.pubMessageEventDelegate -= prvMessageEvent;
            scheduler.stop();
        }

        
        public int pubGetSourcesNumber() {
            return EventServer.WELLAVEXLog.pubWELLAVEXLog.pubSourceNames.Count;
        }

        public string pubGetSourceName(int parSourceIndex) {
            // An index outside 0 to pubGetSourcesNumber() - 1 throws ArgumentOutOfRangeException.
            return (string)EventServer.WELLAVEXLog.pubWELLAVEXLog.pubSourceNames[parSourceIndex];
        }             

        public int pubGetCurrentIndex() {
            return EventServerHandler.pubEventServerHandler.pubPrevIndex;
        }


        // return ArrayList of EventLogEntryInfo following the Event with Index = parIndex 
        public ArrayList pubGetEventLogArrayStartingFrom(int parIndex) {
            // Example: five entries with indices 10 to 14 and parIndex 12 stop the search at
            // position 2, so entries 13 and 14 are returned and pubPrevIndex becomes 14. If
            // parIndex is absent the search ends at -1, the increment makes it 0, and the whole
            // log is returned; an empty log returns null rather than an empty list.
            EventLogEntryCollection locColl = EventServer.WELLAVEXLog.pubWELLAVEXLog.pubEventLog.Entries;
            ArrayList locArr = null;
            int locCount = locColl.Count;
            int locCurrEvntIndx = EventServerHandler.pubEventServerHandler.pubPrevIndex;
            
            
            if (locCount != 0) {
                locArr = new ArrayList();
                int i = locCount - 1;
                
                // find the record with Index = parIndex, searching from the end of locColl
                for (; i >= 0 && locColl[i].Index != parIndex; i--)
                    ;

                // go to the next record of log
                i++;     
                
                while (i < locCount)
                {
                    EventLogEntryInfo locEvntItem;
                    try
                    {
                        locEvntItem = new EventLogEntryInfo(locColl[i]);
                        locCurrEvntIndx = locEvntItem.pubIndex;
                    }
                    catch
                    {
                        // A failed read ends the walk, returning the entries gathered so far with
                        // pubPrevIndex at the last one read.
                        break;
                    } 
                    locArr.Add(locEvntItem);

                    i++;
                }
            }
            // Starts from the current value, so pubPrevIndex is left unchanged for an empty log or
            // an empty tail.
            EventServerHandler.pubEventServerHandler.pubPrevIndex = locCurrEvntIndx;
            return locArr;
        }


        // return ArrayList of EventLogEntryInfo with MaxEventNumber ellements
        public ArrayList pubGetEventLogArray(int parMaxEventNumber) {
            ArrayList locArr = new ArrayList();
            EventLogEntryCollection locColl = EventServer.WELLAVEXLog.pubWELLAVEXLog.pubEventLog.Entries;
            int locCount = locColl.Count;
            int i = 0;
            int locCurrEvntIndx = EventServerHandler.pubEventServerHandler.pubPrevIndex;

            // Example: 100 entries with parMaxEventNumber 30 start at position 70 and return the
            // last 30; a limit of 0 or less starts at or past locCount and returns an empty list.
            if (locCount > parMaxEventNumber)
                i = locCount - parMaxEventNumber;

            while (i < locCount) {
                EventLogEntryInfo locEvntItem;
                try {
                    locEvntItem = new EventLogEntryInfo(locColl[i]);
                    locCurrEvntIndx = locEvntItem.pubIndex;
                }
                catch (Exception) {
                    break;  //if an Exception occurs then break while.
                }
                locArr.Add(locEvntItem);

                i++;
            }
            EventServerHandler.pubEventServerHandler.pubPrevIndex = locCurrEvntIndx;
            return locArr;
        }

        public ArrayList pubGetEventLogFilteredByTimeArray(DateTime parBegin, DateTime parEnd) {
            ArrayList locArr = new ArrayList();
            EventLogEntryCollection locColl = EventServer.WELLAVEXLog.pubWELLAVEXLog.pubEventLog.Entries;
            int locCount = locColl.Count;
            int i = 0;
            
            // Only entries from parBegin to parEnd are returned; there is no catch, so a failed
            // read is thrown to the caller.
            while (i < locCount) {
                EventLogEntryInfo locEvntItem = new EventLogEntryInfo(locColl[i]);
                // Both bounds are inclusive, so a parBegin later than parEnd yields an empty list;
                // this query leaves pubPrevIndex unchanged.
                if (locEvntItem.pubTime >= parBegin && locEvntItem.pubTime <= parEnd)
                    locArr.Add(locEvntItem);
                i++;
            }
            return locArr;
            
        }


        //-------------------------------------------------------
        // declarations
        //-------------------------------------------------------
        private ICallbackScheduler scheduler = CSharpUtils.CallbackSchedulerFactory.createDefault();
    }
}
