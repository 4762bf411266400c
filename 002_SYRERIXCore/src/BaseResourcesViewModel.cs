/*
 * Keeps one paged, tag-filtered, keyword-searchable list of resources for a ResourceType, and lets
 * the user collect, annotate and insert items. The search, page and tag commands adjust Keyword,
 * Page or the tag selection, then call Fetch. Fetch asks Api.Instance for that page and rebuilds
 * Tags and Resources from the reply. Fetch, Collect and InsertItem all go through RunCommand with
 * the same IsLoading flag, so while one runs, any other call is skipped rather than queued.
 * Initialize loads the list once; Clear empties it and lets Initialize load again.
 */
namespace SYRERIX.Core
{
    using SYRERIX.Localization;
    using SYRERIX.User;
    using SYRERIX.User.Models;
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// 音频、图片 界面数据
    /// </summary>
    public class BaseResourcesViewModel : BaseViewModel, IFetchable
    {
        #region 私有属性
        private RelayParameterizedCommand mSearchCommand;
        private RelayCommand mRefreshCommand;
        private RelayParameterizedCommand mChangePageCommand;
        private RelayParameterizedCommand mSelectTagCommand;
        private RelayParameterizedCommand mCollectCommand;
        private RelayParameterizedCommand mNoteCommand;
        private RelayParameterizedCommand mInsertCommand;

        /// <summary>
        /// Set by Initialize before its first fetch and reset only by Clear.
        /// </summary>
        private bool mIsInitialized = false;
        /// <summary>
        /// Carries the selected tag id from the tag command into the rebuild of Tags in Fetch. Null
        /// means no tag filter.
        /// </summary>
        protected int? mCurrentTag = null;

        private int _pageSize = 20;
        private int _page = 1;
        private int _totalPage = 1;
        private string _keyword;
        private bool _isLoading;
        private ResourceType _type = ResourceType.Img;
        private ObservableCollection<TagViewModel> _tags = new ObservableCollection<TagViewModel>();
        private ObservableCollection<ResourceViewModel> _resources = new ObservableCollection<ResourceViewModel>();
        #endregion

        #region 属性定义

        public virtual int PageSize
        {
            get => _pageSize;
            set
            {
                if (_pageSize == value) return;
                _pageSize = value;
                OnPropertyChanged(nameof(PageSize));
            }
        }

        public int Page
        {
            get => _page;
            set
            {
                if (_page == value) return;
                _page = value;
                OnPropertyChanged(nameof(Page));
            }
        }

        public int TotalPage
        {
            get => _totalPage;
            set
            {
                if (_totalPage == value) return;
                _totalPage = value;
                OnPropertyChanged(nameof(TotalPage));
            }
        }

