// Stand-in for Microsoft.AppCenter.Push (not served here): the push switch and the event that
// brings a notification to the app. Deliver is the way in that the push service would use. The
// switch is kept with the install id in AppCenter.StorageFile.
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
        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

        public static Task<bool> IsEnabledAsync()
        {
            return Task.FromResult(AppCenter.PushEnabled);
        }

        public static Task SetEnabledAsync(bool isEnabled)
        {
            AppCenter.PushEnabled = isEnabled;
            return Task.CompletedTask;
        }

        /// <summary>
        /// A notification arrives; while push is switched off it is dropped. An empty message is
        /// one the user tapped.
        /// </summary>
        public static void Deliver(string title, string message)
        {
            if (AppCenter.PushEnabled)
            {
                PushNotificationReceived?.Invoke(null, new PushNotificationReceivedEventArgs { Title = title, Message = message });
            }
        }
    }
}
