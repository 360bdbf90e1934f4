/*
 * Android platform effect that restyles a native ListView when attached: it disables choice mode
 * and clicking, applies the app's list_selector drawable, and makes the cache colour hint
 * transparent. OnDetached restores nothing, so these settings stay on the control.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;

using Android.Graphics;
using TordeVo.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(ListViewItemSelectedEffect), nameof(ListViewItemSelectedEffect))]

namespace TordeVo.Droid.Effects
{
    public class ListViewItemSelectedEffect : PlatformEffect
    {
        Xamarin.Forms.Color _backgroundColor;

        /// <summary>
        /// Holds the attached native list, set in OnAttached.
        /// </summary>
        Android.Widget.ListView control = null;

        protected override void OnAttached()
        {
            var control = (Android.Widget.ListView)Control;
            this.control = control;

            control.ChoiceMode = Android.Widget.ChoiceMode.None;
            control.Clickable = false;

            control.SetSelector(Android.Resource.Color.Transparent);
            // Replaces the transparent selector set on the line above, so list_selector is the
            // selector that takes effect.
            control.SetSelector(Resource.Drawable.list_selector);

            // TouchscreenBlocksFocus is set only when the API level is above 19.
            if ((int)Build.VERSION.SdkInt > 19)
            {
                control.TouchscreenBlocksFocus = true;
            }
            control.CacheColorHint = Android.Graphics.Color.Transparent;
            // Overwrites the previous assignment with the same transparent colour, converted from
            // the Forms colour.
            control.CacheColorHint = Xamarin.Forms.Color.Transparent.ToAndroid();
        }

        void TableView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }

        protected override void OnDetached()
        {
        }

        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Changes with no property name return early and never reach the base handler.
            if (args.PropertyName == null)
            {
                return;
            }

            base.OnElementPropertyChanged(args);
        }
    }
}
