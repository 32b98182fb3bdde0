/*
 * Shows a paged list of event articles from the web service, loaded on first appearance, on
 * pull-to-refresh and whenever the last item scrolls into view. Each load goes through
 * LoadArticles, which requests ITEMS_PER_PAGE articles starting at offset and appends them. The
 * fields offset, hasMore and isLoading are shared by these event handlers, and isLoading keeps a
 * second request from starting while one is pending.
 */
using System;
using VallaRel.Webservice;
using VallaRel.Webservice.Exception;
using VallaRel.Webservice.Model;
using VallaRel.Webservice.Response;
using Xamarin.Forms;

namespace VallaRel.View.Page
{
    public partial class EventListPage : ContentPage    
    {
        /// <summary>
        /// Page size sent with each request; with 5, the second request starts at offset 5.
        /// </summary>
        private static int ITEMS_PER_PAGE = 5;

        private bool isLoaded;
        private bool isLoading;
        private bool hasMore;

        /// <summary>
        /// Count of articles appended since the last reset, sent as the start position of the next
        /// request.
        /// </summary>
        private int offset;

        private System.Collections.ObjectModel.ObservableCollection<EventArticle> observableCollection = new System.Collections.ObjectModel.ObservableCollection<EventArticle>();


        public EventListPage()
        {
            InitializeComponent();
            //Set list source
            EventsArticleList.ItemsSource = observableCollection;

            offset = 0;
            isLoaded = false;
            hasMore = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!isLoaded)
            {
                ReloadArticles();
            }
        }

        protected void EventsArticleList_PullToRefresh(System.Object sender, System.EventArgs e)
        {
            ReloadArticles();
            // ReloadArticles is not awaited, so the refresh spinner stops at once while the
            // activity indicator shows the pending request.
            EventsArticleList.EndRefresh();
        }

        //Load next items if the last item is visible in list
        protected void EventsArticleList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var item = e.Item as EventArticle;
            var index = observableCollection.IndexOf(item);

            // True only for the last item; IndexOf gives -1 for an item not in the collection, so
            // such items never trigger a load.
            if (observableCollection.Count - 1 <= index && hasMore)
            {
                LoadArticles();
            }
        }

        protected async void EventsArticleList_ItemTapped(System.Object sendern, ItemTappedEventArgs e)
        {
            EventDetailPage page = new EventDetailPage((EventArticle)e.Item);
            await Navigation.PushAsync(page);
        }

        private void ReloadArticles()
        {
            ResetList();
            LoadArticles();
        }

        private void ResetList()
        {
            observableCollection.Clear();
            offset = 0;
        }

        private async void LoadArticles()
        {
            if (isLoading)
            {
                return;
            }

            isLoading = true;

            EventsArticleList.IsEnabled = false;
            ActivityIndictorLoading.IsVisible = true;
            ActivityIndictorLoading.IsRunning = true;

            try
            {
                EventArticleResponse respond = await Webservice.Webservice.GetInstance().GetEventArticles(offset, ITEMS_PER_PAGE);
                if (respond.IsSuccessStatusCode())
                {
                    // Set only on a successful response, so a failed first load is tried again the
                    // next time the page appears.
                    isLoaded = true;
                    if(respond.Articles.Count > 0)
                    {
                        foreach (EventArticle article in respond.Articles)
                        {
                            observableCollection.Add(article);
                            offset++;
                        }
                        hasMore = true;
                    }
                    else
                    {
                        // An empty page ends scrolling loads; a reload still fetches because
                        // LoadArticles does not check hasMore.
                        hasMore = false;
                    }
                }
                else
                {
                    await DisplayAlert("Termine", "Die Liste der Termine konnte leider nicht geladen werden!", "OK");
                }
            }
            catch (ApiException)
            {
                await DisplayAlert("Termine", "Die Liste der Termine konnte leider nicht geladen werden! Bitte prüfe deine Internetverbindung!", "OK");
            }

            // Reached after success, error status or ApiException, re-enabling the list and
            // allowing the next load.
            ActivityIndictorLoading.IsVisible = false;
            ActivityIndictorLoading.IsRunning = false;
            EventsArticleList.IsEnabled = true;

            isLoading = false;
        }
    }
}
