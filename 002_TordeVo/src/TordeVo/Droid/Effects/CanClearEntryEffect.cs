/*
 * Android platform effect that casts the attached control to an EditText, turns off text selection
 * and removes its key listener; detaching undoes none of this.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using TordeVo.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("CanClearEntry")]
[assembly: ExportEffect(typeof(CanClearEntryEffect), nameof(CanClearEntryEffect))]

namespace TordeVo.Droid.Effects
{
    public class CanClearEntryEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            // The cast throws if the effect is attached to an element whose native control is not
            // an EditText.
            var control = (EditText)Control;
            control.SetTextIsSelectable(false);
            control.SetOnKeyListener(null);
        }

        protected override void OnDetached()
        {
        }
    }
}
