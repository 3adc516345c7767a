// Stand-in for the part of Mono.Android and AndroidX.Core that the app calls: one Android device in
// this process, with its activities, services, notifications, pending intents and media player.
// It prints what a person would see on the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }
    public enum StartCommandResult { Sticky = 1, NotSticky = 2 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }
    public enum NotificationImportance { High = 4 }
    [Flags] public enum NotificationFlags { OngoingEvent = 2, OnlyAlertOnce = 8, AutoCancel = 16, NoClear = 32, ForegroundService = 64 }
    [Flags] public enum PendingIntentFlags { Immutable = 67108864 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    /// <summary>
    /// What the system uses to run an activity's lifecycle.
    /// </summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.OnCreate(icicle);

        public void CallActivityOnDestroy(Activity activity) => activity.OnDestroy();
    }

    public abstract class Service : Context
    {
        internal int ForegroundId;

        public abstract IBinder OnBind(Intent intent);

        public abstract StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId);

        public void StartForeground(int id, Notification notification)
        {
            ForegroundId = id;
            NotificationManager.Device.Notify(id, notification);
        }
    }

    public class Notification
    {
        public int Icon { get; set; }
        public string ChannelId { get; set; }
        public string Category { get; set; }
        public RemoteViews ContentView { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public NotificationFlags Flags { get; set; }
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; set; }
        public bool Lights { get; private set; }

        public void EnableLights(bool lights) => Lights = lights;
    }

    /// <summary>
    /// The device's status bar: the posted notifications by id; a post under the same id replaces.
    /// </summary>
    public class NotificationManager
    {
        internal static readonly NotificationManager Device = new NotificationManager();
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        public Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel) => channels.TryAdd(channel.Id, channel);

        public void Notify(int id, Notification notification)
        {
            Posted[id] = notification;
            Console.WriteLine($"notification {id}: {notification.ContentView}");
        }

        public void Cancel(int id)
        {
            if (Posted.Remove(id))
                Console.WriteLine($"notification {id} removed");
        }
    }

    public class PendingIntent
    {
        readonly Context context;
        readonly bool service;

        PendingIntent(Context context, Intent intent, bool service)
        {
            this.context = context;
            Intent = intent;
            this.service = service;
        }

        public Intent Intent { get; }

        /// <summary>
        /// The request code and flags are ignored and each call makes a new object, unlike Android,
        /// which hands back the existing PendingIntent for an equal intent and request code and
        /// honours the flags.
        /// </summary>
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent, true);

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent, false);

        /// <summary>
        /// An activity intent is only printed and no activity is started, unlike Android, which
        /// would launch the activity or bring it forward.
        /// </summary>
        public void Send()
        {
            Console.WriteLine((service ? "starts " : "brings forward ") + Intent.Component.Name);
            if (service)
                context.StartService(Intent);
        }
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, FromBackground = 4, IncludeStoppedPackages = 32, GrantPrefixUriPermission = 128,
        RequireNonBrowser = 1024, MatchExternal = 2048, LaunchAdjacent = 4096, RetainInRecents = 8192,
        ClearTop = 67108864, SingleTop = 536870912
    }

    public class Context
    {
        public const string NotificationService = "notification";
        static readonly Dictionary<Type, Service> running = new Dictionary<Type, Service>();
        static int lastStartId;

        /// <summary>
        /// Creates the service the intent names, unless it runs already, and hands it the intent.
        /// </summary>
        public void StartService(Intent service)
        {
            if (!running.TryGetValue(service.Component, out var instance))
                running[service.Component] = instance = (Service)Activator.CreateInstance(service.Component, true);
            instance.OnStartCommand(service, 0, ++lastStartId);
        }

        /// <summary>
        /// Same as StartService here, while Android also expects the service to call
        /// StartForeground soon after and stops it otherwise.
        /// </summary>
        public void StartForegroundService(Intent service) => StartService(service);

        public bool StopService(Intent name)
        {
            if (!running.Remove(name.Component, out var instance))
                return false;
            Console.WriteLine($"service {name.Component.Name} stopped");
            NotificationManager.Device.Cancel(instance.ForegroundId);
            return true;
        }

        /// <summary>
        /// Names other than the notification service give null here, while Android returns the
        /// matching system service.
        /// </summary>
        public object GetSystemService(string name) => name == NotificationService ? NotificationManager.Device : null;
    }

    public class Intent
    {
        public Intent(Context packageContext, Type type) => Component = type;

        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048 }
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.OS
{
    public enum BuildVersionCodes { O = 26 }

    public class Bundle
    {
    }

    public interface IBinder
    {
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at O here, while Android reports the device's own API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Rewrites library resource ids into the app's; the app here uses none.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Views
{
    public class View
    {
    }
}

namespace Android.Widget
{
    /// <summary>
    /// A layout drawn in another process: keeps the text, image and click intent set on each view id.
    /// </summary>
    public class RemoteViews
    {
        readonly Dictionary<int, string> texts = new Dictionary<int, string>();
        readonly Dictionary<int, int> images = new Dictionary<int, int>();
        public Dictionary<int, PendingIntent> Clicks { get; } = new Dictionary<int, PendingIntent>();

        public RemoteViews(string packageName, int layoutId)
        {
            Package = packageName;
            LayoutId = layoutId;
        }

        public string Package { get; }
        public int LayoutId { get; }

        public void SetTextViewText(int viewId, string text) => texts[viewId] = text;

        public void SetImageViewResource(int viewId, int srcId) => images[viewId] = srcId;

        public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent) => Clicks[viewId] = pendingIntent;

        /// <summary>
        /// Lists the texts, drawable names and click targets for the printed notification;
        /// Android's RemoteViews has no such text form.
        /// </summary>
        public override string ToString() => string.Join(", ", texts.Values
            .Concat(images.Values.Select(DrawableName))
            .Concat(Clicks.Values.Select(click => "button: " + click.Intent.Component.Name)));

        static string DrawableName(int id) => AppDomain.CurrentDomain.GetAssemblies()
            .Select(assembly => assembly.GetType(assembly.GetName().Name + ".Resource+Drawable"))
            .Where(type => type != null).SelectMany(type => type.GetFields())
            .FirstOrDefault(field => (int)field.GetValue(null) == id)?.Name ?? id.ToString();
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
        string path;

        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }

        public event EventHandler Prepared;

        public void SetDataSource(string path) => this.path = path;

        /// <summary>
        /// Nothing is fetched, so the player is prepared at once.
        /// </summary>
        public void PrepareAsync() => Prepared?.Invoke(this, EventArgs.Empty);

        public void Release()
        {
            IsPlaying = false;
            Console.WriteLine($"media player: released {path}");
        }

        public void Start()
        {
            IsPlaying = true;
            Console.WriteLine($"media player: playing {path}{(Looping ? ", looping" : "")}");
        }
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId) => notification.ChannelId = channelId;

            Builder Set(Action<Notification> change)
            {
                change(notification);
                return this;
            }

            Builder SetFlag(NotificationFlags flag, bool on) => Set(n => n.Flags = on ? n.Flags | flag : n.Flags & ~flag);

            public Builder SetSmallIcon(int icon) => Set(n => n.Icon = icon);
            public Builder SetContent(RemoteViews views) => Set(n => n.ContentView = views);
            public Builder SetOngoing(bool ongoing) => SetFlag(NotificationFlags.OngoingEvent, ongoing);
            public Builder SetAutoCancel(bool autoCancel) => SetFlag(NotificationFlags.AutoCancel, autoCancel);
            /// <summary>
            /// The silent setting is dropped here, while AndroidX marks the notification silent.
            /// </summary>
            public Builder SetSilent(bool silent) => this;
            public Builder SetOnlyAlertOnce(bool onlyAlertOnce) => SetFlag(NotificationFlags.OnlyAlertOnce, onlyAlertOnce);
            public Builder SetCategory(string category) => Set(n => n.Category = category);
            public Builder SetContentIntent(PendingIntent intent) => Set(n => n.ContentIntent = intent);
            public Builder SetChannelId(string channelId) => Set(n => n.ChannelId = channelId);
            /// <summary>
            /// Returns the same Notification object on each call, which later setter calls keep
            /// changing, unlike AndroidX, which builds a new one.
            /// </summary>
            public Notification Build() => notification;
        }
    }

    public class NotificationManagerCompat
    {
        readonly NotificationManager manager;

        NotificationManagerCompat(NotificationManager manager) => this.manager = manager;

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat((NotificationManager)context.GetSystemService(Context.NotificationService));

        public void Notify(int id, Notification notification) => manager.Notify(id, notification);
    }
}

namespace AndroidX.Core.Content
{
    /// <summary>
    /// Empty here, unlike AndroidX, whose ContextCompat offers static helpers such as
    /// StartForegroundService.
    /// </summary>
    public static class ContextCompat
    {
    }
}
