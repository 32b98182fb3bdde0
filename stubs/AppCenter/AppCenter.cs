// Stand-in for Microsoft.AppCenter (not served here): the SDK's start, its log level and the id of
// this installation. Nothing is sent anywhere.
using System;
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
        private static readonly Guid InstallId = Guid.NewGuid();

        public static bool Configured { get; private set; }

        public static LogLevel LogLevel { get; set; }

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
            return Task.FromResult<Guid?>(InstallId);
        }
    }
}
