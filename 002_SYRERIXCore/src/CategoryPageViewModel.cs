/*
 * Backs the page that lists the user's favorited items of one resource type, loading pages of
 * favorites search results into the inherited Resources collection. The favorites page sets Type
 * and calls Clear before navigating here, and Fetch then loads one page. Opening an item fills a
 * detail view model for videos or reference sources. Removing a favorite takes the item off the
 * list, corrects the page count and makes the favorites page refetch its per-type counts. One
 * audio player is tracked at a time, and starting another stops the previous one.
 */
using SYRERIX.User;
using SYRERIX.User.Models;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Linq;

namespace SYRERIX.Core
{
    public class CategoryPageViewModel : BaseResourcesViewModel, IVideoParent
    {

        #region Constructor

        public CategoryPageViewModel()
        {
            // Back returns the favorites area to its category list, not to a history of earlier
            // pages.
            BackCommand = new RelayCommand(() => IoC.Get<FavoriteViewModel>().Location = FavoritesPageLocation.List);
            ShowDetailCommand = new RelayParameterizedCommand(ShowItemDetail);
            // Dropping the reference when the view unloads means the next play does not call
            // TryStop on a player from the unloaded view.
            UnloadCommand = new RelayCommand(() =>
            {
                CurrentPlayer = null;
            });

            // The command parameter must be an AudioPlayer. The previous player is stopped before
            // the new one is recorded, so only the latest started player is tracked.
            OnPlayCommand = new RelayParameterizedCommand((param) =>
            {
                if (CurrentPlayer != null)
                {
                    CurrentPlayer.TryStop();
                }
                CurrentPlayer = (AudioPlayer)param;
            });
        }

        /// <summary>
        /// Expects the item Id as an int. Only Video and ReferenceSource open a detail view. For
        /// other types, or an Id not on the current page, nothing happens. Each branch fills the
        /// detail model obtained from IoC field by field.
        /// </summary>
        public void ShowItemDetail(object paramter)
        {
            int id = (int)paramter;

            if (Type == ResourceType.Video)
            {
                var item = Resources.FirstOrDefault(r => r.Id == id);
                if (item != null)
                {
                    var viewModel = IoC.Get<VideoDetailViewModel>();
                    viewModel.ParentVideoModel = this;
                    viewModel.Src = item.FileUrl;
                    viewModel.Title = item.Title;
                    viewModel.Content = item.Content;
                    viewModel.IsFavorited = item.IsCollect;
                    viewModel.Id = item.Id;
                    viewModel.Type = Type;
                    viewModel.CommentText = item.RemarkContent;
                    // HasComment is true only for non-empty remark text; both null and "" mean no
                    // comment.
                    viewModel.HasComment = string.IsNullOrEmpty(item.RemarkContent) ? false : true;
                    ShowDetail = true;
                }
            }
            else if (Type == ResourceType.ReferenceSource)
            {
                var item = Resources.FirstOrDefault(r => r.Id == id);
                if (item != null)
                {
                    // Here ShowDetail is set before the detail model is filled, while the video
                    // branch sets it last.
                    ShowDetail = true;
                    var viewModel = IoC.Get<RewriterDetailViewModel>();
                    viewModel.ParentViewModel = this;
                    viewModel.Title = item.Title;
                    viewModel.Id = item.Id;
                    viewModel.ResId = item.ResId;
                    viewModel.IsCollect = item.IsCollect;
                    viewModel.ShowContent(item.Content);
                }
            }
        }

        #endregion Constructor

        #region Binding Properties

        #region PageSize

        /// <summary>
        /// Overrides the base page size with a local field that starts at 20. Collect divides by it
        /// to recompute the page count.
        /// </summary>
        public override int PageSize
        {
            get { return mPageSize; }
            set
            {
                if (mPageSize == value) return;
                mPageSize = value;
                OnPropertyChanged(nameof(PageSize));
            }
        }

        #endregion PageSize



        #region Count

        /// <summary>
        /// Total favorited items of this type on the server, not the number on the current page.
        /// Fetch sets it from the response and Collect lowers it as items are removed.
        /// </summary>
        public int Count
        {
            get { return mCount; }
            set
            {
                if (mCount == value) return;
                mCount = value;
                OnPropertyChanged(nameof(Count));
            }
        }

        #endregion Count


        #region Title

        /// <summary>
        /// Title has no field of its own; it is derived from Type, so the Type setter raises its
        /// notification.
        /// </summary>
        public string Title => Category.ResourceTypeToReadableString(Type);
        #endregion Title

        #region Type

        /// <summary>
        /// Changing Type only notifies; it does not load anything, so callers clear or fetch
        /// separately.
        /// </summary>
        public override ResourceType Type
        {
            get { return mResourceType; }
            set
            {
                if (mResourceType == value) return;
                mResourceType = value;
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged(nameof(Type));
            }
        }

        #endregion Type

        #region ShowDetail

        /// <summary>
        /// True while a detail view is open. Collect pushes the new favorite state to a detail
        /// model only when this is set.
        /// </summary>
        public bool ShowDetail
        {
            get { return mShowDetail; }
            set
            {
                if (mShowDetail == value) return;
                mShowDetail = value;
                OnPropertyChanged(nameof(ShowDetail));
            }
        }

        #endregion ShowDetail

        #region BackCommand

