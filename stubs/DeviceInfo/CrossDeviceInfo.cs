// Stand-in for Plugin.DeviceInfo (Xam.Plugin.DeviceInfo, not served here): the data of the device
// the app runs on, read from this machine and the running program.
using System;
using System.IO;
using System.Reflection;

namespace Plugin.DeviceInfo
{
    public enum Idiom
    {
        Unknown,
        Phone,
        Tablet,
        Desktop
    }

    public class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        private static readonly Assembly App = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

        public string AppVersion => App.GetName().Version.ToString();

        public string AppBuild => App.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? AppVersion;

        public string DeviceName => Environment.MachineName;

        public Idiom Idiom => Idiom.Desktop;

        public string Manufacturer => ReadDmi("sys_vendor");

        public string Model => ReadDmi("product_name");

        public PlatformID Platform => Environment.OSVersion.Platform;

        public string Version => Environment.OSVersion.Version.ToString();

        /// <summary>
        /// The machine's firmware data, where the system shows it; else "unknown".
        /// </summary>
        private static string ReadDmi(string name)
        {
            string path = "/sys/class/dmi/id/" + name;
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "unknown";
        }
    }
}
