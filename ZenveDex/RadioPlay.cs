using Xamarin.Forms;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Android.Widget;
using Android.Views;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using App6;


/// <summary>
/// Started by the notification's play button; it runs the page script that starts the radio in the
/// web view.
/// </summary>
[Service]
class RadioPlay : Service
{
    public override IBinder OnBind(Intent intent)
    {
        return null;
    }
    public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
    {
        // Setting Source to a javascript: URL runs the script in the loaded page rather than
        // navigating away. A process the sticky service restarted has no page to run it in.
        if (MainPage.vsitem != null)
            MainPage.vsitem.Source = "javascript:window.SkyRadyoCal();";
        return StartCommandResult.Sticky;
    }
}
