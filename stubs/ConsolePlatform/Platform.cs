// Console stand-in for the phone platform that hosts the app (no Xamarin.Forms platform runs or is
// served here): it sets up Xamarin.Forms, does the renderers' part for the pages shown, prints the
// screen whenever the app is idle and reads typed commands in place of touches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.AppCenter.Push;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ConsolePlatform
{
    public class Platform : IDisposable
    {
        private const string HELP = "commands: menu, menu N, logo, tab N, tap N, more, refresh, set NAME TEXT, switch NAME on|off, pick N, click NAME, link URL, back, push TITLE|MESSAGE, help, quit";

        private readonly MainThread mainThread = new MainThread();

        /// <summary>
        /// The pages shown, from MainPage down to the current tab or navigation top.
        /// </summary>
        private List<Page> shown = new List<Page>();

        /// <summary>
        /// Must be made on the thread that is to be the app's main thread, before the app.
        /// </summary>
        public Platform(string propertiesFile)
        {
            SynchronizationContext.SetSynchronizationContext(mainThread);
            var services = new PlatformServices(mainThread);
            Device.PlatformServices = services;
            Device.Info = new ScreenInfo();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(services);
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile(propertiesFile));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, ShowAlert);
        }

        /// <summary>
        /// Starts the app and prints its first screen.
        /// </summary>
        public void LoadApplication(Application application)
        {
            application.SendStart();
            Settle();
        }

        /// <summary>
        /// Runs typed commands until quit or the input ends.
        /// </summary>
        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                Execute(line);
            }
        }

        /// <summary>
        /// Runs one command on the main thread and prints the screen it leaves, once the app is
        /// idle, or one line saying why it can't.
        /// </summary>
        public void Execute(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string error = words.Length == 0 ? "type a command" : Command(words[0], words.Skip(1).ToArray(), line.Trim());
            if (error != null)
            {
                Console.WriteLine("? " + error + " (help lists the commands)");
                return;
            }
            Settle();
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }

        private Page Top => shown.Last();

        private MasterDetailPage Drawer => shown.OfType<MasterDetailPage>().FirstOrDefault();

        /// <summary>
        /// Does what the command asks; returns why it can't, or null.
        /// </summary>
        private string Command(string name, string[] args, string line)
        {
            int.TryParse(args.FirstOrDefault(), out int number);
            ListView list = Find<ListView>(Top);
            switch (name)
            {
                case "help":
                    Console.WriteLine(HELP);
                    return null;
                case "menu" when Drawer != null && args.Length == 0:
                    Screen.Lines(Find<ListView>(Drawer.Master)).ForEach(Console.WriteLine);
                    return null;
                case "menu" when Drawer != null:
                    return Tap(Find<ListView>(Drawer.Master), number);
                case "logo" when Drawer != null:
                    Image logo = Find<Image>(Drawer.Master);
                    logo.GestureRecognizers.OfType<TapGestureRecognizer>().ToList().ForEach(tap => tap.SendTapped(logo));
                    return null;
                case "tab" when Top.Parent is TabbedPage tabs && number >= 1 && number <= tabs.Children.Count:
                    tabs.CurrentPage = tabs.Children[number - 1];
                    return null;
                case "tap" when list != null:
                    return Tap(list, number);
                case "more" when list != null && Screen.Cells(list).LastOrDefault().Cell is Cell last:
                    list.SendCellAppearing(last);
                    return null;
                case "refresh" when list != null && list.IsPullToRefreshEnabled && list.IsEnabled:
                    list.BeginRefresh();
                    return null;
                case "set" when Find<InputView>(Top, args.FirstOrDefault()) is InputView input && input.IsEnabled:
                    input.Text = args.Length > 1 ? args[1] : "";
                    return null;
                case "switch" when Find<SwitchCell>(Top, args.FirstOrDefault()) is SwitchCell cell && args.Length > 1 && (args[1] == "on" || args[1] == "off"):
                    cell.On = args[1] == "on";
                    return null;
                case "pick" when Find<Picker>(Top) is Picker picker && picker.IsEnabled && number >= 1 && number <= picker.Items.Count:
                    picker.SelectedIndex = number - 1;
                    return null;
                case "click" when Find<Button>(Top, args.FirstOrDefault()) is Button button && button.IsEnabled:
                    ((IButtonController)button).SendClicked();
                    return null;
                case "link" when Find<WebView>(Top) is WebView webView && args.Length > 0 && (webView.Source as HtmlWebViewSource)?.Html.Contains(args[0]) == true:
                    var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, webView.Source, args[0]);
                    ((IWebViewController)webView).SendNavigating(navigating);
                    if (!navigating.Cancel)
                    {
                        webView.Source = new UrlWebViewSource { Url = args[0] };
                    }
                    return null;
                case "back":
                    return Application.Current.MainPage.SendBackButtonPressed() ? null : "no page to go back to";
                case "push":
                    string[] notification = line.Substring(4).Trim().Split('|', 2);
                    Push.Deliver(notification[0], notification.Length > 1 ? notification[1] : "");
                    return null;
                default:
                    return "can't do that here: " + line;
            }
        }

        private static string Tap(ListView list, int number)
        {
            var cells = Screen.Cells(list);
            if (number < 1 || number > cells.Count || !list.IsEnabled)
            {
                return "no item " + number;
            }
            var (group, index, cell) = cells[number - 1];
            list.NotifyRowTapped(group, index, cell);
            return null;
        }

        private static T Find<T>(Element root, string name = null) where T : Element
        {
            return Screen.Elements(root).OfType<T>().FirstOrDefault(element => name == null || element.StyleId == name);
        }

        /// <summary>
        /// Runs the app until it is idle, then prints the screen.
        /// </summary>
        private void Settle()
        {
            ShowPages();
            mainThread.RunUntilIdle(ShowPages);

            var lines = new List<string>();
            TabbedPage tabs = Top.Parent as TabbedPage;
            lines.Add("=== " + (tabs ?? Top).Title + " ===");
            if (tabs != null)
            {
                lines.Add("tabs: " + string.Join(" | ", tabs.Children.Select((page, index) => page == Top ? "[" + (index + 1) + " " + page.Title + "]" : (index + 1) + " " + page.Title)));
            }
            lines.AddRange(Screen.Lines(Top));
            lines.ForEach(Console.WriteLine);
        }

        /// <summary>
        /// The renderers' part: pages that left the screen get Disappearing, pages new on it are
        /// platform-enabled and get Appearing.
        /// </summary>
        private void ShowPages()
        {
            var pages = new List<Page>();
            for (Page page = Application.Current.MainPage; page != null; page = Inner(page))
            {
                pages.Add(page);
            }
            foreach (Page page in Enumerable.Reverse(shown).Except(pages))
            {
                page.SendDisappearing();
            }
            foreach (Page page in pages.Except(shown).ToList())
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            shown = pages;
        }

        private static Page Inner(Page page)
        {
            switch (page)
            {
                case MasterDetailPage drawer:
                    return drawer.Detail;
                case NavigationPage navigation:
                    return navigation.CurrentPage;
                case TabbedPage tabs:
                    return tabs.CurrentPage;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Shows the alert and answers it with its button.
        /// </summary>
        private static void ShowAlert(Page page, AlertArguments alert)
        {
            Console.WriteLine("! " + alert.Title + ": " + alert.Message + " [" + (alert.Accept ?? alert.Cancel) + "]");
            alert.SetResult(alert.Accept != null);
        }
    }
}