        public ICommand BackCommand
        {
            get { return mBackCommand; }
            set
            {
                if (object.Equals(mBackCommand, value)) return;
                mBackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }
        #endregion BackCommand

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

        #endregion ShowDetailCommand

        #region CurrentPlayer

        public AudioPlayer CurrentPlayer {
            get { return mCurrentPlayer; }
            set
            {
                if (object.Equals(mCurrentPlayer, value)) return;
                mCurrentPlayer = value;
                OnPropertyChanged(nameof(CurrentPlayer));
            }
        }

        #endregion CurrentPlayer

        #region OnPlayCommand

        public ICommand OnPlayCommand {
            get { return mOnPlayCommand; }
            set
            {
                if (object.Equals(mOnPlayCommand, value)) return;
                mOnPlayCommand = value;
                OnPropertyChanged(nameof(OnPlayCommand));
            }
        }

        #endregion OnPlayCommand

        #region UnloadCommand

        public ICommand UnloadCommand {
            get { return mUnloadCommand; }
            set
            {
                if (object.Equals(mUnloadCommand, value)) return;
                mUnloadCommand = value;
                OnPropertyChanged(nameof(UnloadCommand));
            }
        }

        #endregion UnloadCommand

        #endregion Binding Properties

        #region Collect

        /// <summary>
        /// After the base call, each item's IsCollect is read as its current favorite state. When a
        /// detail view for a video or reference source is open, its favorite flag is copied from
        /// the item so both views agree.
        /// </summary>
        public override async Task Collect(int id)
        {
            await base.Collect(id);
            

            if (ShowDetail && Type == ResourceType.Video)
            {
                var item = Resources.FirstOrDefault(r => r.Id == id);
                if (item != null)
                {
                    var viewModel = IoC.Get<VideoDetailViewModel>();
                    viewModel.IsFavorited = item.IsCollect;
                }
            }
            if (ShowDetail && Type == ResourceType.ReferenceSource)
            {
                var item = Resources.FirstOrDefault(r => r.Id == id);
                if (item != null)
                {
                    var viewModel = IoC.Get<RewriterDetailViewModel>();
                    viewModel.IsCollect = item.IsCollect;
                }
            }


            // Every item on this page not marked as favorite is removed, not only the one with
            // this id. The query is copied with ToList first so the loop does not enumerate
            // Resources while removing from it.
            var missing = Resources.Where(r => !r.IsCollect).ToList();
            int closed = 0;
            
            foreach (var item in missing)
            {
                
                Resources.Remove(item);
                closed++;

            }
            Count -= closed;
            // Example: Count 41 with PageSize 20 gives 3 pages. Removing one item makes 40 and 2
            // pages, so a user on page 3 is moved back to page 2. If the last favorite goes,
            // TotalPage becomes 0 and Page is set to 0.
            TotalPage = (int)Math.Ceiling((double)Count / PageSize);

            if (Page > TotalPage)
            {
                Page = TotalPage;
            }
            // An emptied page is fetched again. The favorites page is always refetched so its
            // per-type counts match.
            if (Resources.Count == 0)
            {
                Fetch();
            }
            IoC.Get<FavoritesPageViewModel>().Fetch();

        }

        /// <summary>
        /// Searches favorites of the current Type by Keyword, Page and PageSize. A failed call
        /// shows the server message in a box. The list is left unchanged only when no result or
        /// data came back.
        /// </summary>
        public override async Task Fetch()
        {
            Result<SYRERIX.User.Models.ResourceList> result = null;
            await RunCommand(() => IsLoading, async () =>
            {
                var tagId = Tags.SingleOrDefault(tag => tag.IsChecked)?.Id;
                result = await Api.Instance.SearchFavorites(Keyword, Page, PageSize, Type);
                if (!result.IsOK())
                {
                    MessageBox.Show(result.Message);
                }
            });
            if (result == null || result.Data == null)
            {
                return;
            }

            // Count, TotalPage and the items all come from the same response, so the paging
            // matches what is shown.
            Count = result.Data.TotalCount;

            Resources.Clear();
            TotalPage = result.Data.TotalPage;

            // Yields once between clearing and refilling the list.
            await Task.Delay(1);
            foreach (var item in result.Data.Resources)
            {
                // Each server model is copied into a new ResourceViewModel, and only the fields
                // listed here carry over.
                Resources.Add(new ResourceViewModel
                {
                    Id = item.Id,
                    ResId = item.ResId,
                    Title = item.Title,
                    FileTitle = item.FileTitle,
                    FileUrl = item.FileUrl,
                    FileCover = item.FileCover,
                    Content = item.Content,
                    IsCollect = item.IsCollect,
                    IsRemark = item.IsRemark,
                    FileSuffix = item.FileSuffix,
                    RemarkContent = item.RemarkContent
                });
               
               
            }
        }
        /// <summary>
        /// Videos are inserted through IoC.Artist with their URL, title and id, inside the loading
        /// wrapper. Nothing is inserted when Artist is null. Every other type goes to the base
        /// insert.
        /// </summary>
        public override async Task InsertItem(int id)
        {
            if (Type == ResourceType.Video)
            {
                await RunCommand(() => IsLoading, async () =>
                {
                    await Task.Delay(1);
                    var resource = Resources.FirstOrDefault(item => item.Id == id);
                    IoC.Artist?.InsertVideo(resource.FileUrl, resource.Title, resource.Id);
                });
                return;
            }
            await base.InsertItem(id);

        }
        #endregion Collect

        #region Private Fields

        private int mPageSize = 20;
        private int mCount;
        private SYRERIX.User.ResourceType mResourceType;
        private bool mShowDetail = false;
        private ICommand mBackCommand;
        private ICommand mShowDetailCommand;
        private AudioPlayer mCurrentPlayer = null;

        private ICommand mOnPlayCommand;
        private ICommand mUnloadCommand;

        #endregion Private Fields
    }
}
