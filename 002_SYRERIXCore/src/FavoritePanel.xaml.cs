/*
 * Switches the favourites pane between its group list, search and category sub-pages, each bound
 * to its own view model from IoC. ShowLocation recomputes every visibility from the current
 * Location and category state whenever the panel's view model or the category view model raises a
 * change. Only a Location change also starts work: a search queued on the dispatcher, or the
 * category's Initialize. FetchData reloads just the group list.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using SYRERIX.User;

namespace SYRERIX.Core
{
    /// <summary>
    /// Shows the favourite groups, the search or one group's items, as FavoriteViewModel.Location
    /// says; a group's video or text opens in its detail.
    /// </summary>
    public partial class FavoritePanel : BasePanel<FavoriteViewModel>
    {
        private readonly FavoritesPageViewModel mGroups = IoC.Get<FavoritesPageViewModel>();
        private readonly FavoritesSearchViewModel mSearch = IoC.Get<FavoritesSearchViewModel>();
        private readonly CategoryPageViewModel mCategory = IoC.Get<CategoryPageViewModel>();

        public FavoritePanel()
        {
            InitializeComponent();
            ListPage.DataContext = mGroups;
            SearchPage.DataContext = mSearch;
            CategoryPage.DataContext = mCategory;
            mViewModel.PropertyChanged += (sender, e) => ShowLocation(e.PropertyName == nameof(FavoriteViewModel.Location));
            // Passing false means the category's own changes, such as its Type or ShowDetail, only
            // refresh visibility and never call Initialize again.
            mCategory.PropertyChanged += (sender, e) => ShowLocation(false);
            ShowLocation(false);
        }

        public override async Task FetchData()
        {
            await mGroups.Fetch();
        }

        private void ShowLocation(bool moved)
        {
            var location = mViewModel.Location;
            // Every location other than List and Search counts as a category. For example,
            // Location List shows ListPage and collapses the other two.
            var inCategory = location != FavoritesPageLocation.List && location != FavoritesPageLocation.Search;
            ListPage.Visibility = location == FavoritesPageLocation.List ? Visibility.Visible : Visibility.Collapsed;
            SearchPage.Visibility = location == FavoritesPageLocation.Search ? Visibility.Visible : Visibility.Collapsed;
            CategoryPage.Visibility = inCategory ? Visibility.Visible : Visibility.Collapsed;

            // Music and Song swap the item list for the audio list. The detail frames below show
            // only for Video and ReferenceSource, and only while ShowDetail is set.
            var audio = mCategory.Type == ResourceType.Music || mCategory.Type == ResourceType.Song;
            CategoryAudio.Visibility = audio ? Visibility.Visible : Visibility.Collapsed;
            CategoryList.Visibility = audio ? Visibility.Collapsed : Visibility.Visible;
            VideoDetailFrame.Visibility = mCategory.ShowDetail && mCategory.Type == ResourceType.Video ? Visibility.Visible : Visibility.Collapsed;
            TextDetailFrame.Visibility = mCategory.ShowDetail && mCategory.Type == ResourceType.ReferenceSource ? Visibility.Visible : Visibility.Collapsed;

            if (!moved) return;
            if (location == FavoritesPageLocation.Search)
            {
                // SearchCommand sets Keyword and Page after Location, so the search waits for them.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    SearchPageBox.Text = mSearch.Keyword;
                    mSearch.Search();
                }));
            }
            else if (inCategory)
            {
                mCategory.Initialize();
            }
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            mViewModel.Location = FavoritesPageLocation.List;
        }

        private void SearchPageButton_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not a whole number is ignored, so the search stays on its current page.
            if (int.TryParse(SearchPageNumber.Text, out var page))
            {
                mSearch.ChangePageCommand.Execute(page);
            }
        }
    }
}
