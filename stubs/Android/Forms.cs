// Stand-in for Xamarin.Forms' Android platform (MonoAndroid-only): Forms.Init's platform services and
// alerts, and FormsAppCompatActivity showing the app's page, with the web view and loading
// indicator renderers' part. Nothing is fetched: it prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            if (IsInitialized)
                return;
            IsInitialized = true;
            Device.PlatformServices = new AndroidPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
            // Every alert is printed and answered at once with false, the cancel choice, where
            // Forms on Android shows a dialog and completes when the person picks a button.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"alert: {alert.Title} | {alert.Message} | {alert.Cancel}");
                alert.SetResult(false);
            });
        }

        class AndroidSystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            /// <summary>
            /// Runs the action at once on the calling thread, where Forms on Android posts it to
            /// the main looper.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            /// <summary>
            /// Every named size is 14 here, where Android maps each NamedSize to its own value.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            /// <summary>
            /// Each member from here down throws NotSupportedException, while Forms on Android
            /// implements them.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        public WebViewRenderer WebViewRenderer { get; private set; }

        protected void LoadApplication(Application application)
        {
            var page = application.MainPage;
            foreach (var element in Tree(page).OrderBy(element => element is WebView))
            {
                if (element is ActivityIndicator indicator)
                {
                    void Show() => Console.WriteLine("loading indicator " + (indicator.IsRunning ? "on" : "off"));
                    Show();
                    indicator.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == ActivityIndicator.IsRunningProperty.PropertyName)
                            Show();
                    };
                }
                if (element is WebView webView)
                    WebViewRenderer = new WebViewRenderer(webView);
            }
            page.IsPlatformEnabled = true;
        }

        static IEnumerable<Element> Tree(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(Tree));
    }

    /// <summary>
    /// Loads each Source the web view is given, and each navigation of the page's own, raising
    /// Navigating (which may cancel it) and, for a page, Navigated.
    /// </summary>
    public class WebViewRenderer : IWebViewDelegate
    {
        readonly WebView element;

        internal WebViewRenderer(WebView element)
        {
            this.element = element;
            element.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName)
                    element.Source?.Load(this);
            };
            element.Source?.Load(this);
        }

        public void LoadUrl(string url)
        {
            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            ((IWebViewController)element).SendNavigating(navigating);
            if (navigating.Cancel)
                return;
            if (url.StartsWith("javascript:"))
            {
                Console.WriteLine("page runs " + url);
                return;
            }
            Console.WriteLine("page loading " + url);
            Console.WriteLine("page loaded " + url);
            ((IWebViewController)element).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Success));
        }

        /// <summary>
        /// Throws here, where the Android renderer loads the HTML into the web view.
        /// </summary>
        public void LoadHtml(string html, string baseUrl) => throw new NotSupportedException();
    }
}
