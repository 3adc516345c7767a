/*
 * Hosts a web game in a WebView and links it to native Android features. The game URL loads only
 * when the device is online. The Navigating handler treats URLs carrying marker text as commands:
 * a notification status update, a Facebook id with a looping background player, or a Facebook
 * login. Results go back to the page as javascript: URLs whose arguments are built by JsStringArg.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.FacebookClient;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Android.Media;

namespace App6
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        private string durum, gkod;
       
        private FacebookResponse<string> jsondata;
        private MediaPlayer playmusic;
        /// <summary>
        /// A static copy of the WebView lets the static Goster reach it; it stays null until a
        /// MainPage has been constructed.
        /// </summary>
        public static WebView vsitem;
        private string WebUrl = "https://www.game-host.example/oyun.php?device=Android";
        public MainPage()
        {
            InitializeComponent();
            DependencyService.Get<IAndroidService>().faceappchange("1111111111111");
            vsitem = sitem;
            if (Connectivity.NetworkAccess == NetworkAccess.Internet) {
                ToggleActivityIndicator(true);
                sitem.Source = WebUrl;
            } else {
                ToggleActivityIndicator(false);
                DisplayAlert("Bağlantı Sağlanamadı", "Lütfen İnternet Bağlantınızı Kontrol Edin.", "Tamam");
            }
        }
       
        void WebViewControl_Navigated(object sender, WebNavigatedEventArgs e) {
            ToggleActivityIndicator(false);
            // After each finished navigation, this calls the page's metandroidservice function
            // with 95.
            sitem.Source = "javascript:metandroidservice(95);";
        }

        void WebViewControl_Navigating(object sender, WebNavigatingEventArgs e) {
           // Each marker check is a separate if, so a URL holding several markers runs every
           // matching branch. Split('=')[1] takes the text between the first and second '=', so
           // "...?SkyURdyDrm=3" gives "3"; a URL with no '=' throws.
           if (e.Url.Contains("SkyURdyDrm")) {
                 durum = e.Url.Split('=')[1];
                 DependencyService.Get<INotification>().Nguncelle(durum);
                 // Cancelling stops the WebView from loading the command URL.
                 e.Cancel = true;
            }
            if (e.Url.Contains("facebook.api")) {
                var fbID = e.Url.Split('=')[1];
                DependencyService.Get<IAndroidService>().faceappchange(fbID);
                //Media Player Implementation.
                playmusic?.Release();
                // Any earlier player is released first so only one is held; PrepareAsync with a
                // start on Prepared keeps the stream load off the calling thread.
                playmusic = new MediaPlayer();
                playmusic.SetDataSource("https://media.game-host.example/res/ses/silent.mp3");
                playmusic.Looping = true;
                playmusic.Prepared += (player, args) => ((MediaPlayer)player).Start();
                playmusic.PrepareAsync();
                e.Cancel = true;
            }

            
            if (e.Url.Contains("facebook.sdk")) {
                gkod = e.Url.Split('=')[1];
                // Logging out first makes the login below start a fresh session.
                if (CrossFacebookClient.Current.IsLoggedIn) {
                    
                    CrossFacebookClient.Current.Logout();
                }
                // This call is not awaited, so the navigation is cancelled at once while the login
                // goes on; gkod keeps the code for LoginAsync.
                LoginAsync();
                e.Cancel = true;
            }
        }
        public async Task LoginAsync() {
            string[] PublicPermisions = new string[] {
                "email"
            };
            var loginResponse = await CrossFacebookClient.Current.LoginAsync(PublicPermisions);

            switch (loginResponse.Status) {
                case FacebookActionStatus.Completed:

                    try {
                   
                        jsondata = await CrossFacebookClient.Current.RequestUserDataAsync(new[] { "id", "email","last_name","name","first_name","gender" }, new string[] { "email" }, FacebookPermissionType.Read);
                   


                        string fbToken = CrossFacebookClient.Current.ActiveToken;

                        // Only id and email map onto JSONData; Json.NET ignores the other
                        // requested fields.
                        JSONData userData = JsonConvert.DeserializeObject<JSONData>(jsondata.Data);
                  
                        // Passes gkod, the Facebook user id and the access token to the page's
                        // SkyFBLogin as quoted strings.
                        sitem.Source = "javascript:window.SkyFBLogin(" + JsStringArg(gkod) + "," + JsStringArg(userData.id) + "," + JsStringArg(fbToken) + ");";
                    } catch (Exception ex) {
                        // A failed user data request or unreadable data ends the login like an error.
                        await Application.Current.MainPage.DisplayAlert("Hata", ex.Message, "Tamam");
                        sitem.Source = "javascript:$(\"#PencereGecis\").addClass(\"Gizli\");";
                    }
                    break;
                // Every status other than Completed shows its message and adds the Gizli class to
                // the #PencereGecis element.
                case FacebookActionStatus.Canceled:
                    await Application.Current.MainPage.DisplayAlert("Cancel", loginResponse.Message, "Tamam");
                    sitem.Source = "javascript:$(\"#PencereGecis\").addClass(\"Gizli\");";
                    break;
                case FacebookActionStatus.Unauthorized:
                    await Application.Current.MainPage.DisplayAlert("Unauthorized", loginResponse.Message, "Tamam");
                    sitem.Source = "javascript:$(\"#PencereGecis\").addClass(\"Gizli\");";
                    break;
                case FacebookActionStatus.Error:
                    await Application.Current.MainPage.DisplayAlert("Hata", loginResponse.Message, "Tamam");
                    sitem.Source = "javascript:$(\"#PencereGecis\").addClass(\"Gizli\");";
                    break;
            }
        }

        /// <summary>
        /// Shows or hides the activity indicator and the loadi element together.
        /// </summary>
        void ToggleActivityIndicator(bool state) {
            this.activity.IsRunning = state;
            this.activity.IsEnabled = state;
            this.activity.IsVisible = state;
            this.loadi.IsVisible = state;
        }
        public class JSONData {
            public string id { get; set; }
            public string email { get; set; }
        }
        /// <summary>
        /// Platform code implements these interfaces, and they are resolved through
        /// DependencyService.
        /// </summary>
        public interface IAndroidService {
            void StartService();
            void StopService();
            void Sguncelle(string durum);
            void faceappchange(string fbID);
        }


        public interface INotification {
            Android.App.Notification ReturnNotif();
            void Nguncelle(string durum);
        }

        /// <summary>
        /// Shows the given text in a JavaScript alert inside the page.
        /// </summary>
        public static void Goster(string gelen) {
            vsitem.Source = "javascript:alert(" + JsStringArg(gelen) + ")";
        }

        /// <summary>
        /// Percent-escapes are undone first and null becomes empty. Json.NET then quotes and
        /// escapes the text, and the result is percent-encoded for the javascript: URL, so a b
        /// becomes "a b" and then %22a%20b%22.
        /// </summary>
        private static string JsStringArg(string value) {
            string text = Uri.UnescapeDataString(value ?? string.Empty);
            return Uri.EscapeDataString(JsonConvert.ToString(text));
        }
    }
}
