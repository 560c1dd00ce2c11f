/*
 * Runs each delegate at once on the calling thread, in array order, passing any that throw
 * SystemException to remover.
 */
using System;

namespace CSharpUtils {
	public class CallbackImmediateScheduler : ICallbackScheduler
	{
		public void start () {}
		public void stop ()  {}
		
		public void schedule (Delegate[] container, CallerDelegate caller, RemoverDelegate remover) {
			foreach (Delegate call in container)
				try {
					caller (call);
				} catch (SystemException) {
					remover (call);
				}
		}
	}
	
}
