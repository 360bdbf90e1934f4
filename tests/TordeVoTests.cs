/*
 * Drives the PrisaVia Android app on the stubbed platform. Each test gets a MainActivity from
 * TordeVoExample.Start and reaches the app's services through the container of the current
 * application. The facts check start-up and intent handling, orientation locking, which Droid
 * classes the container hands out, Facebook analytics, calendar inserts through the activity's
 * ContentResolver, sharing, RSA encryption, toolbar badges, the animation check, and the custom
 * renderers and effects. Services that fail are expected to trace rather than throw, and Tracked
 * captures that trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Examples;
using Plugin.PushNotification;
using PrisaVia.Events;
using TordeVo.Droid.Implementations;
using TordeVo.Interfaces;
using Unity;
using Xamarin.Facebook.AppEvents;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    public class TordeVoTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every fact, so Start runs again before
        /// each test.
        /// </summary>
        private readonly PrisaVia.Droid.MainActivity _activity = TordeVoExample.Start();

        /// <summary>
        /// Resolution goes through the running app's own container, so each test sees what the app
        /// registered.
        /// </summary>
        private static T Resolve<T>() => ((PrisaVia.App)Application.Current).Container.Resolve<T>();

        private static StringWriter Tracked()
        {
            var log = new StringWriter();
            // The listener is added to the process-wide Trace.Listeners, so the writer also
            // collects traces from anything else running in the process.
            Trace.Listeners.Add(new TextWriterTraceListener(log));
            return log;
        }

        [Fact]
        public void StartLoadsTheAppOnceAndHandsIntentsOn()
        {
            var app = Application.Current;
            Assert.IsType<ContentPage>(((NavigationPage)app.MainPage).CurrentPage);
            // Creating the activity a second time is expected to leave the same
            // Application.Current, which shows the app is loaded only once.
            this._activity.PerformCreate(null);
            Assert.Same(app, Application.Current);
            var intent = new Intent("tap");
            this._activity.PerformNewIntent(intent);
            // The stubbed PushNotificationManager records every intent it is handed, so the last
            // entry must be the one just passed to PerformNewIntent.
            Assert.Same(intent, PushNotificationManager.ProcessedIntents.Last());
            Assert.IsType<PrisaVia.Droid.PrisaViaPushNotificationHandler>(PushNotificationManager.Handler);
            Assert.Same(this._activity.Application, AppEventsLogger.ActivatedApplication);
        }

        [Fact]
        public void RotationLocksPortraitOnPhonesAndLandscapeOnTablets()
        {
            foreach (var orientation in new[] { "Landscape", "Portrait" })
            {
                foreach (var idiom in new[] { TargetIdiom.Phone, TargetIdiom.Tablet })
                {
                    // This overrides the Phone idiom that Forms.Init sets, and the expected lock
                    // depends only on the idiom, never on the orientation the configuration
                    // reports.
                    Device.SetIdiom(idiom);
                    this._activity.OnConfigurationChanged(new Android.Content.Res.Configuration { Orientation = Enum.Parse<Android.Content.Res.Orientation>(orientation) });
                    Assert.Equal(idiom == TargetIdiom.Phone ? "Portrait" : "Landscape", this._activity.RequestedOrientation.ToString());
                }
            }
        }

        [Fact]
        public void PlatformServicesResolveToTheDroidClasses()
        {
            Assert.IsType<CalendarService>(Resolve<ICalendarService>());
            Assert.IsType<PrisaviaShare>(Resolve<IPrisaviaShare>());
            Assert.IsType<FileStoringWithDependency.Droid.FileStoreAndLoad.FileStoreAndLoad>(Resolve<FileStoringWithDependency.IFileStoreAndLoad.IFileStoreAndLoad>());
            Assert.IsType<AppAnimator>(Resolve<TordeVo.Helpers.IAppAnimator>());
            Assert.IsType<RsaCrypto>(Resolve<IRsaCrypto>());
            Assert.IsType<ToolbarItemBadgeService>(Resolve<IToolbarItemBadgeService>());
        }

        [Fact]
        public void AnalyticsEventsReachTheLogger()
        {
            var analytics = Resolve<Prism.Events.IEventAggregator>().GetEvent<FacebookAnalyticsEventEvent>();
            var parameters = new Dictionary<string, string> { ["id"] = "7" };
            // Logged is static and shared by all tests, so it is cleared before the events are
            // published.
            AppEventsLogger.Logged.Clear();
            // Under pt-BR, 49.9 would print as "49,9" if formatted with the current culture;
            // "49.9" is expected anyway.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            analytics.Publish(new FacebookAnalyticsEvent { EventName = "fb_mobile_purchase", Value = 49.9, EventParameters = parameters });
            analytics.Publish(new FacebookAnalyticsEvent { EventName = "pelada", Value = 2, EventParameters = parameters });
            analytics.Publish(new FacebookAnalyticsEvent { EventName = "login", Value = 1 });
            // fb_mobile_purchase is expected to go to LogPurchase in BRL, other names to LogEvent
            // with no currency, and an event without parameters to pass a null bundle.
            Assert.Equal(new[] { ("purchase", "49.9", "BRL", "7"), ("pelada", "2", null, "7"), ("login", "1", null, null) },
                AppEventsLogger.Logged.Select(l => (l.Name, l.Value, l.Currency, l.Parameters?["id"])));
        }

        [Fact]
        public void AppointmentInsertsTheEventAndItsReminder()
        {
            var calendar = Resolve<ICalendarService>();
            var rows = this._activity.ContentResolver.Rows;
            var start = new DateTime(2026, 12, 20, 19, 0, 0);
            // The local start time is converted to Unix milliseconds using the local offset at
            // that date; the end time expected below is one hour later, so startMS plus 3,600,000.
            var startMS = (double)new DateTimeOffset(start, TimeZoneInfo.Local.GetUtcOffset(start)).ToUnixTimeMilliseconds();
            rows.Clear();
            calendar.AddAppointment(start, start.AddHours(1), "Pelada", "Society", 30, "Campo", 0, 0);
            calendar.AddAppointment(start, start.AddHours(1), "Pelada", "", 0, "Campo", 0, 0);
            var e = rows[0].Values;
            Assert.Equal(new object[] { "Pelada", "Society", "Campo", startMS, startMS + 3600000, TimeZoneInfo.Local.Id },
                new[] { e["title"], e["description"], e["eventLocation"], e["dtstart"], e["dtend"], e["eventTimezone"] });
            Assert.Equal(("content://com.android.calendar/reminders", 30, 1L), (rows[1].Uri.ToString(), rows[1].Values["minutes"], rows[1].Values["event_id"]));
            // The first appointment has a 30-minute reminder and so adds an event row and a
            // reminder row; the second has 0 minutes and adds only its event row, which gives 3
            // rows.
            Assert.Equal(3, rows.Count);
            Assert.Equal(start, calendar.GetLocalDateTime(TimeZoneInfo.ConvertTimeToUtc(start)));

            var log = Tracked();
            // With the service initialized with null, AddAppointment is expected to trace its
            // failure instead of throwing, since nothing here catches an exception.
            CalendarService.Init(null);
            calendar.AddAppointment(start, start, "Pelada", "", 30, "Campo", 0, 0);
            Assert.Contains("AddAppointment", log.ToString());
        }

        [Fact]
        public async Task ShareWritesTheImageAndStartsAChooser()
        {
            var image = new byte[] { 137, 80, 78, 71 };
            var server = new HttpListener();
            var url = $"http://127.0.0.1:{GeocodingTests.FreePort()}/";
            server.Prefixes.Add(url);
            server.Start();
            // The one-shot server answers only the first request, with the bytes above.
            _ = server.GetContextAsync().ContinueWith(c => c.Result.Response.Close(image, false));
            var share = Resolve<IPrisaviaShare>();
            var file = Android.OS.Environment.GetExternalStoragePublicDirectory("Download/gdashare1.png").AbsolutePath;
            // The file is deleted first, so reading it back proves that this share wrote it.
            File.Delete(file);
            await share.ShareAsync(url + "gol.PNG", "Bora jogar");
            Assert.Equal(image, File.ReadAllBytes(file));
            // Loading is back to null only if the share hid the loading dialog after showing it.
            Assert.Null(Acr.UserDialogs.UserDialogs.Instance.Loading);
            // The started intent is a chooser, and its EXTRA_INTENT holds the send intent with the
            // image.
            var send = (Intent)this._activity.StartedIntents.Last().Extras[Intent.ExtraIntent];
            // The type is expected as image/png even though the URL ends in ".PNG", and the stream
            // is expected as a content URI from the app's file provider.
            Assert.Equal(("image/png", "Bora jogar", "content://prisavia.droid.fileprovider/gdashare1.png"), (send.Type, send.Extras[Intent.ExtraText], send.Extras[Intent.ExtraStream].ToString()));

            var log = Tracked();
            // Loopback port 1 does not answer, so the share is expected to trace the failure
            // rather than throw.
            await share.Share("Bora jogar", "http://127.0.0.1:1/gol.png");
            Assert.Contains("Share", log.ToString());
        }

        [Fact]
        public void EncryptGivesBase64ThatThePrivateKeyDecrypts()
        {
            using (var rsa = RSA.Create(2048))
            {
                var encrypted = Resolve<IRsaCrypto>().Encrypt(Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo()), "senha");
                // Decrypting with PKCS#1 v1.5 padding using the private key must give back the
                // plain UTF-8 text encrypted under the exported public key.
                Assert.Equal("senha", Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(encrypted), RSAEncryptionPadding.Pkcs1)));
            }
        }

        [Fact]
        public void BadgeGoesOnTheToolbarMenuItem()
        {
            var page = ((NavigationPage)Application.Current.MainPage).CurrentPage;
            var item = new ToolbarItem();
            page.ToolbarItems.Add(new ToolbarItem());
            page.ToolbarItems.Add(item);
            // The badge service is expected to find the toolbar that LoadApplication added under
            // the action_bar id; its stubbed menu maps index n to the current page's n-th toolbar
            // item.
            var menu = ((Android.Support.V7.Widget.Toolbar)this._activity.FindViewById(TordeVo.Droid.Resource.Id.action_bar)).Menu;
            var badges = Resolve<IToolbarItemBadgeService>();
            badges.SetBadge(page, item, "3", Color.Red, Color.White);
            // Layer 0 of the icon is expected to be the badge drawable carrying the text.
            Assert.Equal("3", ((BadgeDrawable)((LayerDrawable)menu.GetItem(1).Icon).GetDrawable(0)).Text);
            badges.SetBadge(page, 1, "4", Color.Red, Color.White);
            var icon = (LayerDrawable)menu.GetItem(1).Icon;
            // Setting a badge again, this time by index, is expected to replace the layer rather
            // than add another, so one layer remains with the new text.
            Assert.Equal((1, "4"), (icon.NumberOfLayers, ((BadgeDrawable)icon.GetDrawable(0)).Text));
            badges.SetBadge(page, 0, "", Color.Red, Color.White);
            badges.SetBadge(page, 2, "5", Color.Red, Color.White);
            // An empty text on item 0 is expected to leave that item without an icon, and index 2,
            // past the two items, is expected not to throw.
            Assert.Null(menu.GetItem(0).Icon);
        }

        [Fact]
        public void AnimationsRunOnlyWithANonZeroScale()
        {
            var animator = Resolve<TordeVo.Helpers.IAppAnimator>();
            var settings = this._activity.ContentResolver.GlobalSettings;
            settings.Clear();
            // With no animator_duration_scale setting at all, animations are expected to be off,
            // just as with "0".
            Assert.False(animator.CanRunAnimations());
            settings["animator_duration_scale"] = "0";
            Assert.False(animator.CanRunAnimations());
            settings["animator_duration_scale"] = "1";
            Assert.True(animator.CanRunAnimations());
        }

        [Fact]
        public void EffectsAndRendererSetUpTheirViews()
        {
            var entry = new Entry();
            var editText = ((EntryRenderer)Platform.CreateRendererWithContext(entry, this._activity)).Control;
            editText.SetTextIsSelectable(true);
            editText.SetOnKeyListener(new object());
            entry.Effects.Add(Effect.Resolve("CanClearEntry.CanClearEntryEffect"));
            // The clear-entry effect is added after the renderer exists and is expected to undo
            // both the selectable text and the key listener set just before.
            Assert.Equal((false, null), (editText.TextIsSelectable, editText.OnKeyListener));

            var list = new ListView();
            // Here the effect is added before the renderer is created, and the expected list
            // settings show it is still applied once the renderer registers itself.
            list.Effects.Add(Effect.Resolve("CanClearEntry.ListViewItemSelectedEffect"));
            var listView = ((ListViewRenderer)Platform.CreateRendererWithContext(list, this._activity)).Control;
            Assert.Equal((Android.Widget.ChoiceMode.None, false, TordeVo.Droid.Resource.Drawable.list_selector, Color.Transparent.ToAndroid(), true),
                (listView.ChoiceMode, listView.Clickable, listView.Selector, listView.CacheColorHint, listView.TouchscreenBlocksFocus));

            var tableEntry = new TordeVo.Controls.TableEntry { HorizontalTextAlignment = TextAlignment.Start };
            var control = ((TordeVo.Droid.Renderers.TableEntryRenderer)Platform.CreateRendererWithContext(tableEntry, this._activity)).Control;
            Assert.Equal((Android.Graphics.Color.Transparent, 10, 0, GravityFlags.Left), (control.Background, control.PaddingLeft, control.PaddingRight, control.Gravity));
            // Gravity is expected to follow later changes to HorizontalTextAlignment: End gives
            // Right and Center gives CenterHorizontal.
            tableEntry.HorizontalTextAlignment = TextAlignment.End;
            Assert.Equal(GravityFlags.Right, control.Gravity);
            tableEntry.HorizontalTextAlignment = TextAlignment.Center;
            Assert.Equal(GravityFlags.CenterHorizontal, control.Gravity);
        }
    }
}
