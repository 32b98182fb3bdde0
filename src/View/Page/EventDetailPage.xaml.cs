/*
 * Shows one event article: it becomes the binding context, its title the page title, and its HTML
 * content fills the web view. Taps on web links inside that view are handed to the device instead.
 */
using System;

using VallaRel.Webservice.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetailPage : ContentPage
    {
        #region Constructors

        public EventDetailPage(EventArticle eventArticle)
        {
            InitializeComponent();

            // A null article leaves the default title and no web view source.
            if (eventArticle != null)
            {
                BindingContext = eventArticle;
                Title = eventArticle.Title;
                SetHtmlSource(eventArticle.Content);
            }
        }
        #endregion

        #region Events

        protected void ArticleWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Lowercasing is only for the scheme check; the unchanged URL is opened.
            var url = e.Url.ToLower();
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                Device.OpenUri(new Uri(e.Url));
                // Cancelling keeps the web view on the article; other schemes still navigate
                // inside it.
                e.Cancel = true;
            }

        }
        #endregion

        #region Private Methods
        private void SetHtmlSource(string content)
        {
            ArticleWebView.Source = new HtmlWebViewSource { Html = content };
        }
        #endregion
    }
}
