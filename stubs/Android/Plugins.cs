// Stand-in for the Android plugins and the Facebook SDK: each keeps what the app hands it; the
// renderers' Init does nothing, and no push service or Facebook server is reached.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Java.Math;
using Java.Util;

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Activity Activity { get; private set; }

        public void Init(Activity activity, Bundle bundle)
        {
            this.Activity = activity;
        }
    }
}

namespace Plugin.PushNotification
{
    public class DefaultPushNotificationHandler
    {
        public virtual void OnBuildNotification(NotificationCompat.Builder notificationBuilder, IDictionary<string, object> parameters)
        {
        }
    }

    public static class PushNotificationManager
    {
        public static ActivityFlags NotificationActivityFlags { get; set; }

        public static string DefaultNotificationChannelId { get; set; }

        public static string DefaultNotificationChannelName { get; set; }

        public static DefaultPushNotificationHandler Handler { get; private set; }

        public static List<Intent> ProcessedIntents { get; } = new List<Intent>();

        public static void Initialize(Context context, DefaultPushNotificationHandler handler, bool resetToken, bool createDefaultNotificationChannel, bool autoRegistration)
        {
            // Only the handler is kept; the plugin itself also registers for a push token and
            // creates the default notification channel when asked.
            Handler = handler;
        }

        public static void ProcessIntent(Activity activity, Intent intent)
        {
            ProcessedIntents.Add(intent);
        }
    }

    public class CrossPushNotification
    {
        public static CrossPushNotification Current { get; } = new CrossPushNotification();

        public event EventHandler OnNotificationReceived;
    }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        /// <summary>
        /// Empty here, whereas the Permissions plugin completes the pending permission request with
        /// these results.
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; private set; }

        public string Loading { get; private set; }

        public static void Init(Activity activity)
        {
            Instance = new UserDialogs();
        }

        public void ShowLoading(string title)
        {
            // Only the title is stored, whereas Acr.UserDialogs shows a progress dialog on screen.
            this.Loading = title;
        }

        public void HideLoading()
        {
            this.Loading = null;
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace Xamarin.Forms.PancakeView.Droid
{
    public class PancakeViewRenderer
    {
        public static void Init()
        {
        }
    }
}

namespace NeoControls.Droid
{
    public static class NeoControl
    {
        public static void Init()
        {
        }
    }
}

namespace Xamarin.Facebook
{
    public enum LoggingBehavior
    {
        AppEvents,
        DeveloperErrors,
        IncludeRawResponses,
        Requests
    }

    public static class FacebookSdk
    {
        public static bool IsDebugEnabled { get; set; }

        public static bool AutoLogAppEventsEnabled { get; set; }

        public static bool CodelessDebugLogEnabled { get; set; }

        public static void AddLoggingBehavior(LoggingBehavior behavior)
        {
        }
    }
}

namespace Xamarin.Facebook.AppEvents
{
    public class AppEventsLogger
    {
        public static Application ActivatedApplication { get; private set; }

        public static List<(string Name, string Value, string Currency, Bundle Parameters)> Logged { get; } = new List<(string, string, string, Bundle)>();

        public static void ActivateApp(Application application)
        {
            ActivatedApplication = application;
        }

        public static AppEventsLogger NewLogger(Context context)
        {
            return new AppEventsLogger();
        }

        public void LogPurchase(BigDecimal purchaseAmount, Currency currency, Bundle parameters)
        {
            Logged.Add(("purchase", purchaseAmount.ToString(), currency.CurrencyCode, parameters));
        }

        public void LogEvent(string eventName, double valueToSum, Bundle parameters)
        {
            Logged.Add((eventName, valueToSum.ToString(CultureInfo.InvariantCulture), null, parameters));
        }

        public void LogEvent(string eventName, double valueToSum)
        {
            this.LogEvent(eventName, valueToSum, null);
        }
    }
}
