/*
 * Forwards each entry written to the shared event log to subscribers of pubMessageEventDelegate.
 * The constructor stores itself in the static pubEventServerHandler, which LoggerEventLog reads,
 * so an instance must be built before those calls.
 */
using System;
using System.Collections;   // ArrayList
using System.Runtime.Remoting;
using System.Diagnostics;

using EventPluginTypes;

namespace EventPluginConnection {
    public class EventServerHandler {
        public static EventServerHandler pubEventServerHandler;

        // event 
        public event MessageEventDelegate pubMessageEventDelegate;

        public bool pubConnectionStatus = true;

        public int pubPrevIndex = 0;

        public EventServerHandler() {
            pubEventServerHandler = this;

            // Constructing the log sets EventServer.WELLAVEXLog.pubWELLAVEXLog, which the next
            // line depends on.
            new EventServer.WELLAVEXLog();
            EventServer.WELLAVEXLog.pubWELLAVEXLog.pubEventLog.EntryWritten +=
                                        new EntryWrittenEventHandler(pubEntryWrittenEventHandler); 
        }

        public void pubEntryWrittenEventHandler(Object locSender, EntryWrittenEventArgs e) {
            // Copying to a local keeps a concurrent unsubscribe from nulling the delegate between
            // the check and the call.
            MessageEventDelegate locHandler = pubMessageEventDelegate;
            if (locHandler != null && pubConnectionStatus) {
                try {
                    EventLogEntryInfo locEventLogEntryInfo = new EventLogEntryInfo(e.Entry);
                    // This is set before invoking, so the index advances even when a subscriber
                    // throws.
                    pubPrevIndex = locEventLogEntryInfo.pubIndex;
                    locHandler(locEventLogEntryInfo);
                }
                catch {
                    // Any failure, including one thrown by a subscriber, stops all forwarding
                    // until pubStartMonitoring sets the flag back to true.
                    pubConnectionStatus = false;
                }
            }
        }
    }
}
