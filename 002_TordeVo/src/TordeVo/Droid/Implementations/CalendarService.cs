/*
 * Adds an event to the device calendar through the Android calendar content provider, and
 * optionally attaches a reminder to it. Init must be called with an Activity before
 * AddAppointment, because both inserts go through that Activity's ContentResolver. Start and end
 * times are converted to Unix-epoch milliseconds in GetDateTimeMS, and the event is tagged with
 * the local time zone id. Any failure is reported to EventTracker and not passed back to the
 * caller.
 */
using System;

using Android.Content;
using Android.Provider;

using PrisaVia.Extensions;
using TordeVo.Analytics;
using TordeVo.Interfaces;

namespace TordeVo.Droid.Implementations
{
    public class CalendarService : ICalendarService
    {
        /// <summary>
        /// Static, so one Activity set by Init is shared by every instance; it stays null until
        /// Init runs.
        /// </summary>
        static Android.App.Activity Activity;

        public static void Init(Android.App.Activity activity)
        {
            Activity = activity;
        }

        public void AddAppointment(DateTime startTime, DateTime endTime, string subject, string description, int alarmBefore, string location, double latitude, double longitude)
        {
            try
            {
                // Clears the Kind so that only the clock value is passed to the conversion in
                // GetDateTimeMS.
                DateTime finalStartDate = DateTime.SpecifyKind(startTime, DateTimeKind.Unspecified);
                DateTime finalEndDate = DateTime.SpecifyKind(endTime, DateTimeKind.Unspecified);

                ContentValues cv = new ContentValues();

                var startDateMS = GetDateTimeMS(finalStartDate);
                var timezone = DateTimeExtensions.LocalTimezone();

                cv.Put("eventTimezone", timezone.Id);
                cv.Put("eventEndTimezone", timezone.Id);
                // The event always goes into calendar id 1.
                cv.Put("calendar_id", 1);
                cv.Put("title", subject);
                cv.Put("description", description);
                cv.Put("dtstart", startDateMS);
                cv.Put("dtend", GetDateTimeMS(finalEndDate));
                cv.Put("allDay", "0");
                cv.Put("hasAlarm", "1");
                cv.Put("organizer", "TordeVo");
                cv.Put("eventLocation", location);

                var uri = Activity.ContentResolver.Insert(CalendarContract.Events.ContentUri, cv);

                // The provider returns the new event's URI; its last path segment is the event id
                // that the reminder row must reference.
                var eventId = long.Parse(uri.LastPathSegment);

                // A reminder is inserted only for a positive lead time; 0 or a negative value adds
                // the event alone.
                if (alarmBefore > 0)
                {
                    // Create Alarm on event
                    ContentValues cv2 = new ContentValues();

                    cv2.Put("minutes", alarmBefore);
                    cv2.Put("event_id", eventId);
                    // Method 1 is the provider's alert reminder method.
                    cv2.Put("method", 1);

                    Activity.ContentResolver.Insert(CalendarContract.Reminders.ContentUri, cv2);
                }
            }
            catch (Exception ex)
            {
                EventTracker.TrackUserException(ex, "AddAppointment");
            }
        }

        public DateTime GetLocalDateTime(DateTime dateTime)
        {
            return dateTime.FromUtcToLocalApiTime();
        }

        double GetDateTimeMS(DateTime date)
        {
            // Milliseconds since the Unix epoch; for example, a converted time of 1970-01-01
            // 00:00:01 UTC gives 1000.
            return (date.FromLocalApiTimeToUtc() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }

}
