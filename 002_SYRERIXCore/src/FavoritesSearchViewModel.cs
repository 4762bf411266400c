/*
 * Searches the user's favorites one page at a time and exposes the results for binding.
 * SearchCommand takes the keyword as its parameter, resets Page to 1 and runs Search.
 * ChangePageCommand takes a page number and runs Search only when that number differs from the
 * current page. Search awaits the API call through RunCommand, which is handed IsLoading, then
 * replaces the contents of Resources with one ResourceViewModel per returned item and copies
 * TotalPage from the response. Keyword and Page are read when Search runs, so they must be set
 * before it starts.
 */
using SYRERIX.User;
using SYRERIX.User.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class FavoritesSearchViewModel : BaseViewModel
    {
        #region Binding

        private ICommand _searchCommand = null;
        public ICommand SearchCommand
        {
            get => _searchCommand;
            set
            {
                bool changed = !object.Equals(this._searchCommand, value);
                if (!changed)
                {
                    return;
                }
                this._searchCommand = value;
                this.OnPropertyChanged("SearchCommand");
            }
        }

        private string _keyword = null;
        public string Keyword
        {
            get => _keyword;
            set
            {
                bool changed = !string.Equals(this._keyword, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                this._keyword = value;
                this.OnPropertyChanged("Keyword");
            }
        }

        /// <summary>
        /// Starts at 1, the first page; the search command resets it to 1 for every new keyword.
        /// </summary>
        private int _page = 1;
        public int Page
        {
            get => _page;
            set
            {
                bool changed = this._page != value;
                if (!changed)
                {
                    return;
                }
                this._page = value;
                // Raises a change for ChangePageCommand as well as Page, so bindings on the
                // command property are refreshed whenever the page moves.
                this.OnPropertyChanged("ChangePageCommand");
                this.OnPropertyChanged("Page");
            }
        }

        private bool _isLoading = false;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                bool changed = this._isLoading != value;
                if (!changed)
                {
                    return;
                }
                this._isLoading = value;
                this.OnPropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Starts at 3 and is overwritten by the TotalPage of each search response.
        /// </summary>
        private int _totalpage = 3;
        public int TotalPage
        {
            get => _totalpage;
            set
            {
                bool changed = this._totalpage != value;
                if (!changed)
                {
                    return;
                }
                this._totalpage = value;
                this.OnPropertyChanged("TotalPage");
            }
        }

        /// <summary>
        /// Search clears and refills this same collection instance, so bound views update through
        /// collection change events rather than a property change.
        /// </summary>
        private ObservableCollection<ResourceViewModel> _resources = new ObservableCollection<ResourceViewModel>();
        public ObservableCollection<ResourceViewModel> Resources
        {
            get => this._resources;
            set
            {
                // Compares against the current collection through the getter; assigning the same
                // instance raises nothing.
                bool changed = !object.Equals(this.Resources, value);
                if (!changed)
                {
                    return;
                }
                this._resources = value;
                this.OnPropertyChanged("Resources");
            }
        }

        #endregion

        #region C'tor

        public FavoritesSearchViewModel()
        {
            // The parameter is cast to string, so the bound parameter must be the keyword text or
            // null. Search is started here without being awaited.
            SearchCommand = new RelayParameterizedCommand((param) =>
            {
                Keyword = (string)param;
                Page = 1;
                Search();
            });
        }

        #endregion

        #region Commands

        /// <summary>
        /// Requests up to 20 items for the current Keyword and Page. A failed result shows its
        /// message in a message box inside the command body. After RunCommand returns, the list is
        /// cleared and rebuilt from result.Data. Example: a search on page 2 whose response lists 5
        /// items leaves Resources holding exactly those 5 entries.
        /// </summary>
        public async Task Search()
        {
            Result<ResourceList> result = null;
            await RunCommand(() => IsLoading, async () =>
            {
                result = await Api.Instance.SearchFavorites(Keyword, Page, 20);
                if (!result.IsOK())
                {
                    MessageBox.Show(result.Message);
                }
            });
            Resources.Clear();
            Task.Delay(1);
            TotalPage = result.Data.TotalPage;

            foreach (var i in result.Data.Resources)
            {
                // Utils.ResourceStringToType turns each item's Type string into the enum; every
                // other field is copied one to one.
                Resources.Add(new ResourceViewModel
                {
                    Id = i.Id,
                    ResId=i.ResId,
                    Title = i.Title,                    
                    FileTitle = i.FileTitle,
                    FileUrl = i.FileUrl,
                    FileCover = i.FileCover,
                    Content = i.Content,
                    IsCollect = i.IsCollect,
                    IsRemark = i.IsRemark,
                    FileSuffix = i.FileSuffix,
                    RemarkContent= i.RemarkContent,
                    Type = Utils.ResourceStringToType(i.Type)
                });
            }
        }
        #endregion

        #region Command

        private RelayParameterizedCommand changePageCommand;
        public ICommand ChangePageCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return changePageCommand ?? (changePageCommand = new RelayParameterizedCommand(ChangePage));
            }
        }

        private void ChangePage(object commandParameter)
        {
            // The parameter must be a boxed int; any other type makes this cast throw.
            int targetPage = (int)commandParameter;
            // Picking the page already shown does nothing, so no repeat request is sent.
            if (targetPage == this.Page)
            {
                return;
            }
            Page = targetPage;
            Search();
        }

        #endregion
    }
}
