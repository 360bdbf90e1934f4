// Stand-in for the Android host (Mono.Android's Android.*, Java.*, Javax.Crypto) and the support
// libraries: it keeps what the app hands it; Base64 and RSA hand on to .NET's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android
{
    public static class Resource
    {
        public static class Color
        {
            // android.R.color.transparent
            public const int Transparent = 17170445;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label, Icon, Theme;
        public ScreenOrientation ScreenOrientation;
        public ConfigChanges ConfigurationChanges;
        public LaunchMode LaunchMode;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
    }

    public class Application : Context
    {
        public Application(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
            Context = this;
        }

        public static Context Context { get; private set; }

        public virtual void OnCreate()
        {
        }
    }

    // The Perform methods are where Android calls the protected lifecycle methods.
    public class Activity : Context
    {
        private readonly List<View> _views = new List<View>();

        public Application Application => (Application)Android.App.Application.Context;

        public Intent Intent { get; set; }

        public ScreenOrientation RequestedOrientation { get; set; }

        public void PerformCreate(Bundle savedInstanceState) => this.OnCreate(savedInstanceState);

        public void PerformResume() => this.OnResume();

        public void PerformNewIntent(Intent intent) => this.OnNewIntent(intent);

        /// <summary>
        /// Searches only views added through AddContentView, unlike Android, which searches the
        /// whole view hierarchy.
        /// </summary>
        public View FindViewById(int id) => this._views.Find(v => v.Id == id);

        public void AddContentView(View view) => this._views.Add(view);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        private static readonly ContentResolver _contentResolver = new ContentResolver();

        public ContentResolver ContentResolver => _contentResolver;

        /// <summary>
        /// Built from the class's namespace in lower case, unlike Android, which gives the
        /// manifest's package name.
        /// </summary>
        public string PackageName => this.GetType().Namespace.ToLowerInvariant();

        public List<Intent> StartedIntents { get; } = new List<Intent>();

        /// <summary>
        /// Only records the intent, unlike Android, which starts the activity.
        /// </summary>
        public void StartActivity(Intent intent) => this.StartedIntents.Add(intent);
    }

    public class ContentResolver
    {
        public List<(Android.Net.Uri Uri, ContentValues Values)> Rows { get; } = new List<(Android.Net.Uri, ContentValues)>();

        public Dictionary<string, string> GlobalSettings { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Stores the row and returns the URI with the running row count appended, unlike Android,
        /// where the content provider chooses the row and its URI.
        /// </summary>
        public Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
        {
            this.Rows.Add((uri, values));
            return Android.Net.Uri.Parse(uri + "/" + this.Rows.Count);
        }
    }

    public class ContentValues : Dictionary<string, object>
    {
        public void Put(string key, object value) => this[key] = value;
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        ClearTask = 32768,
        NewTask = 268435456
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        /// <summary>
        /// The action is ignored here, unlike Android, which stores it on the intent.
        /// </summary>
        public Intent(string action)
        {
        }

        public string Type { get; private set; }

        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent("android.intent.action.CHOOSER").PutExtra(ExtraIntent, target).PutExtra("android.intent.extra.TITLE", title);
        }

        public Intent SetType(string type)
        {
            this.Type = type;
            return this;
        }

        /// <summary>
        /// Flags are ignored here, unlike Android, which sets them on the intent.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags)
        {
            return this;
        }

        public Intent PutExtra(string name, object value)
        {
            this.Extras[name] = value;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Landscape = 0,
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum LaunchMode
    {
        SingleTop = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Portrait = 1,
        Landscape
    }

    public class Configuration
    {
        public Orientation Orientation { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle : Dictionary<string, string>
    {
        public void PutCharSequence(string key, string value) => this[key] = value;
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at 29 and settable, unlike Android, where it is read-only and comes from the
            /// device.
            /// </summary>
            public static int SdkInt { get; set; } = 29;
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        public static Java.IO.File ExternalStorageDirectory { get; set; } = new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sdcard"));

        /// <summary>
        /// Creates the parent folder of the returned path, unlike Android, which creates no
        /// directory here.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var path = System.IO.Path.Combine(ExternalStorageDirectory.AbsolutePath, type);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            return new Java.IO.File(path);
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _uri;

        private Uri(string uri)
        {
            this._uri = uri;
        }

        public string LastPathSegment => this._uri.Substring(this._uri.LastIndexOf('/') + 1);

        public static Uri Parse(string uri) => new Uri(uri);

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public override string ToString() => this._uri;
    }
}

namespace Android.Provider
{
    public static class CalendarContract
    {
        public static class Events
        {
            public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.calendar/events");
        }

        public static class Reminders
        {
            public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.calendar/reminders");
        }
    }

    public static class Settings
    {
        public static class Global
        {
            public const string AnimatorDurationScale = "animator_duration_scale";

            public static float GetFloat(ContentResolver resolver, string name, float def)
            {
                return resolver.GlobalSettings.TryGetValue(name, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : def;
            }
        }
    }
}

namespace Android.Util
{
    public enum Base64Flags
    {
        Default = 0
    }

    public static class Base64
    {
        public static byte[] Decode(string str, Base64Flags flags) => Convert.FromBase64String(str);

        /// <summary>
        /// Flags are ignored and Convert.ToBase64String adds no line breaks, unlike Android, whose
        /// Default flag wraps the output into lines.
        /// </summary>
        public static string EncodeToString(byte[] input, Base64Flags flags) => Convert.ToBase64String(input);
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        NumberFlagDecimal = 8192,
        TextFlagCapSentences = 16384,
        TextFlagNoSuggestions = 524288
    }
}

namespace Android.Views
{
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        Left = 3,
        Right = 5
    }

    public class View
    {
        public int Id { get; set; }

        public object Background { get; private set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public bool Clickable { get; set; } = true;

        public object OnKeyListener { get; private set; }

        public void SetBackgroundColor(Color color) => this.Background = color;

        public void SetOnKeyListener(object listener) => this.OnKeyListener = listener;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            this.PaddingLeft = left;
            this.PaddingTop = top;
            this.PaddingRight = right;
            this.PaddingBottom = bottom;
        }
    }

    public class ViewGroup : View
    {
        public bool TouchscreenBlocksFocus { get; set; }
    }

    public interface IMenuItem
    {
        Drawable Icon { get; }

        IMenuItem SetIcon(Drawable icon);
    }

    public interface IMenu
    {
        int Size();

        IMenuItem GetItem(int index);
    }
}

namespace Android.Widget
{
    public enum ChoiceMode
    {
        None = 0,
        Single = 1
    }

    public class TextView : View
    {
        public GravityFlags Gravity { get; set; }

        public string Typeface { get; set; }

        public bool TextIsSelectable { get; private set; }

        public void SetTextIsSelectable(bool selectable) => this.TextIsSelectable = selectable;
    }

    public class EditText : TextView
    {
    }

    public class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
        }
    }

    public class ListView : AdapterView
    {
        /// <summary>
        /// Starts as Single, unlike Android, where a ListView starts with no choice mode.
        /// </summary>
        public ChoiceMode ChoiceMode { get; set; } = ChoiceMode.Single;

        public int Selector { get; private set; }

        public Color CacheColorHint { get; set; }

        public void SetSelector(int resID) => this.Selector = resID;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int r, int g, int b, int a)
        {
            this._argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public static Color Transparent => new Color(0, 0, 0, 0);
    }

    // Holds the image's encoded bytes, which Compress writes as they came: no image is decoded here.
    public class Bitmap
    {
        private readonly byte[] _bytes;

        public Bitmap(byte[] bytes)
        {
            this._bytes = bytes;
        }

        public enum CompressFormat
        {
            Jpeg,
            Png
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(this._bytes, 0, this._bytes.Length);
            return true;
        }
    }

    public class Rect
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
    }

    public class Paint
    {
        public enum Align
        {
            Center = 1
        }

        public Color Color { get; set; }

        public float TextSize { get; set; }

        public Align TextAlign { get; set; }
    }

    // Draws nothing: there is no screen here.
    public class Canvas
    {
        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
        public Rect Bounds { get; set; } = new Rect();

        public abstract void Draw(Canvas canvas);
    }

    public class LayerDrawable : Drawable
    {
        private readonly Drawable[] _layers;

        public LayerDrawable(Drawable[] layers)
        {
            this._layers = layers;
        }

        public int NumberOfLayers => this._layers.Length;

        public Drawable GetDrawable(int index) => this._layers[index];

        public override void Draw(Canvas canvas)
        {
            foreach (var layer in this._layers)
            {
                layer.Bounds = this.Bounds;
                layer.Draw(canvas);
            }
        }
    }
}

namespace Android.Support.V4.App
{
    public class NotificationCompat
    {
        public class Builder
        {
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // The URI is the authority plus the file name, unlike Android, which maps the path
            // through the provider's configured paths.
            return Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetFileName(file.AbsolutePath));
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public IMenu Menu { get; set; }
    }
}

namespace Java.IO
{
    public class File
    {
        public const string Separator = "/";

        public File(string path)
        {
            this.AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; private set; }
    }
}

namespace Java.Math
{
    public class BigDecimal
    {
        private readonly decimal _value;

        public BigDecimal(string val)
        {
            this._value = decimal.Parse(val, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public override string ToString() => this._value.ToString(CultureInfo.InvariantCulture);
    }
}

namespace Java.Util
{
    public class Currency
    {
        public string CurrencyCode { get; private set; }

        public static Currency GetInstance(string currencyCode) => new Currency { CurrencyCode = currencyCode };
    }
}

namespace Java.Security
{
    public class KeyFactory
    {
        /// <summary>
        /// The algorithm name is ignored and every key comes back as a .NET RSA key, unlike
        /// Android, which selects the factory by name.
        /// </summary>
        public static KeyFactory GetInstance(string algorithm) => new KeyFactory();

        public RSA GeneratePublic(Spec.X509EncodedKeySpec keySpec)
        {
            var rsa = RSA.Create();
            rsa.ImportSubjectPublicKeyInfo(keySpec.Encoded, out _);
            return rsa;
        }
    }
}

namespace Java.Security.Spec
{
    public class X509EncodedKeySpec
    {
        public X509EncodedKeySpec(byte[] encodedKey)
        {
            this.Encoded = encodedKey;
        }

        public byte[] Encoded { get; private set; }
    }
}

namespace Javax.Crypto
{
    public enum CipherMode
    {
        EncryptMode = 1
    }

    // RSA with PKCS#1 padding, the one transformation that the app asks for.
    public class Cipher
    {
        private RSA _key;

        public static Cipher GetInstance(string transformation) => new Cipher();

        public void Init(CipherMode opmode, RSA key) => this._key = key;

        public byte[] DoFinal(byte[] input) => this._key.Encrypt(input, RSAEncryptionPadding.Pkcs1);
    }
}
