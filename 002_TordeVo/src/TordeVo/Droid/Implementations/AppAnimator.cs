/*
 * Reports whether animations can run by reading the system animator duration scale; a missing
 * setting defaults to 0, and a scale of 0 means they cannot.
 */
using Android.App;
using Android.Provider;
using TordeVo.Helpers;

namespace TordeVo.Droid.Implementations
{
    public class AppAnimator : IAppAnimator
    {
        public bool CanRunAnimations()
        {
            float animationScale = Settings.Global.GetFloat(Application.Context.ContentResolver, Settings.Global.AnimatorDurationScale, 0);
            return !(animationScale == 0);
        }
    }
}
