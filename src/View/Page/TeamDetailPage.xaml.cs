using System;
using VallaRel.Webservice.Model;
using VallaRel.Webservice.Exception;
using VallaRel.Webservice.Response;
using VallaRel.Webservice;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamDetailPage : TabbedPage
    {
        private Team team;

        public TeamDetailPage(Team team)
        {
            InitializeComponent();

            this.team = team;
            // The page title comes from the team's label and replaces the default title set in the
            // XAML.
            Title = team.Label;
        }

        /// <summary>
        /// Called every time the page is shown, including after returning from another page, so the
        /// data is reloaded on each appearance.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            //Display the team details
            LoadTeamDetails();
        }

        /// <summary>
        /// Updates the given team
        /// </summary>
        /// <param name="team">Team</param>
        private void UpdateTeam(Team team)
        {
            // Each item is bound by the XAML template through Player and PositionString.
            PlayerList.ItemsSource = team.PlayerTeam;
        }

        /// <summary>
        /// Updates the standings grid elements
        /// </summary>
        /// <param name="team">Team</param>
        private void UpdateStandingsGrids(Team team)
        {
            //Get the default font size
            var fontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            //Clear the data grid
            StandingsDataGrid.Children.Clear();
            StandingsDataGrid.RowDefinitions.Clear();

            //Add the standings to the grid
            for (var i = 0; i < team.Standings.Count; i++) {
                var standing = team.Standings[i];

                //Skip if the standing has invalid data
                if(standing.Team == null || standing.Team.Equals(string.Empty)) {
                    continue;
                }

                //Create the row definition
                StandingsDataGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                //Create the data cells
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Position}", FontSize = fontSize }, 0, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Team}", FontSize = fontSize }, 1, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Matches}", FontSize = fontSize }, 2, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Victories}", FontSize = fontSize }, 3, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Standoffs}", FontSize = fontSize }, 4, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Defeats}", FontSize = fontSize }, 5, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Games}", FontSize = fontSize }, 6, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Difference}", FontSize = fontSize }, 7, i);
                StandingsDataGrid.Children.Add(new Label { Text = $"{standing.Points}", FontSize = fontSize }, 8, i);
            }
        }

        /// <summary>
        /// Updates the games grid elements
        /// </summary>
        /// <param name="team">Team</param>
        private void UpdateGamesGrid(Team team)
        {
            //Get the default font size
            var fontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            //Clear the data grid
            GamesDataGrid.Children.Clear();
            GamesDataGrid.RowDefinitions.Clear();

            //Add the games to the grid
            for (var i = 0; i < team.Games.Count; i++)
            {
                var game = team.Games[i];

                //Skip if the game has invalid data
                if (game.HomeTeam == null || game.HomeTeam.Equals(string.Empty))
                {
                    continue;
                }

                //Create the row definition
                GamesDataGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                //Create the data cells
                GamesDataGrid.Children.Add(new Label { Text = $"{game.Date}", FontSize = fontSize }, 0, i);
                GamesDataGrid.Children.Add(new Label { Text = $"{game.Time}", FontSize = fontSize }, 1, i);
                GamesDataGrid.Children.Add(new Label { Text = $"{game.HomeTeam}", FontSize = fontSize }, 2, i);
                GamesDataGrid.Children.Add(new Label { Text = $"{game.GuestTeam}", FontSize = fontSize }, 3, i);
                GamesDataGrid.Children.Add(new Label { Text = $"{game.Result}", FontSize = fontSize }, 4, i);
            }
        }

        /// <summary>
        /// Loads the details of a team
        /// </summary>
        private async void LoadTeamDetails()
        {
            ActivityIndictorLoading.IsVisible = true;
            ActivityIndictorLoading.IsRunning = true;

            // ApiException is taken as a connection problem; a response that arrives with a
            // failing status gets the shorter alert instead.
            try
            {
                //Retrieve the data
                TeamResultsResponse response = await Webservice.Webservice.GetInstance().GetTeamResults(team);

                //Process the retrieved data
                if (response.IsSuccessStatusCode())
                {
                    // This local shadows the field, so the page keeps the team passed to the
                    // constructor and every reload requests data for that original team, not for
                    // the one returned here.
                    var team = response.Team;

                    //Update the content
                    this.UpdateTeam(team);

                    //Update the timeline table
                    this.UpdateStandingsGrids(team);

                    //Update the games
                    this.UpdateGamesGrid(team);
                }
                else
                {
                    await DisplayAlert("Fehler", "Die Daten konnten nicht geladen werden!", "OK");
                }
            }
            catch (ApiException)
            {
                await DisplayAlert("Fehler", "Die Daten konnten nicht geladen werden! Bitte prüfe deine Internetverbindung!", "OK");
            }

            // Reached after a successful update or after either alert has been dismissed, so the
            // indicator stays visible while an alert is open.
            ActivityIndictorLoading.IsVisible = false;
            ActivityIndictorLoading.IsRunning = false;
        }
    }
}
