/*
 * Shows ticker messages fetched from the web service and lets the user post a new message, either
 * tied to a chosen match or to a placeholder entry for no match. The constructor binds two
 * observable collections to the list and the picker, so clearing or adding to them updates the
 * screen directly. Messages load when the page appears and on pull-to-refresh, while the match
 * picker is rebuilt each time the writing tab appears. Each network step disables its controls and
 * shows a spinner, then restores them once the request has finished or a caught exception has been
 * reported.
 */
using System.Collections.ObjectModel;
using Plugin.Toasts;
using VallaRel.DependencyServiceInterface;
using VallaRel.Utilities;
using VallaRel.Webservice;
using VallaRel.Webservice.Exception;
using VallaRel.Webservice.Model;
using VallaRel.Webservice.Response;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TickerPage : TabbedPage
    {
        /// <summary>
        /// Read in OnAppearing, where a false value triggers a message reload on that appearance.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set for the whole duration of LoadTickerMessages so that a second call, for example from
        /// pull-to-refresh during an initial load, returns instead of starting another request.
        /// </summary>
        private bool isLoading;
        private ObservableCollection<TickerMessage> observableCollection = new ObservableCollection<TickerMessage>();
        private ObservableCollection<Match> matchesCollection = new ObservableCollection<Match>();

        public TickerPage()
        {
            InitializeComponent();

            // Binding the same collection instances once means later Clear and Add calls show up
            // without reassigning ItemsSource.
            TickerMessageList.ItemsSource = observableCollection;
            PickerMatch.ItemsSource = matchesCollection;
            isLoaded = false;
        }

        public async void OnWriteTickerMessage_Clicked(object sender, System.EventArgs e)
        {
            // The stored account credentials are sent along with every post.
            var username = AccountUtilities.GetAccountUsername();
            var password = AccountUtilities.GetAccountPassword();

            var match = (Match) PickerMatch.SelectedItem;
            var message = EditorTickerMessage.Text;

            // The placeholder match counts as a selection, so posting without a real match passes
            // this check, but empty text does not.
            if (match == null || message == null || message.Equals(string.Empty))
            {
                await DisplayAlert("Fehler", "Bitte wähle eine Begegnung aus (oder wähle \"Keine Begegnung\") und tippe eine Nachricht ein", "OK");
                return;
            }

            // Locked while the request is pending so the match and text cannot change mid-send.
            PickerMatch.IsEnabled = false;
            EditorTickerMessage.IsEnabled = false;
            ActivityIndictorLoading2.IsRunning = true;
            ActivityIndictorLoading2.IsVisible = true;


            try
            {
                // On true the editor is cleared after the toast, while on false the text is kept
                // so the user can retry.
                if(await Webservice.Webservice.GetInstance().WriteTicker(username, password, match.MatchKey, message))
                {
                    var notificator = DependencyService.Get<IToastNotificator>();
                    var options = new NotificationOptions
                    {
                        Title = "Ticker",
                        Description ="Deine Nachricht wurde versendet"
                    };

                    await notificator.Notify(options);
                    EditorTickerMessage.Text = string.Empty;
                }
                else
                {
                    await DisplayAlert("Fehler", "Die Nachricht konnte nicht gesendet werden!", "OK");
                }
            } catch (ApiException)
            {
                await DisplayAlert("Fehler", "Die Nachricht konnte nicht gesendet werden! Bitte prüfe deine Internetverbindung!", "OK");
            }
            catch (NotAuthorizedException)
            {
                await DisplayAlert("Fehler", "Die Nachricht konnte nicht gesendet werden! Bitte prüfe deine Zugangsdaten!", "OK");
            }


            // Runs after success, after a false result and after either caught exception,
            // restoring the controls locked above.
            ActivityIndictorLoading2.IsVisible = false;
            ActivityIndictorLoading2.IsRunning = false;
            PickerMatch.IsEnabled = true;
            EditorTickerMessage.IsEnabled = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!isLoaded) {
                ReloadTickerMessages();
            }
        }

        /// <summary>
        /// Runs on every appearance of the writing tab, so the selection is reset to the
        /// placeholder each time.
        /// </summary>
        protected void WriteTicker_OnAppearing(object sender, System.EventArgs e)
        {
            ReloadMatches();
        }

        protected void TickerMessageList_PullToRefresh(object sender, System.EventArgs e)
        {
           ReloadTickerMessages();
           TickerMessageList.EndRefresh();
        }

        private async void ReloadMatches()
        {

            Match dummyMatch = new Match(true);

            PickerMatch.IsEnabled = false;
            ActivityIndictorLoading2.IsRunning = true;
            ActivityIndictorLoading2.IsVisible = true;

            // Clearing and then adding the placeholder first keeps it as the first entry, ahead of
            // the server's matches.
            matchesCollection.Clear();
            matchesCollection.Add(dummyMatch);

            // On a failed response or a connection problem the picker still holds the placeholder,
            // so posting without a match stays possible.
            try
            {
                MatchesResponse response = await Webservice.Webservice.GetInstance().GetMatches();

                if (response.IsSuccessStatusCode())
                {
                    foreach (var match in response.Matches)
                    {
                        matchesCollection.Add(match);
                    }
                }
            }
            catch (ApiException)
            {
            }

            // Selected regardless of whether loading succeeded, so the picker never starts on a
            // server match.
            PickerMatch.SelectedItem = dummyMatch;

            ActivityIndictorLoading2.IsRunning = false;
            ActivityIndictorLoading2.IsVisible = false;
            PickerMatch.IsEnabled = true;
        }

        /// <summary>
        /// Clearing first keeps a reload from appending duplicates to the messages already shown.
        /// </summary>
        private void ReloadTickerMessages()
        {
            ResetList();
            LoadTickerMessages();
        }

        private void ResetList()
        {
            observableCollection.Clear();
        }

        private async void LoadTickerMessages()
        {
            if (isLoading)
            {
                return;
            }

            isLoading = true;

            TickerMessageList.IsEnabled = false;
            ActivityIndictorLoading.IsVisible = true;
            ActivityIndictorLoading.IsRunning = true;

            try
            {
                TickerMessageResponse response = await Webservice.Webservice.GetInstance().GetTickerMessages();
                // A failed status adds nothing, so after a reload the list stays empty.
                if (response.IsSuccessStatusCode())
                {
                    foreach (var tickerMessage in response.TickerMessages)
                    {
                        observableCollection.Add(tickerMessage);
                    }
                } else 
                {
                    await DisplayAlert("Ticker", "Die Liste der Ticker-Nachrichten konnte leider nicht geladen werden!", "OK");
                }
            } catch (ApiException )
            {
                await DisplayAlert("Ticker", "Die Liste der Ticker-Nachrichten konnte leider nicht geladen werden! Bitte prüfe deine Internetverbindung!", "OK");
            }

            ActivityIndictorLoading.IsVisible = false;
            ActivityIndictorLoading.IsRunning = false;
            TickerMessageList.IsEnabled = true;

            // Cleared only after any awaited alert has been dismissed, so no new load can start
            // while an error is still on screen.
            isLoading = false;


        }

    }
}
