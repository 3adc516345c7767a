/*
 * Builds and updates one ongoing notification whose content is a custom RemoteViews layout with a
 * title and one button. Nguncelle rewrites the title, button image and button action in the shared
 * layout for a state code, then rebuilds the notification through ReturnNotif and reposts it under
 * id 1. DataSource passes the same id to StartForeground, so the foreground notification is
 * replaced in place. ReturnNotif also creates the notification channel on API 26 and above.
 */
using AndroidX.Core.App;
using static App6.MainPage;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Xamarin.Forms;

[assembly: Dependency(typeof(ZenveDex.NotificationHelper))]
namespace ZenveDex {
    class NotificationHelper : INotification
    {
        #region Private Definitions

        /// <summary>
        /// The builder and the channel share this id. On API 26 and above the notification only
        /// shows if a channel with this id exists.
        /// </summary>
        static string foregroundChannelId = "DummyBase";
        static Context context = global::Android.App.Application.Context;

        /// <summary>
        /// Nguncelle edits this layout and ReturnNotif embeds it. Edits persist between calls, so
        /// each branch of Nguncelle sets the title, the image and the click action, and no earlier
        /// state's values are left behind.
        /// </summary>
        RemoteViews notificationLayout = new RemoteViews("com.evvivex.zenvedex", Resource.Layout.notification_custom);
        #endregion

    
        public void Nguncelle(string durum)
        {
            if (durum == "1")
            {
                var playIntent = new Intent(context, typeof(RadioPlay));
                playIntent.AddFlags(ActivityFlags.GrantReadUriPermission
                    | ActivityFlags.FromBackground
                    | ActivityFlags.IncludeStoppedPackages
                    | ActivityFlags.GrantPrefixUriPermission
                    | ActivityFlags.RequireNonBrowser
                    | ActivityFlags.MatchExternal
                    | ActivityFlags.LaunchAdjacent
                    | ActivityFlags.RetainInRecents);
                // Immutable is the required mutability choice from API 31 on. The stop intent also
                // uses request code 1, but the two intents target different service classes, so
                // they resolve to separate PendingIntents.
                var pendingIntent = PendingIntent.GetService(context, 1, playIntent, PendingIntentFlags.Immutable);
                notificationLayout.SetTextViewText(Resource.Id.notification_custom_title, "Radyo Çalmıyor");
                notificationLayout.SetImageViewResource(Resource.Id.notification_custom_btnPlayOrStop, Resource.Drawable.playcv);
                notificationLayout.SetOnClickPendingIntent(Resource.Id.notification_custom_btnPlayOrStop, pendingIntent);
            }
            else if (durum == "2")
            {
                var stopIntent = new Intent(context, typeof(RadioStop));
                stopIntent.AddFlags(ActivityFlags.GrantReadUriPermission
                | ActivityFlags.FromBackground
                | ActivityFlags.IncludeStoppedPackages
                | ActivityFlags.GrantPrefixUriPermission
                | ActivityFlags.RequireNonBrowser
                | ActivityFlags.MatchExternal
                | ActivityFlags.LaunchAdjacent
                | ActivityFlags.RetainInRecents);
                var pendingIntent = PendingIntent.GetService(context, 1, stopIntent, PendingIntentFlags.Immutable);
                notificationLayout.SetTextViewText(Resource.Id.notification_custom_title, "Radyo Çalıyor");
                notificationLayout.SetImageViewResource(Resource.Id.notification_custom_btnPlayOrStop, Resource.Drawable.durcv);
                notificationLayout.SetOnClickPendingIntent(Resource.Id.notification_custom_btnPlayOrStop, pendingIntent);
            }
            else if (durum == "3")
            {
                // "3" and any other code both make the button open MainActivity and differ only in
                // title text. For example, the "0" sent by DataSource at start lands in the last
                // branch.
                var OKYIntent = new Intent(context, typeof(MainActivity));
                OKYIntent.AddFlags(ActivityFlags.SingleTop);
                var OKYpendingIntent = PendingIntent.GetActivity(context, 0, OKYIntent, PendingIntentFlags.Immutable);
                notificationLayout.SetTextViewText(Resource.Id.notification_custom_title, "Bağlantı Kesildi");
                notificationLayout.SetImageViewResource(Resource.Id.notification_custom_btnPlayOrStop, Resource.Drawable.okeylogo);
                notificationLayout.SetOnClickPendingIntent(Resource.Id.notification_custom_btnPlayOrStop, OKYpendingIntent);
            }
            else
            {
                var OKYIntent = new Intent(context, typeof(MainActivity));
                OKYIntent.AddFlags(ActivityFlags.SingleTop);
                var OKYpendingIntent = PendingIntent.GetActivity(context, 0, OKYIntent, PendingIntentFlags.Immutable);
                notificationLayout.SetTextViewText(Resource.Id.notification_custom_title, "Hoş Geldiniz");
                notificationLayout.SetImageViewResource(Resource.Id.notification_custom_btnPlayOrStop, Resource.Drawable.okeylogo);
                notificationLayout.SetOnClickPendingIntent(Resource.Id.notification_custom_btnPlayOrStop, OKYpendingIntent);
            }    
            // This is resolved through DependencyService, whose default global instance is the
            // object Nguncelle was called on. The layout just edited is therefore the one built
            // into the notification.
            var notification = DependencyService.Get<INotification>().ReturnNotif();
            var notificationManager = NotificationManagerCompat.From(context);
            // Reusing id 1 replaces the notification DataSource posted with StartForeground
            // instead of adding a second one.
            notificationManager.Notify(1, notification);
        }


        public Notification ReturnNotif()
        {
            var resultIntent = new Intent(context, typeof(MainActivity));
            resultIntent.AddFlags(ActivityFlags.ClearTop
          | ActivityFlags.SingleTop);
            resultIntent.PutExtra("Title", "Message");

            // Tapping the notification body reopens MainActivity. ClearTop with SingleTop reuses
            // an instance already in the task instead of stacking a new one.
            var pIntent = PendingIntent.GetActivity(context, 0, resultIntent, PendingIntentFlags.Immutable);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(context, foregroundChannelId)
                .SetSmallIcon(Resource.Mipmap.icon)
                .SetContent(notificationLayout)
                .SetOngoing(true)
                .SetAutoCancel(false)
                .SetSilent(true)
                .SetOnlyAlertOnce(true)
                .SetCategory("service")
                .SetContentIntent(pIntent);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Creating a channel whose id already exists leaves its importance unchanged, so
                // repeated calls keep what the first creation set.
                var notificationChannel = new NotificationChannel(foregroundChannelId, "Title", Android.App.NotificationImportance.High);
                notificationChannel.Importance = NotificationImportance.High;
                notificationChannel.EnableLights(true);


                if (context.GetSystemService(Context.NotificationService) is NotificationManager notificationManager)
                {
                    builder.SetChannelId(foregroundChannelId);

                    notificationManager.CreateNotificationChannel(notificationChannel);
                }
            }

            var notification = builder.Build();
            // Assigning replaces every flag Build set and leaves exactly these three. NoClear and
            // OngoingEvent keep the user from dismissing the notification.
            notification.Flags = NotificationFlags.NoClear | NotificationFlags.OngoingEvent | NotificationFlags.ForegroundService;
            return notification;
        }
    }
}
