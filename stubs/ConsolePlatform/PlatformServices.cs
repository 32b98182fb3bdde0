// Part of the console stand-in for the phone platform: the services Xamarin.Forms asks its
// platform for. Members that the app never reaches throw NotSupportedException.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ConsolePlatform
{
    public class PlatformServices : IPlatformServices, ISystemResourcesProvider
    {
        private readonly MainThread mainThread;

        public PlatformServices(MainThread mainThread)
        {
            this.mainThread = mainThread;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread.Thread;

        /// <summary>
        /// The head stands where a phone's main activity does, so platform-specific values of the
        /// XAML are Android's.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light in this stub, unlike a phone platform, which reports the device's current
        /// theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            mainThread.Post(state => action(), null);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 12;
                case NamedSize.Medium:
                    return 16;
                case NamedSize.Large:
                    return 20;
                default:
                    return 14;
            }
        }

        /// <summary>
        /// What a browser would open.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("> open in browser: " + uri.OriginalString);
        }

        public IResourceDictionary GetSystemResources()
        {
            // An empty dictionary in this stub, whereas Xamarin.Forms' own platforms fill it with
            // their system styles under the Device.Styles keys.
            return new ResourceDictionary();
        }

        public Ticker CreateTicker() => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => new ImageCache();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }
}
