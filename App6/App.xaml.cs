/*
 * Starts the Xamarin.Forms application by loading its XAML and showing MainPage as the root page;
 * the lifecycle hooks do nothing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace App6
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            // The page is created only when no main page is set yet.
            if (MainPage == null) {
                InitializeComponent();
                MainPage = new MainPage();
            }
           
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
