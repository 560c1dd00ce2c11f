/*
 * Start, stop and schedule contract shared by both callback schedulers.
 */
using System;

namespace CSharpUtils {
	public interface ICallbackScheduler
	{
		void start ();
		void stop ();
		void schedule (Delegate[] container, CallerDelegate caller, RemoverDelegate remover);
	}
	
}
