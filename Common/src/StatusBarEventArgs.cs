using System;

namespace Common
{
    /// <summary>
    /// Summary description for StatusBarEventArgs.
    /// </summary>
    public class StatusBarEventArgs
    {
        /// <summary>
        /// Text starts empty, not null; colour starts at zero.
        /// </summary>
        public String pubString="";

        public int pubColor=0;

        public StatusBarEventArgs()
        {
        }
    }
}
