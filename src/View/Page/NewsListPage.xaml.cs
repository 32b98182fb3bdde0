/*
 * Shows a paged list of news articles fetched from the webservice, five per request, with a
 * spinner while loading. The first appearance, a pull-to-refresh and scrolling to the last item
 * all lead to LoadArticles, which appends each new page to the bound collection and advances the
 * offset. The isLoading flag lets only one request run at a time, and hasMore stops
 * scroll-triggered loads once the service returns an empty page. Tapping an article pushes its
 * detail page.
 */
using System;
using System.Collections.ObjectModel;
using VallaRel.Webservice.Exception;
using VallaRel.Webservice.Model;
using VallaRel.Webservice.Response;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsListPage : ContentPage
    {
        private static int ITEMS_PER_PAGE = 5;

        private bool isLoaded;
        private bool isLoading;
        private bool hasMore;
        private int offset;

        /// <summary>
        /// Bound as the list's ItemsSource, so adding or clearing items updates the list on screen.
        /// </summary>
        private ObservableCollection<NewsArticle> observableCollection = new ObservableCollection<NewsArticle>();

        public NewsListPage()
        {
            InitializeComponent();

            NewsArticleList.ItemsSource = observableCollection;

            this.offset = 0;
            this.isLoaded = false;
            this.hasMore = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loads only on the first appearance, so coming back from a detail page keeps the
            // loaded articles.
            if (!this.isLoaded)
            {
                this.isLoaded = true;
                this.ReloadArticles();
            }
        }

        protected void NewsArticleList_PullToRefresh(object sender, EventArgs e)
        {
            this.ReloadArticles();

            this.NewsArticleList.EndRefresh();
        }

        protected void NewsArticleList_ItemAppearing(System.Object sender, ItemVisibilityEventArgs e)
        {
            var news = e.Item as NewsArticle;
            var index = this.observableCollection.IndexOf(news);

            // Loads the next page when the last item scrolls into view; with 5 items shown, index
            // 4 meets 5 - 1 <= 4.
            if (this.observableCollection.Count - 1 <= index && this.hasMore)
            {
                this.LoadArticles();
            }
        }

        protected async void NewsArticleList_ItemTapped(System.Object sendern, ItemTappedEventArgs e)
        {
            NewsDetailPage newsDetailPage = new NewsDetailPage((NewsArticle)e.Item);
            await Navigation.PushAsync(newsDetailPage);
        }

        private void ReloadArticles()
        {
            // Offset is reset along with the items so the reload starts again at the first
            // article.
            this.ResetList();
            this.LoadArticles();
        }

        private void ResetList()
        {
            this.observableCollection.Clear();
            this.offset = 0;
        }

        private async void LoadArticles()
        {
            // Scrolling can raise ItemAppearing again while a request is still awaited; this guard
            // drops those extra calls.
            if (this.isLoading)
            {
                return;
            }

            this.isLoading = true;

            this.NewsArticleList.IsEnabled = false;
            this.ActivityIndictorLoading.IsVisible = true;
            this.ActivityIndictorLoading.IsRunning = true;

            try
            {
                var response = await Webservice.Webservice.GetInstance().GetNewsArticles(this.offset, ITEMS_PER_PAGE);

                if (response.IsSuccessStatusCode())
                {
                    if (response.Articles.Count > 0)
                    {
                        foreach (var article in response.Articles)
                        {
                            this.observableCollection.Add(article);
                            // Offset counts the articles received so far, so after two full pages
                            // the next request starts at 10.
                            this.offset++;
                        }

                        this.hasMore = true;
                    }
                    else
                    {
                        // An empty page means no more articles, which stops further loads on
                        // scroll.
                        this.hasMore = false;
                    }
                }
                else
                {
                    await DisplayAlert("News", "Die Liste der Neuigkeiten konnte leider nicht geladen werden!", "OK");
                }
            }
            catch (ApiException)
            {
                await DisplayAlert("News", "Die Liste der Neuigkeiten konnte leider nicht geladen werden! Bitte prüfe deine Internetverbindung.", "OK");
            }

            // Puts the list and spinner back after a success, a failed status or an ApiException.
            this.ActivityIndictorLoading.IsVisible = false;
            this.ActivityIndictorLoading.IsRunning = false;
            this.NewsArticleList.IsEnabled = true;

            this.isLoading = false;
        }
    }
}
