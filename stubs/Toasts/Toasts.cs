// Stand-in for Plugin.Toasts (Xam.Plugins.Notifier, not served here): the notificator the app
// asks the DependencyService for, and the platform's implementation that a head registers.
using System;
using System.Threading.Tasks;

namespace Plugin.Toasts
{
    public class NotificationOptions
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }

    public interface IToastNotificator
    {
        Task Notify(NotificationOptions options);
    }

    /// <summary>
    /// Shows a toast on the console as "~ Title: Description".
    /// </summary>
    public class ToastNotification : IToastNotificator
    {
        public Task Notify(NotificationOptions options)
        {
            Console.WriteLine("~ " + options.Title + ": " + options.Description);
            return Task.CompletedTask;
        }
    }
}
