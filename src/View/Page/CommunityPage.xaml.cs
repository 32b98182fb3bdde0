/*
 * Fetches community items from the webservice each time the page appears and lays them out as a
 * four-column grid of name, new TTR, old TTR and difference. OnAppearing calls LoadData, which
 * sets the isLoading flag, disables the grid and shows the activity indicator, then awaits
 * GetCommunityData. On success the item list goes to UpdateGrid, which rebuilds every row from
 * scratch. Failed responses and the two caught exception types show German alerts, after which the
 * indicator and the flag are reset.
 */
using System;
using System.Collections.Generic;

using VallaRel.Webservice;
using VallaRel.Webservice.Exception;
using VallaRel.Webservice.Model;
using VallaRel.Webservice.Response;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityPage : ContentPage
    {
        /// <summary>
        /// Set while a request is pending, so that the page reappearing during a load does not
        /// start a second request.
        /// </summary>
        private bool isLoading;

        public CommunityPage()
        {
            InitializeComponent();

            this.isLoading = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            this.LoadData();
        }

        private void UpdateGrid(List<CommunityItem> list)
        {
            double fontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            // Both the children and the row definitions are cleared, so rows from an earlier load
            // never remain. Three items give three rows of four labels each.
            this.DataGrid.Children.Clear();
            this.DataGrid.RowDefinitions.Clear();

            for (int i = 0; i < list.Count; i++)
            {
                CommunityItem item = list[i];

                Color color = Color.Black;
                // A value without a leading sign, such as "0" or an empty one, stays black.
                if (item.Difference.StartsWith("+"))
                {
                    color = Color.Green;
                }
                else if (item.Difference.StartsWith("-"))
                {
                    color = Color.Red;
                }

                // A star height of 1 on every row gives each row an equal share of the grid's
                // height.
                this.DataGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                this.DataGrid.Children.Add(new Label { Text = item.Name, FontSize = fontSize }, 0, i);
                this.DataGrid.Children.Add(new Label { Text = item.TTRNew.ToString(), FontSize = fontSize }, 1, i);
                this.DataGrid.Children.Add(new Label { Text = item.TTROld.ToString(), FontSize = fontSize }, 2, i);
                this.DataGrid.Children.Add(new Label { Text = item.Difference, FontSize = fontSize, TextColor = color }, 3, i);
            }
        }

        private async void LoadData()
        {
            // A call made while a load is pending returns at once without touching the UI.
            if (this.isLoading == true)
            {
                return;
            }

            this.isLoading = true;
            this.DataGrid.IsEnabled = false;
            this.ActivityIndictorLoading.IsVisible = true;
            this.ActivityIndictorLoading.IsRunning = true;

            try
            {
                CommunityResponse response = await Webservice.Webservice.GetInstance().GetCommunityData();

                if (response.IsSuccessStatusCode())
                {
                    this.UpdateGrid(response.Items);
                }
                else
                {
                    // On a non-success status the grid keeps whatever the previous load put there.
                    await DisplayAlert("Community", "Die Daten konnten nicht geladen werden!", "OK");
                }
            }
            catch (ApiException)
            {
                await DisplayAlert("Community", "Die Daten konnten nicht geladen werden! Bitte prüfe deine Internetverbindung!", "OK");
            }
            catch (NotAuthorizedException)
            {
                await DisplayAlert("Community", "Die Daten konnten nicht geladen werden! Bitte prüfe deine Zugangsdaten!", "OK");
            }

            // DisplayAlert is awaited, so this reset happens only after the user dismisses any
            // alert.
            this.ActivityIndictorLoading.IsVisible = false;
            this.ActivityIndictorLoading.IsRunning = false;
            this.DataGrid.IsEnabled = true;
            this.isLoading = false;
        }
    }
}
