/*
 * Stores the event view options, logger-only filtering and a row limit that defaults to 200, in
 * EventControlSettings.xml through the base serializer.
 */
using CSharpUtils;

namespace EventPlugin
{
    public class EventControlSettings : ObjectToFromFileSerializer
    {
        public bool pubShowOnlyLoggerEvents;
        public int  pubMaxEventsNumber;

        /// <summary>
        /// Callers cast the result and treat null as no stored settings, then create and write
        /// defaults.
        /// </summary>
        public static object pubReadSettings()
        {
            return prtReadSettings("EventControlSettings.xml", typeof(EventControlSettings));
        }


        public void pubWriteSettings()
        {
            prtWriteSettings("EventControlSettings.xml", typeof(EventControlSettings));
        }

        public EventControlSettings()
        {
            pubShowOnlyLoggerEvents = false;
            pubMaxEventsNumber = 200;
        }
    }
}
