/*
 * Prism pub-sub event that carries an analytics event's name, numeric value and string parameters
 * to its subscribers.
 */
using System.Collections.Generic;
using Prism.Events;

namespace PrisaVia.Events
{
    public class FacebookAnalyticsEventEvent : PubSubEvent<FacebookAnalyticsEvent>
    {
    }

    public class FacebookAnalyticsEvent
    {
        public string EventName { get; set; }

        public double Value { get; set; }

        public Dictionary<string, string> EventParameters { get; set; }
    }
}
