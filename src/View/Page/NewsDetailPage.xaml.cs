/*
 * Shows one news article: the constructor binds it, loads its Content into a web view after
 * removing iframe and script tags, and sends any http or https navigation to the system browser
 * instead of the view.
 */
using System;
using VallaRel.Utilities;
using VallaRel.Webservice.Model;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsDetailPage:ContentPage {
        public NewsDetailPage(NewsArticle newsArticle) {
            InitializeComponent();

            if(newsArticle != null) {
                BindingContext = newsArticle;
                Title = newsArticle.Title;

                // Content
                SetHtmlSource(newsArticle.Content);

                // Open link in a browser
                ArticleWebView.Navigating += ArticleWebView_Navigating;
            }

            // When the preview image is empty or equals a fixed site URL, the grid's first row is
            // collapsed to zero height.
            if(newsArticle != null && (newsArticle.PreviewImage == "" || newsArticle.PreviewImage == "https://www.ttv-rees-groin.de")) {
                DataGrid.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Absolute);
            }
        }

        protected void ArticleWebView_Navigating(object sender, WebNavigatingEventArgs e) {
            string url = e.Url.ToLower();
            if(url.StartsWith("http://") || url.StartsWith("https://")) {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
            }
        }

        private void SetHtmlSource(string content) {
            content = StringUtilities.StripIframeTags(content);
            content = StringUtilities.StripScriptTags(content);

#pragma warning disable CS0618
            ArticleWebView.Source = new HtmlWebViewSource() { Html = content };
#pragma warning restore CS0618
        }
    }
}
