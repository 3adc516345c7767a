/*
 * Registered with Xamarin.Forms' DependencyService as IAndroidService, it lets shared code start
 * and stop the DataSource foreground service, forward a state code to INotification, and set the
 * Facebook app id at runtime. Every call uses the application context held in one static field.
 */
using static App6.MainPage;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms;

[assembly: Dependency(typeof(ZenveDex.AndroidServiceHelper))]
namespace ZenveDex {
    class AndroidServiceHelper : IAndroidService
    {

        static Context context = global::Android.App.Application.Context;

        public void StartService()
        {
            var intent = new Intent(context, typeof(DataSource));
            // From API 26 on, a background start must use StartForegroundService, and the service
            // must then call StartForeground promptly, which DataSource.OnStartCommand does.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                context.StartForegroundService(intent);
            }
            else
            {
                context.StartService(intent);
            }
        }

        public void StopService()
        {
            var intent = new Intent(context, typeof(DataSource));
            context.StopService(intent);
        }

        /// <summary>
        /// durum uses the same "1"/"2"/"3"/other codes that Nguncelle expects.
        /// </summary>
        public void Sguncelle(string durum)
        {
            DependencyService.Get<INotification>().Nguncelle(durum);
        }

        [System.Obsolete]
        public void faceappchange(string fbID) {
                   // The id is assigned before SdkInitialize so that initialization reads the new
                   // value.
                   Xamarin.Facebook.FacebookSdk.ApplicationId = fbID;
                  Xamarin.Facebook.FacebookSdk.SdkInitialize(context);
         }
    }
}
