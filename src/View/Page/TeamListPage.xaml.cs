/*
 * Shows teams fetched from the webservice as a grouped list and opens a detail page for a tapped
 * team. On appearing, LoadTeams blocks overlapping loads, disables the list and shows a spinner
 * during the request, then fills the collection bound in the constructor with one group per
 * response group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VallaRel.Webservice;
using VallaRel.Webservice.Model;
using VallaRel.Webservice.Response;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamListPage : ContentPage
    {
        private bool isLoaded;
        private bool isLoading;

        /// <summary>
        /// Bound once as ItemsSource, so adding groups updates the list without rebinding.
        /// </summary>
        ObservableCollection<GroupModel> observableCollection = new ObservableCollection<GroupModel>();
        public TeamListPage()
        {
            InitializeComponent();
            TeamList.ItemsSource = observableCollection;
            isLoaded = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clearing first keeps a repeated load from appending the same groups again.
            if (!isLoaded)
            {
                observableCollection.Clear();
                LoadTeams();
            }
        }

        protected async void TeamList_ItemTapped(object sendern, ItemTappedEventArgs e)
        {
            // The list's items are the teams inside each group, so the tapped item is cast to
            // Team.
            TeamDetailPage teamDetailPage = new TeamDetailPage((Team)e.Item);
            await Navigation.PushAsync(teamDetailPage);
            
        }

        private async void LoadTeams()
        {
            // Keeps a second call from starting another request while one is still pending.
            if (isLoading)
            {
                return;
            }
            isLoading = true;
            TeamList.IsEnabled = false;
            ActivityIndictorLoading.IsVisible = true;
            ActivityIndictorLoading.IsRunning = true;
            try
            {
                TeamsResponse response = await Webservice.Webservice.GetInstance().GetTeams();

                if (response.IsSuccessStatusCode())
                {
                    foreach (Group group in response.Groups)
                    {
                        GroupModel groupModel = new GroupModel(group.Label, group.Position);
                        // Each group holds its label and position, with its teams as its items.
                        groupModel.AddRange(group.Teams);
                        observableCollection.Add(groupModel);
                    }
                }
                else
                {
                    await DisplayAlert("Teams", "Die Liste der Teams konnte leider nicht geladen werden!", "OK");
                }


            }
            catch (Webservice.Exception.ApiException)
            {
                // An ApiException gets an alert that also asks the user to check their connection.
                await DisplayAlert("Teams", "Die Liste der Teams konnte leider nicht geladen werden! Bitte prüfe deine Internetverbindung!", "OK");
            }
            // Reached after success, a failed status or an ApiException, re-enabling the list.
            ActivityIndictorLoading.IsVisible = false;
            ActivityIndictorLoading.IsRunning = false;
            TeamList.IsEnabled = true;
            isLoading = false;
        }
    }
}
