/*
 * Settings screen that shows the stored account credentials and push-notification state, checks
 * credentials against the web service, and saves changes. The constructor fills the form from
 * AccountUtilities and App Center Push. Saving checks that the two password fields match, then
 * stores the values, applies the push setting and shows a toast. Testing locks the form with
 * UpdateUserInterface while the request runs and unlocks it afterwards.
 */
using Plugin.Toasts;
using System;
using VallaRel.Utilities;
using VallaRel.Webservice.Exception;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            // LoadSettings is async void, so the constructor returns before the push switch is
            // set; the text entries are filled before the first await.
            LoadSettings();
        }

        public void OnSaveClicked(object sender, EventArgs e)
        {
            SaveSettings();
        }

        public async void OnTestClicked(object sender, EventArgs e)
        {
            string username = entryUsername.Text;
            string password = entryPassword.Text;

            // Locks every input and shows the spinner so no second test or save can start
            // mid-request.
            UpdateUserInterface(false);

            try
            {
                bool credentialsAreValid = (await Webservice.Webservice.GetInstance().TestCredentials(username, password)).IsValid();

                if (credentialsAreValid)
                {
                    await DisplayAlert("Zugangsdaten", "Die Zugangsdaten sind gültig!", "OK");
                }
                else
                {
                    await DisplayAlert("Zugangsdaten", "Die Zugangsdaten sind nicht gültig!", "OK");
                }
            }
            catch (NotAuthorizedException)
            {
                // A rejected login is reported the same way as an invalid result.
                await DisplayAlert("Zugangsdaten", "Die Zugangsdaten sind nicht gültig!", "OK");
            }
            catch (ApiException)
            {
                // Any other API failure is shown as a connectivity problem.
                await DisplayAlert("Zugangsdaten", "Fehler - Bitte prüfe deine Internetverbindung!", "OK");
            }

            // Runs only after the awaited alert is dismissed, so the form stays locked while the
            // message is shown.
            UpdateUserInterface(true);
        }

        private async void LoadSettings()
        {
            string username = AccountUtilities.GetAccountUsername();
            string password = AccountUtilities.GetAccountPassword();

            entryUsername.Text = username;
            entryPassword.Text = password;
            entryPasswordVerify.Text = password;

            bool pushEnabled = await Microsoft.AppCenter.Push.Push.IsEnabledAsync();
            switchPushNotification.On = pushEnabled;
        }

        private async void SaveSettings()
        {
            // A mismatch returns before anything is stored, leaving username, password and push
            // state unchanged.
            if (entryPassword.Text != entryPasswordVerify.Text)
            {
                await DisplayAlert("Falsche Daten", "Die beiden Passwörter stimmen nicht überein!", "OK");
                return;
            }

            AccountUtilities.SetAccountUsername(entryUsername.Text);
            AccountUtilities.SetAccountPassword(entryPassword.Text);
            // The push choice is kept locally and also applied to App Center Push below.
            AccountUtilities.SetPushEnabled(switchPushNotification.On);

            await Microsoft.AppCenter.Push.Push.SetEnabledAsync(switchPushNotification.On);

            var notificator = DependencyService.Get<IToastNotificator>();
            var notificationOptions = new NotificationOptions()
            {
                Title = "Einstellungen",
                Description = "Die Einstellungen wurden gespeichert."
            };

            await notificator.Notify(notificationOptions);
        }

        private void UpdateUserInterface(bool isEnabled)
        {
            entryUsername.IsEnabled = isEnabled;
            entryPassword.IsEnabled = isEnabled;
            entryPasswordVerify.IsEnabled = isEnabled;
            switchPushNotification.IsEnabled = isEnabled;
            buttonSave.IsEnabled = isEnabled;
            buttonTest.IsEnabled = isEnabled;

            activityIndicator.IsRunning = !isEnabled;
            activityIndicator.IsVisible = !isEnabled;
        }
    }
}
