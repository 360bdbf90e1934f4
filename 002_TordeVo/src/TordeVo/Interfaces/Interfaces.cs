/*
 * Declares the platform services the shared code depends on: calendar entries, sharing, RSA
 * encryption of a string with a given key, and toolbar badges picked by item or by index.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TordeVo.Interfaces
{
    public interface ICalendarService
    {
        void AddAppointment(DateTime startTime, DateTime endTime, string subject, string description, int alarmBefore, string location, double latitude, double longitude);

        DateTime GetLocalDateTime(DateTime dateTime);
    }

    public interface IPrisaviaShare
    {
        /// <summary>
        /// ShareAsync takes the url first, while Share takes the message first.
        /// </summary>
        Task ShareAsync(string url, string message);

        Task Share(string message, string url);
    }

    public interface IRsaCrypto
    {
        string Encrypt(string key, string data);
    }

    public interface IToolbarItemBadgeService
    {
        void SetBadge(Page page, ToolbarItem item, string value, Color backgroundColor, Color textColor);

        void SetBadge(Page page, int itemIndex, string value, Color backgroundColor, Color textColor);
    }
}
