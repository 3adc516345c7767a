// Stand-in for Facebook sign-in (Xamarin.Facebook and Plugin.FacebookClient): the login asks on
// standard input for the user, id and e-mail, as Facebook's login screen would ask the person.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Newtonsoft.Json;
using Plugin.FacebookClient;
using Xamarin.Facebook;

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        public static string ApplicationId { get; set; }
        internal static string InitializedId { get; private set; }

        public static void SdkInitialize(Context context) => InitializedId = ApplicationId;
    }
}

namespace Plugin.FacebookClient
{
    public enum FacebookActionStatus { Canceled, Unauthorized, Completed, Error }
    public enum FacebookPermissionType { Read, Publish }

    public class FacebookResponse<T>
    {
        public FacebookResponse(FacebookActionStatus status, string message, T data)
        {
            Status = status;
            Message = message;
            Data = data;
        }

        public FacebookActionStatus Status { get; }
        public string Message { get; }
        public T Data { get; }
    }

    public static class CrossFacebookClient
    {
        public static FacebookClient Current { get; } = new FacebookClient();
    }

    public class FacebookClient
    {
        readonly Dictionary<string, string> user = new Dictionary<string, string>();

        public string ActiveToken { get; private set; }
        public bool IsLoggedIn => ActiveToken != null;

        public void Logout() => ActiveToken = null;

        public Task<FacebookResponse<bool>> LoginAsync(string[] permissions)
        {
            if (string.IsNullOrEmpty(FacebookSdk.InitializedId))
                return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Error, "No Facebook application id is initialised.", false));
            Console.WriteLine($"Facebook login to app {FacebookSdk.InitializedId}: user, id, e-mail (an empty line cancels)");
            var name = Console.ReadLine();
            if (string.IsNullOrEmpty(name))
                return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Canceled, "User cancelled the login.", false));
            user["name"] = name;
            user["id"] = Console.ReadLine();
            user["email"] = Console.ReadLine();
            ActiveToken = Guid.NewGuid().ToString("N");
            return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Completed, "Logged in.", true));
        }

        /// <summary>
        /// The permissions and permission type are ignored and only fields stored at login are
        /// returned, always with status Completed, where the plugin queries Facebook's Graph API.
        /// </summary>
        public Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions, FacebookPermissionType permissionType)
        {
            var data = fields.Where(user.ContainsKey).ToDictionary(field => field, field => user[field]);
            return Task.FromResult(new FacebookResponse<string>(FacebookActionStatus.Completed, "", JsonConvert.SerializeObject(data)));
        }
    }

    public static class FacebookClientManager
    {
        public static Activity CurrentActivity { get; private set; }
        public static (int RequestCode, Result ResultCode, Intent Data) LastActivityResult { get; private set; }

        public static void Initialize(Activity activity) => CurrentActivity = activity;

        /// <summary>
        /// Only records the result, unlike the plugin, which hands it to Facebook's callback
        /// manager to finish a login.
        /// </summary>
        public static void OnActivityResult(int requestCode, Result resultCode, Intent intent) => LastActivityResult = (requestCode, resultCode, intent);
    }
}
