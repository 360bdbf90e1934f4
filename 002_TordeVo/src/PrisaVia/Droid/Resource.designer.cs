namespace PrisaVia.Droid
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource
    {
        public partial class Layout
        {
            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }

            // aapt resource value: 0x7f030000
            public const int Tabs = 2130903040;

            // aapt resource value: 0x7f030001
            public const int Toolbar = 2130903041;
        }

        public partial class Style
        {
            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }
        }

        public partial class Xml
        {
            static Xml()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Xml()
            {
            }

            // aapt resource value: 0x7f080000
            public const int file_paths = 2131230720;
        }
    }
}
