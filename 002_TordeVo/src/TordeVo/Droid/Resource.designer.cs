namespace TordeVo.Droid
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource
    {
        public partial class Drawable
        {
            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }

            // aapt resource value: 0x7f020001
            public const int list_selector = 2130837505;
        }

        public partial class Id
        {
            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }

            // aapt resource value: 0x7f090000
            public const int action_bar = 2131296256;
        }
    }
}
