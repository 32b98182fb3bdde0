// Stand-in for Microsoft.AppCenter.Push (not served here): the push switch and the event that
// brings a notification to the app. Deliver is the way in that the push service would use. The
// switch is kept while the program runs.
using System;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Push
{
    public class PushNotificationReceivedEventArgs : EventArgs
    {
        public string Title { get; set; }

        public string Message { get; set; }
    }

    public static class Push
    {
        private static bool enabled = true;

        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

        public static Task<bool> IsEnabledAsync()
        {
            return Task.FromResult(enabled);
        }

        public static Task SetEnabledAsync(bool isEnabled)
        {
            enabled = isEnabled;
            return Task.CompletedTask;
        }

        /// <summary>
        /// A notification arrives; while push is switched off it is dropped. An empty message is
        /// one the user tapped.
        /// </summary>
        public static void Deliver(string title, string message)
        {
            if (enabled)
            {
                PushNotificationReceived?.Invoke(null, new PushNotificationReceivedEventArgs { Title = title, Message = message });
            }
        }
    }
}
