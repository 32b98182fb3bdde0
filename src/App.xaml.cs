/*
 * Sets up the app's main page, starts the App Center analytics, crash and push services when the
 * app starts, and reacts to push notifications by switching the main page to a ticker view when
 * one is not already showing. The push handler is static, so it can run before any App instance
 * exists.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Push;
using VallaRel.View;
using VallaRel.View.Page;
using Xamarin.Forms;

namespace VallaRel
{
    public partial class App : Application
    {
        // CONSTANTS
        private const string KEY_UWP = "<UWP_APP_SECRET>";
        private const string KEY_ANDROID = "<ANDROID_APP_SECRET>";
        private const string KEY_IOS = "<IOS_APP_SECRET>";

        private const string LOG_TAG = "VallaRelApp";

        /// <summary>
        /// Runs once, before the first App instance is built, and subscribes the push handler only
        /// while App Center is not yet configured.
        /// </summary>
        static App()
        {
            if (!AppCenter.Configured)
            {
                Push.PushNotificationReceived += Push_PushNotificationReceived;
            }
        }

        public App()
        {
            InitializeComponent();
            MainPage = new MasterDetailView();
        }

        protected override void OnStart()
        {
            // SDK logging is turned off, and the per-platform secrets are joined into one
            // "platform=secret;" string so a single Start call covers Android, UWP and iOS.
            AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.None;
            AppCenter.Start($"android={KEY_ANDROID};" + $"uwp={KEY_UWP};" + $"ios={KEY_IOS};", typeof(Analytics), typeof(Crashes), typeof(Push));
        }
        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {

        }

        private static void Push_PushNotificationReceived(object sender, PushNotificationReceivedEventArgs e)
        {
            var message = e.Message;

            // Only a push with a null or empty message switches views; a push with text does
            // nothing here.
            if (string.IsNullOrEmpty(message))
            {
                if (Application.Current == null || Application.Current.MainPage == null)
                {
                    StartApplicationWithTickerView();
                }
                else
                {
                    MasterDetailView mdLayout = (MasterDetailView) Application.Current.MainPage;

                    // The page is replaced unless the detail is a NavigationPage whose current
                    // page is already a TickerPage.
                    if (!(mdLayout.Detail is NavigationPage navigationPage && navigationPage.CurrentPage is TickerPage))
                    {
                        StartApplicationWithTickerView();
                    }
                }
            }
        }

        private static void StartApplicationWithTickerView()
        {
            // Dispatching to the main thread makes the page swap run on the UI thread, whichever
            // thread raised the event.
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new MasterDetailView(typeof(TickerPage));
            });
        }
    }
}
