/*
 * Builds the navigation drawer and swaps the detail area between pages. The constructor fills
 * MenuList with fixed entries and binds it to navigationDrawerList, attaches a tap counter to
 * ImageLogo, then shows the start page. Picking an entry creates a new instance of its TargetType
 * inside a NavigationPage and closes the drawer. Enough logo taps append one more entry to the
 * same observable list.
 */
using System;
using System.Collections.ObjectModel;
using VallaRel.View.MenuItem;
using VallaRel.Utilities;
using VallaRel.View.Page;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VallaRel.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailView : MasterDetailPage
    {
        /// <summary>
        /// Each logo tap counts this down. Starting at 8, the eighth tap reaches 0 and adds the
        /// extra entry; the counter then stays at 0, so the entry is never added twice.
        /// </summary>
        private int iconTapsNeeded = 8;
        
        /// <summary>
        /// Observable so that entries added after binding still appear in the drawer.
        /// </summary>
        private ObservableCollection<MasterPageItem> MenuList = new ObservableCollection<MasterPageItem>();

        public MasterDetailView() : this(typeof(NewsListPage))
        { }

        public MasterDetailView(Type currentPage)
        {
            // Must run first, since navigationDrawerList and ImageLogo, used by the following
            // calls, come from the XAML it loads.
            InitializeComponent();

            InitMenu();

            InitSecretMenu();

            UpdateDetailView(currentPage);
        }

        private void InitSecretMenu()
        {
            TapGestureRecognizer gestureRecognizer = new TapGestureRecognizer();
            gestureRecognizer.Tapped += (s, e) =>
            {
                if (iconTapsNeeded > 0)
                {
                    iconTapsNeeded--;

                    if (iconTapsNeeded == 0)
                    {
                        MenuList.Add(new MasterPageItem
                        {
                            Title = "Informationen",
                            Icon = FontAwesomeIcons.ICON_QUESTION,
                            TargetType = typeof(AppInformationPage)
                        });
                    }
                }
            };

            ImageLogo.GestureRecognizers.Add(gestureRecognizer);
        }

        private void InitMenu()
        {
            MenuList.Add(new MasterPageItem
            {
                Title = "News",
                Icon = FontAwesomeIcons.ICON_NEWS,
                TargetType = typeof(NewsListPage)
            });

            MenuList.Add(new MasterPageItem
            {
                Title = "Termine",
                Icon = FontAwesomeIcons.ICON_EVENTS,
                TargetType = typeof(EventListPage)
            });

            MenuList.Add(new MasterPageItem
            {
                Title = "Mannschaften",
                Icon = FontAwesomeIcons.ICON_TEAMS,
                TargetType = typeof(TeamListPage)
            });

            MenuList.Add(new MasterPageItem
            {
                Title = "Community",
                Icon = FontAwesomeIcons.ICON_COMMUNITY,
                TargetType = typeof(CommunityPage)
            });

            MenuList.Add(new MasterPageItem
            {
                Title = "Ticker",
                Icon = FontAwesomeIcons.ICON_TICKER,
                TargetType = typeof(TickerPage)
            });

            MenuList.Add(new MasterPageItem
            {
                Title = "Einstellungen",
                Icon = FontAwesomeIcons.ICON_SETTINGS,
                TargetType = typeof(SettingsPage)
            });

            // Bound after the six fixed items are added, so the drawer starts with all of them.
            navigationDrawerList.ItemsSource = MenuList;
        }

        private void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // MenuList only holds MasterPageItem objects, so a selection from the drawer casts
            // cleanly.
            MasterPageItem masterPage = (MasterPageItem)e.SelectedItem;
            UpdateDetailView(masterPage.TargetType);
            IsPresented = false;
        }

        private void UpdateDetailView(Type page)
        {
            // Each call builds a fresh page, so returning to an entry starts that page anew. The
            // type needs a public parameterless constructor and must derive from Page, or creation
            // or the cast throws.
            Detail = new NavigationPage((Xamarin.Forms.Page)Activator.CreateInstance(page))
            {
                BarBackgroundColor = Color.FromHex("#3E3E62"),
                BarTextColor = Color.FromHex("#FFFFFF")
            };
        }
    }
}
