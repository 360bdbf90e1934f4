/*
 * Both methods write the exception to the trace listeners with the given location as category, so
 * user exceptions and other exceptions are logged alike.
 */
using System;
using System.Diagnostics;

namespace TordeVo.Analytics
{
    public static class EventTracker
    {
        public static void TrackException(Exception exception, string where)
        {
            Trace.WriteLine(exception, where);
        }

        public static void TrackUserException(Exception exception, string where)
        {
            Trace.WriteLine(exception, where);
        }
    }
}
