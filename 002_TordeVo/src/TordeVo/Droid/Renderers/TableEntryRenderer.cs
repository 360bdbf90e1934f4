/*
 * Android renderer for TableEntry that draws the entry with a transparent background and a
 * 10-pixel left padding. It maps the Forms horizontal text alignment to native gravity, both when
 * the element is set and whenever that property changes, and refreshes the font when FontFamily
 * changes. The file also defines KeyboardExtensions, which converts a Forms Keyboard into Android
 * input-type flags.
 */
using System.ComponentModel;
using Android.Content;
using Android.Text;
using Android.Views;
using TordeVo.Controls;
using TordeVo.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(TableEntry), typeof(TableEntryRenderer))]

namespace TordeVo.Droid.Renderers
{
    internal static class KeyboardExtensions
    {
        public static InputTypes ToInputType(this Keyboard self)
        {
            // Every branch below assigns ret, so this starting value is never returned.
            InputTypes ret =  0;

            // Only the built-in static Keyboard instances match; any other keyboard falls through
            // to InputTypes.Null.
            if (self == Keyboard.Default)
                ret = InputTypes.ClassText;
            else if (self == Keyboard.Chat)
                ret = InputTypes.ClassText | InputTypes.TextFlagCapSentences | InputTypes.TextFlagNoSuggestions;
            else if (self == Keyboard.Email)
                ret = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            else if (self == Keyboard.Numeric)
                ret = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            else if (self == Keyboard.Telephone)
                ret = InputTypes.ClassPhone;
            else if (self == Keyboard.Text)
                ret = InputTypes.ClassText | InputTypes.TextFlagCapSentences;
            else if (self == Keyboard.Url)
                ret = InputTypes.ClassText | InputTypes.TextVariationUri;
            else
                ret = InputTypes.Null;

            return ret;
        }
    }

    public class TableEntryRenderer : EntryRenderer
    {
        public TableEntryRenderer(Context ctx) : base(ctx)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            // The base call creates Control, so the native settings below must come after it.
            base.OnElementChanged(e);

            Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
            // The padding values are raw pixels, not density-independent units.
            Control.SetPadding(10, 0, 0, 0);

            UpdateGravity();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Entry.HorizontalTextAlignmentProperty.PropertyName)
            {
                UpdateGravity();
            }
            else if (e.PropertyName == Entry.FontFamilyProperty.PropertyName)
            {
                this.UpdateFont();
            }
        }

        private void UpdateGravity()
        {
            // The renderer is registered for TableEntry, so Element is expected to be that type.
            TableEntry entry = (TableEntry)Element;

            // Center and any value other than Start or End keep this default; for example, End
            // gives Right.
            GravityFlags flag = GravityFlags.CenterHorizontal;

            if (entry.HorizontalTextAlignment == Xamarin.Forms.TextAlignment.Start)
                flag = GravityFlags.Left;
            else if (entry.HorizontalTextAlignment == Xamarin.Forms.TextAlignment.End)
                flag = GravityFlags.Right;

            Control.Gravity = flag;
        }
    }

}
