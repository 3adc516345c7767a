// Stand-in for the Android part of Xamarin.Essentials (its netstandard build throws for
// Connectivity): the activity hooks, and the network access read from this machine's interfaces.
using System.Linq;
using System.Net.NetworkInformation;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        /// <summary>
        /// Internet while an interface besides loopback is up.
        /// </summary>
        public static NetworkAccess NetworkAccess => NetworkInterface.GetAllNetworkInterfaces()
            .Any(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

        /// <summary>
        /// Completes Essentials' own permission requests; the app here makes none.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
