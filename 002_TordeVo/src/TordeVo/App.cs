/*
 * Prism application that registers no types and, once initialized, shows an empty ContentPage
 * inside a NavigationPage.
 */
using Prism;
using Prism.Ioc;
using Prism.Unity;
using Xamarin.Forms;

namespace PrisaVia
{
    public class App : PrismApplication
    {
        public App(IPlatformInitializer initializer) : base(initializer)
        {
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }

        protected override void OnInitialized()
        {
            this.MainPage = new NavigationPage(new ContentPage());
        }
    }
}
