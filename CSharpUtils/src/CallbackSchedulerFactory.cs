/*
 * Supplies the deadline-based scheduler as the default callback scheduler.
 */
namespace CSharpUtils {
	public class CallbackSchedulerFactory
	{
		public static ICallbackScheduler createDefault () {
			return new CallbackDeadlineScheduler ();
		}
	}
	
}
