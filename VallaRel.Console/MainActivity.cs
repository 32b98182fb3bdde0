using System;
using System.IO;
using ConsolePlatform;
using Microsoft.AppCenter;
using Plugin.Toasts;
using Xamarin.Forms;

namespace VallaRel.Console
{
    /// <summary>
    /// The app's platform head on the console: what a phone head's main activity holds.
    /// </summary>
    public static class MainActivity
    {
        public static void Main()
        {
            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "VallaRel");
            Load(Path.Combine(dataFolder, "properties.json"), Path.Combine(dataFolder, "appcenter.txt")).Run(System.Console.In);
        }

        /// <summary>
        /// Sets up the platform and loads the app; the saved settings live in propertiesFile, the
        /// AppCenter SDK's install id and push switch in appCenterFile.
        /// </summary>
        public static Platform Load(string propertiesFile, string appCenterFile)
        {
            AppCenter.StorageFile = appCenterFile;
            var platform = new Platform(propertiesFile);
            DependencyService.Register<IToastNotificator, ToastNotification>();
            platform.LoadApplication(new App());
            return platform;
        }
    }
}
