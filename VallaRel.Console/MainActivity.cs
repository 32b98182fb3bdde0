using System;
using System.IO;
using ConsolePlatform;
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
            string propertiesFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VallaRel", "properties.json");
            Load(propertiesFile).Run(System.Console.In);
        }

        /// <summary>
        /// Sets up the platform and loads the app; the saved settings live in propertiesFile.
        /// </summary>
        public static Platform Load(string propertiesFile)
        {
            var platform = new Platform(propertiesFile);
            DependencyService.Register<IToastNotificator, ToastNotification>();
            platform.LoadApplication(new App());
            return platform;
        }
    }
}
