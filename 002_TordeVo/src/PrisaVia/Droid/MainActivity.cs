/*
 * Android host for a Xamarin.Forms app built on Prism and Unity. MainApplication runs once per
 * process: it calls TordeVo.Settings.GLOBALWATCH.Start and sets up push notifications with a
 * custom handler. MainActivity initializes the UI libraries and Forms, passes its launch intent to
 * the push manager and loads App. App receives an AndroidConfiguration, which registers platform
 * services in the container and forwards Facebook analytics events from the event aggregator to a
 * Facebook logger. On rotation, phones are kept in portrait and tablets in landscape.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Plugin.CurrentActivity;
using Plugin.PushNotification;
using Xamarin.Forms;

using FFImageLoading.Forms.Platform;
using Acr.UserDialogs;
using TordeVo.Droid.Implementations;
using NeoControls.Droid;
using TordeVo.Helpers;
using Android.Content.Res;
using Prism;
using Prism.Unity;
using Unity;

namespace PrisaVia.Droid
{
    [Activity(Label = "TordeVo", Icon = "@drawable/icon", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize), LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// Set by the first OnCreate on this instance. Any later call on the same instance returns
        /// at once, before base.OnCreate, so no library is initialized twice.
        /// </summary>
        bool created = false;
        public MainActivity()
        {
        }

        /// <summary>
        /// The activity attribute declares Orientation and ScreenSize changes, so rotation calls
        /// this method instead of recreating the activity. Both branches pick the lock by idiom
        /// alone: a phone gets portrait and a tablet gets landscape. A tablet turned to portrait is
        /// asked to go back to landscape. Other idioms, such as desktop or TV, are left unchanged.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            switch (newConfig.Orientation)
            {
                case Orientation.Landscape:
                    switch (Xamarin.Forms.Device.Idiom)
                    {
                        case Xamarin.Forms.TargetIdiom.Phone:
                            LockRotation(Orientation.Portrait);
                            break;
                        case Xamarin.Forms.TargetIdiom.Tablet:
                            LockRotation(Orientation.Landscape);
                            break;
                    }
                    break;
                case Orientation.Portrait:
                    switch (Xamarin.Forms.Device.Idiom)
                    {
                        case Xamarin.Forms.TargetIdiom.Phone:
                            LockRotation(Orientation.Portrait);
                            break;
                        case Xamarin.Forms.TargetIdiom.Tablet:
                            LockRotation(Orientation.Landscape);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps the configuration orientation to a requested screen orientation. Any value other
        /// than Portrait or Landscape leaves RequestedOrientation as it is.
        /// </summary>
        void LockRotation(Orientation orientation)
        {
            switch (orientation)
            {
                case Orientation.Portrait:
                    this.RequestedOrientation = ScreenOrientation.Portrait;
                    break;
                case Orientation.Landscape:
                    this.RequestedOrientation = ScreenOrientation.Landscape;
                    break;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (created)
            {
                return;
            }
            created = true;

            // Both layout resources must be set before base.OnCreate, which uses them to build the
            // tab bar and toolbar.
            TabLayoutResource = Resource.Layout.Tabs;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            // This local is always true, so the experimental CollectionView flag and the fast
            // image renderer are always enabled.
            var enableForward = true;

            // Forms flags must be set before Forms.Init is called below, or they have no effect.
            if (enableForward)
                global::Xamarin.Forms.Forms.SetFlags("CollectionView_Experimental");

            // Gives the plugins that look up the current activity a reference to this one.
            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            CachedImageRenderer.Init(enableFastRenderer: enableForward);
            UserDialogs.Init(this);
            CalendarService.Init(this);
            NeoControl.Init();
            global::Xamarin.FormsMaps.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            // A tapped notification starts the activity with NewTask and ClearTask, which replaces
            // the existing task. The launch intent is then processed in case a notification opened
            // the app.
            Plugin.PushNotification.PushNotificationManager.NotificationActivityFlags = ActivityFlags.NewTask | ActivityFlags.ClearTask;
            Plugin.PushNotification.PushNotificationManager.ProcessIntent(this, this.Intent);
            // Forms.Init must come before LoadApplication. Prism calls RegisterTypes on the
            // AndroidConfiguration while App initializes.
            LoadApplication(new App(new AndroidConfiguration(this)));

            Xamarin.Forms.PancakeView.Droid.PancakeViewRenderer.Init();
            // These Facebook SDK settings are applied after the app has loaded and turn on
            // app-event, error, request and raw-response logging.
            Xamarin.Facebook.FacebookSdk.IsDebugEnabled = false;
            Xamarin.Facebook.FacebookSdk.AutoLogAppEventsEnabled = true;
            Xamarin.Facebook.FacebookSdk.CodelessDebugLogEnabled = true;
            Xamarin.Facebook.FacebookSdk.AddLoggingBehavior(Xamarin.Facebook.LoggingBehavior.AppEvents);
            Xamarin.Facebook.FacebookSdk.AddLoggingBehavior(Xamarin.Facebook.LoggingBehavior.DeveloperErrors);
            Xamarin.Facebook.FacebookSdk.AddLoggingBehavior(Xamarin.Facebook.LoggingBehavior.IncludeRawResponses);
            Xamarin.Facebook.FacebookSdk.AddLoggingBehavior(Xamarin.Facebook.LoggingBehavior.Requests);
        }
        protected override void OnResume()
        {
            // Logs 'install' and 'app activate' App Events.
            Xamarin.Facebook.AppEvents.AppEventsLogger.ActivateApp(this.Application);
            base.OnResume();
        }
        /// <summary>
        /// Forwards permission results to the Permissions plugin so that its pending permission
        /// requests can complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// With LaunchMode.SingleTop, an intent sent while this activity is on top arrives here
        /// instead of creating a new instance. A notification tapped while the app is in front is
        /// handled this way.
        /// </summary>
        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);
            Plugin.PushNotification.PushNotificationManager.ProcessIntent(this, intent);
        }

        /// <summary>
        /// Adds no behaviour beyond the base back handling.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
    }

    public class AndroidConfiguration : IPlatformInitializer
    {
        /// <summary>
        /// Created from the activity that is passed in, and used by every handler subscribed in
        /// RegisterEvents.
        /// </summary>
        private Xamarin.Facebook.AppEvents.AppEventsLogger _fbLogger;
        public AndroidConfiguration(Android.App.Activity activity)
        {
            _fbLogger = Xamarin.Facebook.AppEvents.AppEventsLogger.NewLogger(activity);
        }

        public void RegisterTypes(Prism.Ioc.IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<TordeVo.Interfaces.ICalendarService, CalendarService>();
            containerRegistry.Register<TordeVo.Interfaces.IPrisaviaShare, PrisaviaShare>();
            containerRegistry.Register<FileStoringWithDependency.IFileStoreAndLoad.IFileStoreAndLoad, FileStoringWithDependency.Droid.FileStoreAndLoad.FileStoreAndLoad>();            
            containerRegistry.Register<IAppAnimator, AppAnimator>();
            containerRegistry.Register<TordeVo.Interfaces.IRsaCrypto, RsaCrypto>();
            containerRegistry.Register<TordeVo.Interfaces.IToolbarItemBadgeService, ToolbarItemBadgeService>();

            // The event aggregator is resolved from the container after the registrations above,
            // and the subscription is made on that instance.
            var ea = containerRegistry.GetContainer().Resolve<Prism.Events.IEventAggregator>();
            RegisterEvents(ea);
        }

        void RegisterEvents(Prism.Events.IEventAggregator ea)
        {
            ea.GetEvent<PrisaVia.Events.FacebookAnalyticsEventEvent>().Subscribe((e) => {
                // A purchase event goes to LogPurchase with the currency fixed to BRL. The value
                // is formatted with the invariant culture before the BigDecimal is built, so 12.5
                // becomes "12.5" whatever the device locale. Each parameter is copied into the
                // bundle as a char sequence.
                if (e.EventName == "fb_mobile_purchase")
                {
                    var value = new Java.Math.BigDecimal(e.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    var p = new Android.OS.Bundle();
                    foreach (var item in e.EventParameters)
                    {
                        p.PutCharSequence(item.Key, item.Value);
                    }
                    _fbLogger.LogPurchase(value, Java.Util.Currency.GetInstance("BRL"), p);
                }
                else
                if (e.EventParameters?.Any() == true)
                {
                    // Other events with at least one parameter are logged with a bundle. Events
                    // whose parameters are null or empty fall through to the plain LogEvent call.
                    var p = new Android.OS.Bundle();
                    foreach (var item in e.EventParameters)
                    {
                        p.PutCharSequence(item.Key, item.Value);
                    }
                    _fbLogger.LogEvent(e.EventName, e.Value, p);
                }
                else
                {
                    _fbLogger.LogEvent(e.EventName, e.Value);
                }
            });
        }
    }

    [Application()]
    public class MainApplication : Android.App.Application
    {
        /// <summary>
        /// The Android runtime creates the Application through this handle constructor, so
        /// GLOBALWATCH starts before OnCreate and before any activity.
        /// </summary>
        public MainApplication(IntPtr handle, Android.Runtime.JniHandleOwnership transer) : base(handle, transer)
        {
            TordeVo.Settings.GLOBALWATCH.Start();            
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Notification channels exist only from API level 26, so the default channel id and
            // name are set only on those versions.
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 26)
            {
                Plugin.PushNotification.PushNotificationManager.DefaultNotificationChannelId = "PrisaViaChannel";
                Plugin.PushNotification.PushNotificationManager.DefaultNotificationChannelName = "Padrão";
            }

            // Registers PrisaViaPushNotificationHandler as the handler that builds incoming
            // notifications.
            Plugin.PushNotification.PushNotificationManager.Initialize(this, new PrisaViaPushNotificationHandler(), false, true, false);

            //Handle notification when app is closed here
            CrossPushNotification.Current.OnNotificationReceived += (s, p) =>
            {
                // The handler returns at once and takes no action on received notifications.
                return;
            };


        }
    }

    public class PrisaViaPushNotificationHandler : Plugin.PushNotification.DefaultPushNotificationHandler
    {
        /// <summary>
        /// Passes the builder and parameters to the base handler unchanged.
        /// </summary>
        public override void OnBuildNotification(Android.Support.V4.App.NotificationCompat.Builder notificationBuilder, IDictionary<string, object> parameters)
        {
            // You can optionally modify the Android notification builder, before the notification gets built.
            base.OnBuildNotification(notificationBuilder, parameters);
        }
    }
}
