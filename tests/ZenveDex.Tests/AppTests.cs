/*
 * Drives the app through the stub device in this process: the constructor sends Console output to
 * a StringWriter and launches MainActivity, and Input clears that buffer, hands one line to
 * Program.Input and returns only what that line printed. Static device state such as the posted
 * notifications, the running services and the Facebook client lasts across tests in one process,
 * so each test checks the output of its own steps. The offline test instead starts the device as a
 * separate process without a network.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using App6;
using Plugin.FacebookClient;
using Xamarin.Forms;
using Xunit;

/// <summary>
/// Each feature as the device runs it: MainActivity launched by the device, input lines handed to it,
/// and what the device shows read from its output.
/// </summary>
public class AppTests
{
    const string Page = "https://www.game-host.example/x?";
    readonly StringWriter output = new StringWriter();
    readonly Activity activity;

    public AppTests()
    {
        Console.SetOut(output);
        activity = Program.Launch();
    }

    string Input(string line)
    {
        output.GetStringBuilder().Clear();
        Program.Input(activity, line);
        return output.ToString();
    }

    [Fact]
    public void StartLoadsTheGameAndPostsTheWelcomeNotification()
    {
        // The indicator line comes before the page load because the stub activity subscribes to
        // indicators before it creates the web view renderer, which loads the source at once.
        Assert.Contains("loading indicator on\npage loading https://www.game-host.example/oyun.php?device=Android\n"
            + "page loaded https://www.game-host.example/oyun.php?device=Android\nloading indicator off\n"
            + "page runs javascript:metandroidservice(95);\n", output.ToString());
        Assert.EndsWith("notification 1: Hoş Geldiniz, okeylogo, button: MainActivity\n", output.ToString());
    }

    [Fact]
    public void StartOfflineShowsTheAlertAndLoadsNoPage()
    {
        // unshare -n gives the child a new network namespace, where loopback is the only
        // interface, so the stub Connectivity reports no network; closing standard input then ends
        // the device loop, which destroys the activity.
        var device = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("unshare", $"-n dotnet {typeof(Program).Assembly.Location}")
            { RedirectStandardInput = true, RedirectStandardOutput = true });
        device.StandardInput.Close();
        var shown = device.StandardOutput.ReadToEnd();
        device.WaitForExit();
        Assert.Contains("alert: Bağlantı Sağlanamadı | Lütfen İnternet Bağlantınızı Kontrol Edin. | Tamam\n", shown);
        Assert.DoesNotContain("page loading", shown);
        Assert.EndsWith("service DataSource stopped\nnotification 1 removed\n", shown);
    }

    [Fact]
    public void RadioStatesFromThePageSetTheButtonThatRunsTheRadioScript()
    {
        Assert.Equal("notification 1: Radyo Çalmıyor, playcv, button: RadioPlay\n", Input(Page + "SkyURdyDrm=1"));
        Assert.Equal("starts RadioPlay\npage runs javascript:window.SkyRadyoCal();\n", Input("tap"));
        Assert.Equal("notification 1: Radyo Çalıyor, durcv, button: RadioStop\n", Input(Page + "SkyURdyDrm=2"));
        Assert.Equal("starts RadioStop\npage runs javascript:window.SkyRadyoDur();\n", Input("tap"));
        // With vsitem cleared, the tap still starts RadioStop, but no script reaches the page.
        MainPage.vsitem = null;
        Assert.Equal("starts RadioStop\n", Input("tap"));
    }

    [Fact]
    public void OtherRadioStatesOpenTheAppAndReplaceTheOneNotification()
    {
        Assert.Equal("notification 1: Bağlantı Kesildi, okeylogo, button: MainActivity\n", Input(Page + "SkyURdyDrm=3"));
        Assert.Equal("brings forward MainActivity\n", Input("tap"));
        output.GetStringBuilder().Clear();
        DependencyService.Get<MainPage.IAndroidService>().Sguncelle("7");
        Assert.Equal("notification 1: Hoş Geldiniz, okeylogo, button: MainActivity\n", output.ToString());
        // Both posts used id 1, so the welcome notification replaced the disconnected one.
        Assert.Single(((NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService)).Posted);
    }

    [Fact]
    public void FacebookApiSetsTheAppIdAndPlaysTheSilentTrack()
    {
        Assert.Equal("media player: playing https://media.game-host.example/res/ses/silent.mp3, looping\n", Input(Page + "facebook.api=222333"));
        Assert.Equal("222333", Xamarin.Facebook.FacebookSdk.ApplicationId);
    }

    [Fact]
    public void FacebookLoginSendsTheUserToThePageOrHidesTheOverlay()
    {
        const string prompt = "Facebook login to app 1111111111111: user, id, e-mail (an empty line cancels)\n";
        const string hide = "page runs javascript:$(\"#PencereGecis\").addClass(\"Gizli\");\n";
        // Three lines answer the first login; the empty fourth line cancels the second.
        Console.SetIn(new StringReader("Ali\n12345\nali@example.com\n\n"));
        var shown = Input(Page + "facebook.sdk=K%C3%B6d%201");
        Assert.Equal(prompt + "page runs javascript:window.SkyFBLogin(%22K%C3%B6d%201%22,%2212345%22,%22"
            + CrossFacebookClient.Current.ActiveToken + "%22);\n", shown);
        Assert.Equal(prompt + "alert: Cancel | User cancelled the login. | Tamam\n" + hide, Input(Page + "facebook.sdk=K2"));
        Assert.False(CrossFacebookClient.Current.IsLoggedIn);
        // An empty application id makes the next login end with the stub's Error status, shown as
        // the Hata alert.
        Input(Page + "facebook.api=");
        Assert.Equal("alert: Hata | No Facebook application id is initialised. | Tamam\n" + hide, Input(Page + "facebook.sdk=K3"));
    }

    [Fact]
    public void GosterAlertsTheTextInThePage()
    {
        output.GetStringBuilder().Clear();
        MainPage.Goster("Selam \"oyuncu\"");
        // Quotes are escaped with a backslash and then percent-encoded: a quote becomes %22, the
        // backslash %5C and a space %20.
        Assert.Equal("page runs javascript:alert(%22Selam%20%5C%22oyuncu%5C%22%22)\n", output.ToString());
    }
}
