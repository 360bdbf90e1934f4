// Stand-in for Xamarin.Forms' Android platform, which needs a device. Forms.Init gives Forms its
// platform services and registers the exported renderers and effects; LoadApplication gives the
// activity the toolbar that Forms would show, its menu holding the shown page's toolbar items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin
{
    public static class FormsMaps
    {
        /// <summary>
        /// Does nothing here, unlike Xamarin.Forms.Maps, whose Init prepares the Android maps
        /// services.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle)
        {
        }
    }
}

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        public static void SetFlags(params string[] flags)
        {
            Device.SetFlags(flags);
        }

        public static void Init(Context activity, Bundle bundle)
        {
            var services = new AndroidPlatformServices();
            Device.PlatformServices = services;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(services);
            // The idiom is always Phone here, whereas Forms on Android picks Phone or Tablet from
            // the device's screen.
            Device.SetIdiom(TargetIdiom.Phone);
            // Only Entry and ListView get renderers here; Forms registers renderers for all its
            // built-in views itself.
            Registrar.Registered.Register(typeof(Entry), typeof(EntryRenderer));
            Registrar.Registered.Register(typeof(ListView), typeof(ListViewRenderer));
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        private class AndroidPlatformServices : IPlatformServices, ISystemResourcesProvider, IIsolatedStorageFile
        {
            public bool IsInvokeRequired => false;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            /// <summary>
            /// The action runs at once on the calling thread, whereas Forms posts it to the Android
            /// main looper and returns.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public IResourceDictionary GetSystemResources() => new ResourceDictionary();

            /// <summary>
            /// This throws, whereas Forms supplies a ticker that drives its animations.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();

            public string GetHash(string input) => throw new NotSupportedException();

            public string GetMD5Hash(string input) => throw new NotSupportedException();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();

            public Color GetNamedColor(string name) => throw new NotSupportedException();

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => this;

            // No image cache is kept here: the store answers that its folders are there and opens no file.
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);

            public Task CreateDirectoryAsync(string path) => throw new NotSupportedException();

            public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => throw new NotSupportedException();

            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

            public void QuitApplication() => throw new NotSupportedException();

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
        }
    }

    public class ImageLoaderSourceHandler
    {
        public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
        {
            using (var http = new HttpClient())
            {
                return new Bitmap(await http.GetByteArrayAsync(((UriImageSource)imagesource).Uri, cancelationToken));
            }
        }
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, global::Android.Views.View>
    {
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);
    }

    public static class Platform
    {
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
            renderer.SetElement(element);
            return renderer;
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
    }

    public abstract class ViewRenderer<TView, TNativeView> : ViewGroup, IVisualElementRenderer, IEffectControlProvider
        where TView : View where TNativeView : global::Android.Views.View, new()
    {
        protected ViewRenderer(Context context)
        {
        }

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        public void SetElement(VisualElement element)
        {
            this.Element = (TView)element;
            this.Control = this.Control ?? new TNativeView();
            this.Element.PropertyChanged += this.OnElementPropertyChanged;
            this.OnElementChanged(new ElementChangedEventArgs<TView>());
            this.Element.EffectControlProvider = this;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            (effect as PlatformEffect)?.SetContainer(this);
            (effect as PlatformEffect)?.SetControl(this.Control);
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected void UpdateFont()
        {
            this.Control.Typeface = this.Element.FontFamily;
        }
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context)
        {
        }
    }

    public class FormsAppCompatActivity : Activity
    {
        // aapt's id for @+id/action_bar, the root of the app's Toolbar layout.
        private const int ActionBarId = 2131296256;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            Xamarin.Forms.Application.SetCurrentApplication(application);
            // The toolbar is built here with a fixed id and without reading ToolbarResource,
            // whereas FormsAppCompatActivity inflates its toolbar from that layout.
            this.AddContentView(new Toolbar { Id = ActionBarId, Menu = new ToolbarMenu(application) });
        }

        private class ToolbarMenu : IMenu
        {
            private readonly Application _application;
            private readonly Dictionary<ToolbarItem, MenuItem> _items = new Dictionary<ToolbarItem, MenuItem>();

            public ToolbarMenu(Application application)
            {
                this._application = application;
            }

            private IList<ToolbarItem> ToolbarItems => ((this._application.MainPage as NavigationPage)?.CurrentPage ?? this._application.MainPage).ToolbarItems;

            public int Size() => this.ToolbarItems.Count;

            public IMenuItem GetItem(int index)
            {
                var item = this.ToolbarItems[index];
                if (!this._items.TryGetValue(item, out var menuItem))
                {
                    this._items[item] = menuItem = new MenuItem();
                }
                return menuItem;
            }
        }

        private class MenuItem : IMenuItem
        {
            public Drawable Icon { get; private set; }

            public IMenuItem SetIcon(Drawable icon)
            {
                this.Icon = icon;
                return this;
            }
        }
    }
}
