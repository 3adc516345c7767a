/*
 * Hosts the Xamarin.Forms app as the launcher activity: it initializes Essentials, Forms and the
 * Facebook client, loads App, and starts the foreground service through IAndroidService. When it
 * is destroyed, it stops that service and ends the process. Activity results and permission
 * results are forwarded to the Facebook client and Essentials so that their pending flows
 * complete.
 */
using System.Diagnostics;

using Android.App;
using Android.Content;
using Android.OS;
using App6;
using static App6.MainPage;
using AndroidX.Core.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Runtime;



namespace ZenveDex
{
   [Activity (Label = "@string/app_name", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = (Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.UiMode | Android.Content.PM.ConfigChanges.ScreenLayout | Android.Content.PM.ConfigChanges.SmallestScreenSize))]
    public class MainActivity : FormsAppCompatActivity
    {


        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The tab and toolbar layouts are set before base.OnCreate so the activity's own setup
            // can use them.
            global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());

            Plugin.FacebookClient.FacebookClientManager.Initialize(this);
            // Forms.Init has already run, and DependencyService needs it to find the [assembly:
            // Dependency] registrations. The service starts only after the app is loaded.
            DependencyService.Get<IAndroidService>().StartService();
        }

        [System.Obsolete]
        public void Fbinit()
        {
            Xamarin.Facebook.FacebookSdk.SdkInitialize(this);
            Plugin.FacebookClient.FacebookClientManager.Initialize(this);
        }



        protected override void OnDestroy()
        {
            DependencyService.Get<IAndroidService>().StopService();
            base.OnDestroy();
            // The service is stopped before base.OnDestroy, and the process is then killed, so the
            // app's process ends together with the activity.
            Process.GetCurrentProcess().Kill();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);

            Plugin.FacebookClient.FacebookClientManager.OnActivityResult(requestCode, resultCode, intent);
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            global::Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
