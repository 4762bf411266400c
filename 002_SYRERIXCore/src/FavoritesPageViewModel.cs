/*
 * Backs the favorites home page. It loads one entry per resource type with its saved-item count,
 * orders them, and sends the user to a keyword search or to the category page for a type.
 * Initialize performs the first load only once. Later loads come from direct Fetch calls, such as
 * the one the category page makes after a favorite is removed. Navigation sets properties on other
 * view models obtained from IoC and then changes the favorites location.
 */
using SYRERIX.User;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SYRERIX.Localization;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Linq;

namespace SYRERIX.Core
{
    public class FavoritesPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Guards Initialize so Fetch runs only on the first call for this instance.
        /// </summary>
        private bool mInitialized
        {
            get { return mInitializedValue; }
            set
            {
                if (mInitializedValue == value) return;
                mInitializedValue = value;
                OnPropertyChanged(nameof(mInitialized));
            }
        }
        private bool mInitializedValue;

        #region Binding Properties

        #region IsLoading

        public bool IsLoading
        {
            get { return mIsLoading; }
            set
            {
                if (mIsLoading == value) return;
                mIsLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }
        private bool mIsLoading;
        #endregion IsLoading

        #region SearchCommand

        public ICommand SearchCommand
        {
            get { return mSearchCommand; }
            set
            {
                if (object.Equals(mSearchCommand, value)) return;
                mSearchCommand = value;
                OnPropertyChanged(nameof(SearchCommand));
            }
        }
        private ICommand mSearchCommand;

        #endregion SearchCommand

        #region ShowDetailCommand

        public ICommand ShowDetailCommand
        {
            get { return mShowDetailCommand; }
            set
            {
                if (object.Equals(mShowDetailCommand, value)) return;
                mShowDetailCommand = value;
                OnPropertyChanged(nameof(ShowDetailCommand));
            }
        }
        private ICommand mShowDetailCommand;

        #endregion ShowDetailCommand

        #region Favorites

        public ObservableCollection<Category> Favorites
        {
            get { return mFavorites; }
            set
            {
                if (object.Equals(mFavorites, value)) return;
                mFavorites = value;
                OnPropertyChanged(nameof(Favorites));
            }
        }
        ObservableCollection<Category> mFavorites = new ObservableCollection<Category>();

        #endregion Favorites

        #endregion Binding Properties

        #region Constructor

        public FavoritesPageViewModel()
        {
            // The parameter is the search text. The location switches to Search, then the text and
            // page 1 are handed to the search view model.
            SearchCommand = new RelayParameterizedCommand((param) =>
            {

                IoC.Get<FavoriteViewModel>().Location = FavoritesPageLocation.Search;
                var viewModel = IoC.Get<FavoritesSearchViewModel>();
                viewModel.Keyword = (string)param;
                viewModel.Page = 1;
            });



            // The parameter is a resource type. A category with no saved items does not open.
            ShowDetailCommand = new RelayParameterizedCommand((param) =>
            {
                var type = (SYRERIX.User.ResourceType)param;

                var target = Favorites.FirstOrDefault(item => item.Type == type);

                if (target.Count > 0)
                {
                    ShowCategory(type);
                }
            });
        }

        public void Initialize()
        {
            if (!mInitialized)
            {
                mInitialized = true;
                Fetch();
            }
        }
        #endregion Constructor 

        #region Commands




        /// <summary>
        /// Several types share a page (Lesson and ExtraResource use Case; Music and Song use Music). Any
        /// other type falls back to the list page.
        /// </summary>
        void ShowCategory(SYRERIX.User.ResourceType type)
        {
            FavoritesPageLocation location;
            switch (type)
            {
                case ResourceType.Case:
                    location = FavoritesPageLocation.Case;
                    break;
                case ResourceType.Img:
                    location = FavoritesPageLocation.Pic;
                    break;
                case ResourceType.Video:
                    location = FavoritesPageLocation.Video;
                    break;
                case ResourceType.Music:
                    location = FavoritesPageLocation.Music;
                    break;
                case ResourceType.Song:
                    location = FavoritesPageLocation.Music;
                    break;
                case ResourceType.Lesson:
                    location = FavoritesPageLocation.Case;
                    break;
                case ResourceType.ExtraResource:
                    location = FavoritesPageLocation.Case;
                    break;
                case ResourceType.ReferenceSource:
                    location = FavoritesPageLocation.ReferenceSource;
                    break;
                default:
                    location = FavoritesPageLocation.List;
                    break;
            }

            // Type is set and Clear called before the location changes, so the category page has
            // its new type and has been cleared before it is shown.
            IoC.Get<CategoryPageViewModel>().Type = type;
            IoC.Get<CategoryPageViewModel>().Clear();
            IoC.Get<FavoriteViewModel>().Location = location;
        }

        /// <summary>
        /// Loads the per-type counts. Favorites is emptied before the result is checked, so a
        /// failed load shows no categories.
        /// </summary>
        public async System.Threading.Tasks.Task Fetch()
        {
            Result<SYRERIX.User.Models.ResourceCategoryList> result = null;
            await RunCommand(() => IsLoading, async () =>
            {
                result = await Api.Instance.GetFavorites();
                if (!result.IsOK())
                {
                    System.Windows.MessageBox.Show(result.Message);
                }
            });
            Favorites.Clear();
            if (result == null || result.Data == null || result.Data.collects == null)
            {
                return;
            }

            var favorites = new List<Category>();
            foreach (var item in result.Data.collects)
            {
                // Entries whose material type is "eva_source" are skipped and never shown.
                if (item.material_type == "eva_source") continue;
                favorites.Add(new Category
                {
                    Type = Utils.ResourceStringToType(item.material_type),
                    Count = item.num,
                });
            }
            // Ordered by Category.Index, so Video (1) comes before Img (2) and unlisted types
            // (999) come last. A new collection replaces the old one, so bound views get one
            // Favorites change rather than one per item.
            favorites.Sort((a, b) => a.Index > b.Index ? 1 : -1);
            Favorites = new ObservableCollection<Category>(favorites);
        }

        #endregion Commands
    }
}
