/*
 * Runs one user job per test through the console head, against the club API fixture's data, and
 * checks the printed screens, alerts and toasts. Each test begins with Start, which may be
 * preceded by SaveAccount, and then types further commands with Run, which returns only the output
 * of those commands. A few tests reach into the live page through CurrentPage and Screen.Elements
 * to check what the text cannot show, such as label colours and row heights. The expected strings
 * come from that data and from the app's German texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ConsolePlatform;
using Newtonsoft.Json;
using VallaRel.View.Page;
using VallaRel.Webservice.Model;
using Xamarin.Forms;
using Xunit;

namespace VallaRel.Tests
{
    /// <summary>
    /// One test a job of the app, typed as a user would.
    /// </summary>
    public class JobTests : AppTest
    {
        public JobTests(ClubApiFixture api) : base(api)
        {
        }

        [Fact]
        public void StartShowsTheMenuAndTheNews()
        {
            // The output holds both the start screen, which is the news page, and what "menu"
            // printed: six drawer entries numbered 1 to 6.
            string screen = Start("menu");

            Assert.Contains("=== Neuigkeiten ===", screen);
            Assert.Contains("1. image: https://example.org/images/fest.jpg | Herbstfest | 20.10.2026 21:00 | Am Samstag feiern wir in der Halle.", screen);
            foreach (string item in new[] { "1. \uf1ea | News", "2. \uf073 | Termine", "3. \uf0c0 | Mannschaften", "4. \uf091 | Community", "5. \uf086 | Ticker", "6. \uf013 | Einstellungen" })
            {
                Assert.Contains(item, screen);
            }
        }

        [Fact]
        public void NewsArePagedOnScrollingAndReloadedOnRefresh()
        {
            string screen = Start();
            // The first load ends at item 5; the missing "6. " shows that nothing more was loaded
            // before scrolling.
            Assert.Contains("5. Neue Tische | 15.09.2026 20:00", screen);
            Assert.DoesNotContain("6. ", screen);

            // "more" loads the next page, and the numbering continues at 6 because PrintList
            // counts across the whole list.
            screen = Run("more");
            Assert.Contains("6. image: https://example.org/images/heimsieg.jpg | Erster Heimsieg", screen);
            Assert.Contains("7. image: https://example.org/images/saison.jpg | Saisonstart", screen);

            // A refresh reloads from the first page, so the list again ends at item 5.
            Assert.DoesNotContain("6. ", Run("refresh"));
        }

        [Fact]
        public void NewsDetailShowsCleanHtmlAndOpensLinksInTheBrowser()
        {
            string screen = Start("tap 3");

            Assert.Contains("=== Vereinsmeisterschaft ===", screen);
            Assert.Contains("image: https://example.org/images/meister.jpg", screen);
            // The WebView's HTML is printed as it stands, so the test can check it directly for
            // the parts that should have been stripped.
            Assert.Contains("<p>Die Meldeliste hängt aus.</p><p>Alles weitere auf <a href=\"https://example.org/meisterschaft\">", screen);
            Assert.DoesNotContain("iframe", screen);
            Assert.DoesNotContain("trackVisit", screen);

            // The expected line is the one that PlatformServices.OpenUriAction prints in place of
            // opening a browser.
            Assert.Contains("> open in browser: https://example.org/meisterschaft", Run("link https://example.org/meisterschaft"));
        }

        [Fact]
        public void NewsDetailWithoutImageCollapsesTheImageRow()
        {
            Start("tap 5");

            // Screen leaves out a grid row whose height is absolute 0, so the text cannot show it;
            // the test reads the row definition instead.
            Assert.Equal(0, CurrentPage.FindByName<Grid>("DataGrid").RowDefinitions[0].Height.Value);
        }

        [Fact]
        public void EventsShowTheirDateRangeAndArePaged()
        {
            string screen = Start("menu 2");

            // The first event has an end, printed after its start as a range; the second has only
            // its start.
            Assert.Contains("1. Weihnachtsfeier | 19.12.2026 15:00 - 19.12.2026 22:00 | Für Jung und Alt.", screen);
            Assert.Contains("2. Herbstfest | 24.10.2026 18:00 | Mit Grill.", screen);
            Assert.Contains("6. Sommerturnier | 15.08.2026 10:00", Run("more"));
            Assert.DoesNotContain("6. ", Run("refresh"));
        }

        [Fact]
        public void EventDetailShowsTheEventAndOpensLinksInTheBrowser()
        {
            string screen = Start("menu 2", "tap 4");

            Assert.Contains("=== Mitgliederversammlung ===", screen);
            Assert.Contains("20.09.2026 19:00", screen);
            Assert.Contains("<p>Im Vereinsheim. <a href=\"https://example.org/tagesordnung\">Tagesordnung</a></p>", screen);
            Assert.Contains("> open in browser: https://example.org/tagesordnung", Run("link https://example.org/tagesordnung"));
        }

        [Fact]
        public void TeamsAreListedInTheirGroups()
        {
            string screen = Start("menu 3");

            // Removing "\r" lets a "\n" literal match whatever line ending the system uses. Group
            // headers come from PrintList, and the numbering carries on across groups, so the
            // first team under Jugend is number 3.
            Assert.Contains("-- Herren --\n1. Herren I | Bezirksliga\n2. Herren II | Kreisliga\n-- Jugend --\n3. Jungen 15 | Kreisliga", screen.Replace("\r", ""));
        }

        [Fact]
        public void TeamDetailShowsPlayersStandingsAndGames()
        {
            string screen = Start("menu 3", "tap 1");

            Assert.Contains("tabs: [1 Team Übersicht] | 2 Tabelle | 3 Spiele", screen);
            Assert.Contains("1. image: https://example.org/players/kersten.jpg | Jan Kersten | Position 1 | Alter | ", screen);
            Assert.Contains("TTR-Wert | 1712 | Rang (DE) | 10234", screen);
            // "tab 2" and "tab 3" switch to the second and third of the tabs listed above.
            Assert.Contains("1 | TTV Rees-Groin | 4 | 3 | 1 | 0 | 35:20 | +15 | 7:1", Run("tab 2"));
            Assert.Contains("14.11.2026 | 19:30 | SV Haldern | TTV Rees-Groin", Run("tab 3"));
        }

        [Fact]
        public void CommunityShowsTheRankingsWithColouredDifferences()
        {
            // The community page loads only with a saved account; compare the credentials alert in
            // ErrorPathTests.
            SaveAccount("anna", "topspin");
            string screen = Start("menu 4");

            Assert.Contains("Jan Kersten | 1712 | 1700 | +12", screen);
            Assert.Contains("Tim Wellmann | 1650 | 1653 | -3", screen);
            Assert.Contains("Paul Bongers | 1420 | 1420 | 0", screen);
            // The text shows no colour, so the labels are taken from the live page: green for a
            // gain, red for a loss and black for no change.
            var labels = Screen.Elements(CurrentPage).OfType<Label>().ToList();
            Assert.Equal(Color.Green, labels.Single(label => label.Text == "+12").TextColor);
            Assert.Equal(Color.Red, labels.Single(label => label.Text == "-3").TextColor);
            Assert.Equal(Color.Black, labels.Single(label => label.Text == "0").TextColor);

            var updateGrid = typeof(CommunityPage).GetMethod("UpdateGrid", BindingFlags.NonPublic | BindingFlags.Instance);
            // UpdateGrid is private, so it is called through reflection, here with one item whose
            // diff is an empty string; that label must be black as well.
            updateGrid.Invoke(CurrentPage, new object[] { JsonConvert.DeserializeObject<List<CommunityItem>>("[{\"name\":\"Neu\",\"diff\":\"\"}]") });
            Assert.Equal(Color.Black, Screen.Elements(CurrentPage).OfType<Label>().Single(label => label.Text == "").TextColor);
        }

        [Fact]
        public void TickerShowsTheMessagesNewestFirst()
        {
            string screen = Start("menu 5");

            Assert.Contains("tabs: [1 Nachrichten] | 2 Nachricht schreiben", screen);
            // The match is given without a position number, so the check does not depend on where
            // the message stands in the list.
            Assert.Contains(". Danke an alle Zuschauer. | Anna Hüsken | 09.09.2026 09:00", screen);
            Assert.Contains(". TTV Rees-Groin - TuS Kalkar | 9:5 gewonnen! | Ben Terhorst | 08.09.2026 21:10", screen);
            // The index comparison shows that "9:5 gewonnen!" comes before "Anpfiff", which proves
            // the newest-first order.
            Assert.True(screen.IndexOf("9:5 gewonnen!") < screen.IndexOf("Anpfiff"));
            Assert.Contains(". Danke an alle Zuschauer.", Run("refresh"));
        }

        [Fact]
        public void WrittenTickerMessageIsSentWithTheSavedAccount()
        {
            SaveAccount("ben", "rueckhand");
            string screen = Start("menu 5", "tab 2");

            // A picker prints its selected item and then every item numbered from 1; "Keine
            // Begegnung" is the one selected on arrival.
            Assert.Contains("PickerMatch: Keine Begegnung\n  1. Keine Begegnung\n  2. SV Haldern - TTV Rees-Groin", screen.Replace("\r", ""));
            screen = Run("pick 2", "set EditorTickerMessage Satz eins an uns", "click ButtonSendMessage");
            Assert.Contains("~ Ticker: Deine Nachricht wurde versendet", screen);
            // An empty value after "EditorTickerMessage: " shows that the editor was cleared after
            // sending.
            Assert.Contains("EditorTickerMessage: \r\n".Replace("\r\n", Environment.NewLine), screen);
            // After a refresh the new message is first, with the match that was picked and the
            // sender's name for the saved account "ben".
            Assert.Contains("1. SV Haldern - TTV Rees-Groin | Satz eins an uns | Ben Terhorst", Run("tab 1", "refresh"));
        }

        [Fact]
        public void SettingsAreTestedSavedAndKeptOverARestart()
        {
            // The entered account is checked against the API before anything is saved.
            string screen = Start("menu 6", "set entryUsername anna", "set entryPassword topspin", "set entryPasswordVerify topspin", "click buttonTest");
            Assert.Contains("! Zugangsdaten: Die Zugangsdaten sind gültig! [OK]", screen);

            Assert.Contains("~ Einstellungen: Die Einstellungen wurden gespeichert.", Run("switch switchPushNotification off", "click buttonSave"));

            // A second Start is a restart on the same properties file. Both passwords show as
            // seven asterisks, one per character of "topspin".
            screen = Start("menu 6");
            Assert.Contains("entryUsername: anna\nentryPassword: *******\nentryPasswordVerify: *******", screen.Replace("\r", ""));
            Assert.Contains("switchPushNotification: Push Benachrichtigungen aktivieren off", screen);
            // With push notifications switched off, the tapped push leaves the settings page in
            // front, unlike in TappedPushNotificationOpensTheTicker.
            Assert.StartsWith("=== Einstellungen ===", Run("push Ticker|"));
        }

        [Fact]
        public void EightLogoTapsAddTheInformationPage()
        {
            // Seven taps on the logo are not enough; the menu still has no information entry.
            string screen = Start("logo", "logo", "logo", "logo", "logo", "logo", "logo", "menu");
            Assert.DoesNotContain("Informationen", screen);

            // The eighth tap adds the information page, and it appears in the menu as entry 7.
            screen = Run("logo", "menu", "menu 7");
            Assert.Contains("7. \uf128 | Informationen", screen);
            Assert.Contains("=== Informationen ===", screen);
            // The AppCenter ID is 36 characters of hex digits and dashes.
            Assert.Matches(@"1\. AppCenter ID \| [0-9a-f-]{36}", screen);
            // The device name comes from CrossDeviceInfo.DeviceName, which the stub reads from
            // Environment.MachineName.
            Assert.Contains("4. Device Name | " + Environment.MachineName, screen);
        }

        [Fact]
        public void TappedPushNotificationOpensTheTicker()
        {
            Start();

            // When the push has text after "|", the ticker does not open; with nothing after "|",
            // it does.
            Assert.DoesNotContain("=== Ticker ===", Run("push Ticker|Neue Nachricht"));
            Assert.Contains("=== Ticker ===", Run("push Ticker|"));
        }
    }
}
