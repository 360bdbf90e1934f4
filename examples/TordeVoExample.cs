/*
 * Starts the Android application and its main activity in-process, then prints what they built:
 * the page stack, the type each platform service interface resolves to, the push channel and
 * handler, and whether the global stopwatch is running.
 */
using System;
using Android.Content;
using Android.Runtime;
using FileStoringWithDependency.IFileStoreAndLoad;
using PrisaVia.Droid;
using Plugin.PushNotification;
using TordeVo.Helpers;
using TordeVo.Interfaces;
using Unity;
using Xamarin.Forms;

namespace Examples
{
    public static class TordeVoExample
    {
        // Plays Android's part: the application's OnCreate, then the activity's create and resume.
        public static MainActivity Start()
        {
            // OnCreate is called directly, before any activity is created, as Android does for an
            // application.
            new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            var activity = new MainActivity { Intent = new Intent(Intent.ActionMain) };
            activity.PerformCreate(null);
            activity.PerformResume();
            return activity;
        }

        public static void Run()
        {
            Start();
            // The cast throws if the current application is not PrisaVia.App.
            var app = (PrisaVia.App)Application.Current;
            Console.WriteLine($"{app.GetType().FullName} shows a {app.MainPage.GetType().Name} over a {((NavigationPage)app.MainPage).CurrentPage.GetType().Name}");
            foreach (var service in new[] { typeof(ICalendarService), typeof(IPrisaviaShare), typeof(IFileStoreAndLoad), typeof(IAppAnimator), typeof(IRsaCrypto), typeof(IToolbarItemBadgeService) })
            {
                // Resolve throws for an interface with no registration, so every listed service
                // must have been registered during startup.
                Console.WriteLine($"  {service.Name} -> {app.Container.Resolve(service).GetType().FullName}");
            }
            Console.WriteLine($"push channel {PushNotificationManager.DefaultNotificationChannelId} ({PushNotificationManager.DefaultNotificationChannelName}), handler {PushNotificationManager.Handler.GetType().Name}");
            Console.WriteLine($"global stopwatch running: {TordeVo.Settings.GLOBALWATCH.IsRunning}");
        }
    }
}
