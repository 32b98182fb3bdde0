/*
 * Console.Out is redirected into one StringWriter for the whole test, and Start and Run each cut
 * out only the part written since they began. Calling Start again within a test disposes the
 * running platform and loads a new one on the same two files, which is how tests check what
 * survives a restart. Dispose puts back the console writer and synchronization context captured
 * when the test object was built.
 */
using System;
using System.IO;
using System.Threading;
using ConsolePlatform;
using VallaRel.Console;
using Xamarin.Forms;
using Xunit;

namespace VallaRel.Tests
{
    /// <summary>
    /// Starts the app as its head does, with a properties file and an AppCenter file of its own,
    /// and types commands, returning what was printed meanwhile: alerts, toasts and screens.
    /// </summary>
    [Collection("app")]
    public abstract class AppTest : IDisposable
    {
        protected readonly ClubApiFixture api;
        protected readonly string propertiesFile = Path.GetTempFileName();
        private readonly string appCenterFile = Path.GetTempFileName();
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = System.Console.Out;
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private Platform platform;

        protected AppTest(ClubApiFixture api)
        {
            this.api = api;
            System.Console.SetOut(output);
        }

        /// <summary>
        /// The page shown in the drawer's detail.
        /// </summary>
        protected static Page CurrentPage => ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).CurrentPage;

        protected void SaveAccount(string username, string password)
        {
            // Called before Start, so that loading the app reads these values as its saved
            // account.
            File.WriteAllText(propertiesFile, "{\"account_username\":\"" + username + "\",\"account_password\":\"" + password + "\"}");
        }

        protected string Start(params string[] commands)
        {
            // Disposing first keeps at most one platform running; clearing the buffer makes the
            // result begin with this start's output.
            platform?.Dispose();
            output.GetStringBuilder().Clear();
            platform = MainActivity.Load(propertiesFile, appCenterFile);
            return output + Run(commands);
        }

        protected string Run(params string[] commands)
        {
            // Run keeps an offset rather than clearing the buffer, so that Start can put its own
            // startup output ahead of this result.
            int start = output.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                platform.Execute(command);
            }
            return output.ToString().Substring(start);
        }

        public void Dispose()
        {
            platform?.Dispose();
            System.Console.SetOut(console);
            SynchronizationContext.SetSynchronizationContext(context);
            File.Delete(propertiesFile);
            File.Delete(appCenterFile);
        }
    }
}
