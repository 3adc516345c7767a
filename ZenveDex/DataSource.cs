/*
 * Runs as the app's foreground service: on each start it takes the notification from
 * INotification, posts it as the foreground notification with id 1, and then has INotification
 * redraw it in its default state.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using static App6.MainPage;
using Xamarin.Forms;

[Service]
public class DataSource : Service
{
    public DataSource()
    {

    }

    public override IBinder OnBind(Intent intent)
    {
        return null;
    }
    public const int ServiceRunningNotifID = 9000;
    public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
    {
        var notification = DependencyService.Get<INotification>().ReturnNotif();
        StartForeground(1, notification);
        // "0" matches none of Nguncelle's specific codes, so it falls to its final branch, which
        // sets the welcome title and a button that opens MainActivity.
        DependencyService.Get<INotification>().Nguncelle("0");
        // Sticky makes the system restart the service after killing it, running this method again
        // with a null intent.
        return StartCommandResult.Sticky;
    }
}
