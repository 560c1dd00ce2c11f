/*
 * Runs delegates on one background thread that takes them from a queue in insertion order, giving
 * each call a deadline when it is taken. Before adding work, schedule checks that deadline. If the
 * call has overrun, the old queue is closed, its pending calls move to a new queue, and the thread
 * is restarted on it. A call that throws SystemException is passed to remover.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.Remoting;

namespace CSharpUtils {
	public delegate void CallerDelegate (Delegate d);
	public delegate void RemoverDelegate (Delegate d);
	
	public class CallbackDeadlineScheduler : ICallbackScheduler
	{
		public void start () {
			if (queueProcessor == null) {
				queueProcessor = new Thread (() => queueProcessorThread (queue));
				queueProcessor.IsBackground = true;
				queueProcessor.Start ();
			}
		}
		public void stop () {
			if (queueProcessor != null) {
				queueProcessor.Abort ();
				queueProcessor = null;
				// The aborted call never completes; clear it so it does not expire later.
				queue.MarkAsCompleted (null);
			}
		}
		
		public void schedule (Delegate[] container, CallerDelegate caller, RemoverDelegate remover) {
			CallbackQueue next;
			// One caller at a time, so two callers can't both replace the queue and start threads.
			lock (this) {
			// Expiry is found only while a call is in progress past its deadline; otherwise null
			// comes back and the current queue and thread are kept.
			if ((next = queue.CheckExpiry ()) != null) {
				queue = next;
				queueProcessor.Abort ();
				queueProcessor = new Thread (() => queueProcessorThread (queue));
				queueProcessor.IsBackground = true;
				queueProcessor.Start ();
			}
			queue.Add (container, caller, remover);
			}
		}
		
		private static void queueProcessorThread (CallbackQueue q) {
			while (true) {
				QueueEntry entry = q.ExtractNextEntry ();
				if (entry == null)
					return;
				entry.execute ();
				q.MarkAsCompleted (entry);
			}
		}

		private class QueueEntry
		{
			Delegate call;
			CallerDelegate caller;
			RemoverDelegate remover;
			
			public QueueEntry (Delegate _call, CallerDelegate _caller,
								RemoverDelegate _remover) {
								
				call = _call;
				caller = _caller;
				remover = _remover;
			}
			
			public void execute () {
				try {
					caller (call);
				} catch (SystemException) {
					// Only SystemException hands the call to remover; other exceptions are not
					// caught here.
					remover (call);
				}
			}
		}

		private class CallbackQueue
		{
			private QueueEntry current = null;
			private List<QueueEntry> elements = new List<QueueEntry> ();
			private bool closed = false;
			private DateTime deadline;
			
			public void Add (Delegate[] container, CallerDelegate caller, RemoverDelegate remover) {
				lock (this) {
					foreach (Delegate call in container)
						elements.Add (new QueueEntry (call, caller, remover));
					Monitor.Pulse (this);
				}
			}
			
			public QueueEntry ExtractNextEntry () {
				QueueEntry result = null;
				lock (this) {
					// Blocks until Add pulses or CheckExpiry closes the queue; a closed, empty
					// queue returns null, which ends the worker loop.
					while (!closed && elements.Count == 0)
						Monitor.Wait (this);
					if (elements.Count > 0) {
						result = elements [0];
						elements.RemoveAt (0);
						current = result;
						// An entry taken at time t expires at t plus 5000 ms; CheckExpiry compares
						// against this while current is set.
						deadline = DateTime.Now + CallbackDeadlineScheduler.MAX_CALL_DELAY;
					}
				}
				return result;
			}
			
			public void MarkAsCompleted (QueueEntry entry) {
				lock (this) {
					current = null;
				}
			}
			
			public CallbackQueue CheckExpiry () {
				CallbackQueue result = null;
				lock (this) {
					if (current != null && (DateTime.Now > deadline)) {
						result = new CallbackQueue ();
						// Pending entries keep their order in the new queue; the old one is left
						// empty and closed, so its worker stops after the stuck call.
						result.elements = elements;
						elements = new List<QueueEntry> ();
						closed = true;
					}
				}
				return result;
			}
		}

		private CallbackQueue queue = new CallbackQueue ();
		private Thread queueProcessor;
		private static TimeSpan MAX_CALL_DELAY = TimeSpan.FromMilliseconds (5000);
	}
	
}
