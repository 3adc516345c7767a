// The Android device for the app: launches its main activity as Android does, then takes one line of
// standard input at a time: a URL is a navigation of the game page, `tap` taps the notification's
// button, and end of input closes the app.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Xamarin.Forms.Platform.Android;

public static class Program
{
    public static Activity Launch()
    {
        var main = Assembly.Load("ZenveDex").GetTypes().Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        var activity = (Activity)Activator.CreateInstance(main);
        new Instrumentation().CallActivityOnCreate(activity, null);
        return activity;
    }

    public static void Input(Activity activity, string line)
    {
        line = line.Trim();
        if (line == "tap")
        {
            var status = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
            var button = status.Posted.Values.SelectMany(notification => notification.ContentView.Clicks.Values).FirstOrDefault();
            if (button == null)
                Console.WriteLine("no notification button to tap");
            button?.Send();
        }
        else if (line.Length > 0)
            ((FormsAppCompatActivity)activity).WebViewRenderer.LoadUrl(line);
    }

    static void Main()
    {
        var activity = Launch();
        string line;
        while ((line = Console.ReadLine()) != null)
            Input(activity, line);
        new Instrumentation().CallActivityOnDestroy(activity);
    }
}
