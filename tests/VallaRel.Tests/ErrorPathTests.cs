/*
 * Checks what the app tells the user when a request fails and which input it refuses, by typing
 * commands through AppTest and searching the output for the expected alert and toast texts. Two
 * tests change the shared ClubApiFixture, either serving "{}" instead of the data file or stopping
 * it altogether. Each restarts the fixture with its normal data in a finally block, because every
 * test class in the "app" collection uses that one fixture.
 */
using System;
using Xunit;

namespace VallaRel.Tests
{
    /// <summary>
    /// The failures the jobs rest on: what the user is told and what is refused.
    /// </summary>
    public class ErrorPathTests : AppTest
    {
        public ErrorPathTests(ClubApiFixture api) : base(api)
        {
        }

        [Fact]
        public void FailedStatusShowsThePageAlert()
        {
            api.Stop();
            // The API is running but serves "{}" as its data; the expected alert has no connection
            // hint, unlike the unreachable case below.
            api.Start("{}");
            try
            {
                Assert.Contains("! News: Die Liste der Neuigkeiten konnte leider nicht geladen werden! [OK]", Start());
                Assert.Contains("! Teams: Die Liste der Teams konnte leider nicht geladen werden! [OK]", Run("menu 3"));
            }
            finally
            {
                api.Stop();
                api.Start();
            }
        }

        [Fact]
        public void UnreachableApiShowsTheConnectionAlert()
        {
            api.Stop();
            try
            {
                // With nothing listening on the port, the alert adds the hint to check the
                // internet connection.
                Assert.Contains("! News: Die Liste der Neuigkeiten konnte leider nicht geladen werden! Bitte prüfe deine Internetverbindung. [OK]", Start());
                Assert.Contains("Bitte prüfe deine Internetverbindung!", Run("menu 2"));
                // With the matches not loaded, the ticker's picker offers only the "Keine
                // Begegnung" choice.
                Assert.Contains("PickerMatch: Keine Begegnung", Run("menu 5", "tab 2"));
            }
            finally
            {
                api.Start();
            }
        }

        [Fact]
        public void WrongPasswordGivesTheCredentialsAlert()
        {
            SaveAccount("anna", "falsch");

            // One wrong password fails three jobs, each with its own credentials alert: loading
            // the community, sending a ticker message and testing the account in settings.
            Assert.Contains("! Community: Die Daten konnten nicht geladen werden! Bitte prüfe deine Zugangsdaten! [OK]", Start("menu 4"));
            Assert.Contains("! Fehler: Die Nachricht konnte nicht gesendet werden! Bitte prüfe deine Zugangsdaten! [OK]", Run("menu 5", "tab 2", "set EditorTickerMessage Hallo", "click ButtonSendMessage"));
            Assert.Contains("! Zugangsdaten: Die Zugangsdaten sind nicht gültig! [OK]", Run("menu 6", "click buttonTest"));
        }

        [Fact]
        public void SavingWithUnequalPasswordsIsRefused()
        {
            string screen = Start("menu 6", "set entryUsername anna", "set entryPassword topspin", "set entryPasswordVerify topspim", "click buttonSave");

            Assert.Contains("! Falsche Daten: Die beiden Passwörter stimmen nicht überein! [OK]", screen);
            Assert.DoesNotContain("~ Einstellungen", screen);
            // A fresh start shows an empty username, so nothing was saved; the newline is swapped
            // for Environment.NewLine so the check holds on every system.
            Assert.Contains("entryUsername: \r\n".Replace("\r\n", Environment.NewLine), Start("menu 6"));
        }

        [Fact]
        public void EmptyTickerMessageIsRefused()
        {
            SaveAccount("anna", "topspin");
            // The message is sent with no match picked and no text typed.
            string screen = Start("menu 5", "tab 2", "click ButtonSendMessage");

            Assert.Contains("! Fehler: Bitte wähle eine Begegnung aus (oder wähle \"Keine Begegnung\") und tippe eine Nachricht ein [OK]", screen);
            Assert.DoesNotContain("~ Ticker", screen);
        }

        [Fact]
        public void PagingStopsAfterAnEmptyPage()
        {
            // After three scrolls the list still ends at item 7, so no further items were added.
            string screen = Start("more", "more", "more");

            Assert.Contains("7. image: https://example.org/images/saison.jpg | Saisonstart", screen);
            Assert.DoesNotContain("8. ", screen);
        }
    }
}