        public string Keyword
        {
            get => _keyword;
            set
            {
                if (string.Equals(_keyword, value, StringComparison.Ordinal)) return;
                _keyword = value;
                OnPropertyChanged(nameof(Keyword));
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public virtual ResourceType Type
        {
            get => _type;
            set
            {
                if (_type == value) return;
                _type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        public virtual ObservableCollection<TagViewModel> Tags => _tags;

        public virtual ObservableCollection<ResourceViewModel> Resources => _resources;

        #endregion

        /// <summary>
        /// Resetting IsLoading reopens the RunCommand guard, and resetting mIsInitialized lets the
        /// next Initialize call fetch again.
        /// </summary>
        public virtual void Clear()
        {
            Tags.Clear();
            Resources.Clear();
            mIsInitialized = false;
            IsLoading = false;
        }
        #region 命令定义
        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings always get
        /// the same instance. A search always restarts at page 1.
        /// </summary>
        public ICommand SearchCommand => mSearchCommand ?? (mSearchCommand = new RelayParameterizedCommand(async parameter =>
        {
            Keyword = (string)parameter;
            Page = 1;
            await Fetch();
        }));

        public ICommand RefreshCommand => mRefreshCommand ?? (mRefreshCommand = new RelayCommand(async () =>
        {
            await Fetch();
        }));

        public ICommand ChangePageCommand => mChangePageCommand ?? (mChangePageCommand = new RelayParameterizedCommand(async parameter =>
        {
            // The parameter must be a boxed int. No range check against TotalPage is made here.
            var page = (int)parameter;
            Page = page;
            await Fetch();
        }));

        public ICommand SelectTagCommand => mSelectTagCommand ?? (mSelectTagCommand = new RelayParameterizedCommand(async parameter =>
        {

            // Expects an array of two items: the tag id as an int and the new checked state as a
            // bool.
            var args = (object[])parameter;
            var id = (int)args[0];
            var check = (bool)args[1];

            // Unchecking every other tag keeps at most one tag checked. The SingleOrDefault in
            // Fetch depends on this, because it throws when two tags are checked.
            foreach (var item in Tags)
            {
                if (item.Id != id)
                {
                    item.IsChecked = false;
                }
            }

            // Fetch overwrites this value from the checked tag in Tags, so the tag's own IsChecked
            // decides the filter. Example: with tags 1 and 2, checking tag 2 unchecks tag 1, sets
            // mCurrentTag to 2 and Page to 1, and Fetch then requests tag 2 on page 1.
            mCurrentTag = check ? id : (int?)null;

            Page = 1;
            await Fetch();
        }));

        public ICommand CollectCommand => mCollectCommand ?? (mCollectCommand = new RelayParameterizedCommand(async parameter =>
        {
            var id = (int)parameter;
            await Collect(id);
        }));

        public ICommand InsertCommand => mInsertCommand ?? (mInsertCommand = new RelayParameterizedCommand(async parameter =>
        {
            var id = (int)parameter;
            await InsertItem(id);
        }));

        public ICommand NoteCommand => mNoteCommand ?? (mNoteCommand = new RelayParameterizedCommand(async parameter =>
        {
            var id = (int)parameter;
            // The id must be in Resources; otherwise item is null and the reads below throw.
            var item = Resources.FirstOrDefault(x => x.Id == id);
            // The popup takes its data from the PopCommentViewModel shared through IoC, so that
            // view model is filled before the window is built.
            var obj = IoC.Get<PopCommentViewModel>();
            obj.Type = Type;
            obj.Id = item.Id;
            obj.CommentText = item.RemarkContent;
            obj.HasComment = false;
            var window = new PopComment();
            window.Closed += new EventHandler(Window_Closed);
            await Task.Delay(0);
            // ShowDialog blocks until the popup closes. Any saved comment is copied into the list
            // in Window_Closed.
            window.ShowDialog();
        }));

        void Window_Closed(object sender, EventArgs e)
        {
            var window = (PopComment)sender;
            // Removing the handler with a new delegate works because delegates to the same method
            // on the same target compare equal.
            window.Closed -= new EventHandler(Window_Closed);
            if (window.HasComment())
            {
                // The lookup uses the id the window reports. If no item matches, the assignments
                // below throw.
                var item = Resources.FirstOrDefault(x => x.Id == window.ItemId);
                item.IsRemark = true;
                item.RemarkContent = window.CommentText;
            }
        }

        #endregion

        /// <summary>
        /// 初始化界面
        /// </summary>
        public async void Initialize()
        {
            // The flag is set before the await, so calls made while the first fetch is running
            // return at once. Because the method is async void, callers cannot await it.
            if (mIsInitialized) return;
            mIsInitialized = true;
            await Fetch();
        }

        /// <summary>
        /// 从 API 获取数据
        /// </summary>
        public virtual async Task Fetch()
        {
            // Stays null when RunCommand skips the action because a load is already running. The
            // method then returns without touching the lists.
            Result<ResourceList> result = null;
            await RunCommand(() => IsLoading, async () =>
            {
                // SingleOrDefault yields null when no tag is checked and throws if more than one
                // is.
                var id = Tags.Where(tag => tag.IsChecked).SingleOrDefault()?.Id;
                mCurrentTag = id;
                result = await Api.Instance.GetResources(Type, id, Page, PageSize, Keyword);
                if (!result.IsOK())
                {
                    // The failure message is shown, but the method carries on below and still
                    // applies Data if the reply has any.
                    MessageBox.Show(result.Message);
                }
            });

            if (result == null || result.Data == null)
            {
                return;
            }

            // The lists are rebuilt after RunCommand has finished, so IsLoading is already false
            // while they fill.
            Tags.Clear();
            Resources.Clear();

            TotalPage = result.Data.TotalPage;

            foreach (var item in result.Data.Tags)
            {
                Tags.Add(new TagViewModel
                {
                    Name = item.Name,
                    Id = item.Id,
                    IsChecked = mCurrentTag == null ? false : item.Id == (int)mCurrentTag,
                });
            }

            // 解决滚动问题
            await Task.Delay(1);

            foreach (var item in result.Data.Resources)
            {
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
                    RemarkContent = item.RemarkContent,
                });
            }
        }

        public virtual async Task Collect(int id)
        {
            await RunCommand(() => IsLoading, async () =>
            {
                // On success only the local IsCollect flag is flipped, with no refetch. A failed
                // reply leaves the flag unchanged.
                var resp = await Api.Instance.CollectResource(Type, id);
                if (resp.IsOK())
                {
                    var item = Resources.FirstOrDefault(x => x.Id == id);
                    item.IsCollect = !item.IsCollect;
                }
            });
        }
        public virtual async Task InsertItem(int id)
        {
            await RunCommand(() => IsLoading, async () =>
            {
                var item = Resources.FirstOrDefault(x => x.Id == id);

                // The target path is built by FileHelpers.NewLocalFileName from the file URL and
                // suffix. If a file already exists there, it is used without downloading again.
                var localFile = FileHelpers.NewLocalFileName(item.FileUrl, item.FileSuffix);
                var localSaved = false;
                if (File.Exists(localFile))
                {
                    localSaved = true;
                }
                else
                {
                    var result = await Api.Instance.Download(item.FileUrl, localFile);
                    localSaved = result.IsOK();
                }

                if (localSaved)
                {
                    // 使用插入资源
                    switch (Type)
                    {
                        case ResourceType.Img:
                            (IoC.Artist)?.InsertImage(localFile, ObjectFit.None);
                            break;
                        case ResourceType.Music:
                        case ResourceType.Song:
                            (IoC.Artist)?.InsertAudio(localFile);
                            break;
                        case ResourceType.Case:
                        case ResourceType.Lesson:
                        case ResourceType.ExtraResource:
                            (IoC.Artist)?.OpenPPT(localFile);
                            break;
                        case ResourceType.WordLibrary:
                            (IoC.Artist)?.OpenWord(localFile);
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// An unknown id is ignored. Only RemarkContent changes; IsRemark is left as it is.
        /// </summary>
        public virtual void SetComment(int id, string comment)
        {
            var item = Resources.FirstOrDefault(x => x.Id == id);
            if (item != null)
            {
                item.RemarkContent = comment;
            }
        }
    }
}
