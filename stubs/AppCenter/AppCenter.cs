// Stand-in for Microsoft.AppCenter (not served here): the SDK's start, its log level, the id of
// this installation and the push switch. Like the SDK on a device, it keeps the id and the switch
// over a restart, in StorageFile. Nothing is sent anywhere.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        None
    }

    public static class AppCenter
    {
        private static string storageFile;
        private static bool loaded;
        private static Guid? installId;
        private static bool pushEnabled;

        public static bool Configured { get; private set; }

        public static LogLevel LogLevel { get; set; }

        /// <summary>
        /// The file in which the install id and the push switch are kept; the head sets it. It is
        /// read when first needed and written when one of them is set or made.
        /// </summary>
        public static string StorageFile
        {
            get => storageFile;
            set
            {
                storageFile = value;
                loaded = false;
            }
        }

        /// <summary>
        /// Whether push is switched on; it is on until it is switched off.
        /// </summary>
        internal static bool PushEnabled
        {
            get
            {
                Load();
                return pushEnabled;
            }
            set
            {
                Load();
                pushEnabled = value;
                Save();
            }
        }

        /// <summary>
        /// Takes the app secrets and the services to start; from then on the SDK is configured.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
        }

        /// <summary>
        /// The id of this installation, made once when the SDK is first used.
        /// </summary>
        public static Task<Guid?> GetInstallIdAsync()
        {
            Load();
            if (installId == null)
            {
                installId = Guid.NewGuid();
                Save();
            }
            return Task.FromResult(installId);
        }

        private static void Load()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            installId = null;
            pushEnabled = true;
            if (storageFile != null && File.Exists(storageFile))
            {
                foreach (string line in File.ReadAllLines(storageFile))
                {
                    string[] entry = line.Split(new[] { '=' }, 2);
                    if (entry[0] == "install_id")
                    {
                        installId = Guid.TryParse(entry[1], out Guid id) ? id : (Guid?)null;
                    }
                    else if (entry[0] == "push_enabled")
                    {
                        pushEnabled = bool.Parse(entry[1]);
                    }
                }
            }
        }

        private static void Save()
        {
            if (storageFile != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(storageFile)));
                File.WriteAllLines(storageFile, new[] { "install_id=" + installId, "push_enabled=" + pushEnabled });
            }
        }
    }
}
