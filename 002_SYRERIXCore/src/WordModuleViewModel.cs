/*
 * Lists module resources filtered by the checked tag, the page and the keyword. Fetch rebuilds
 * both Tags and Resources from one response and re-checks the tag that was used for the query.
 * Each resource gets both a tag-stripped Content from RemoveHtml and its raw HtmlContent.
 * ShowDetailCommand finds a listed resource by id, fills the ModuleDetailViewModel from IoC with
 * it and sets ShowDetail so the view can switch to the detail display.
 */
using SYRERIX.Localization;
using SYRERIX.User;
using SYRERIX.User.Models;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class WordModuleViewModel : BaseResourcesViewModel, IVideoParent
    {
        /// <summary>
        /// The list type defaults to WordModules.
        /// </summary>
        private ResourceType mType = ResourceType.WordModules;
        public override ResourceType Type
        {
            get { return mType; }
            set
            {
                if (mType == value)  return; 
                mType = value;
                OnPropertyChanged();
            }
        }
        public string SearchPlaceHolder => Localize.Get("SEARCH_KEYWORD");

        #region Command
        private ICommand showDetailCommand;
        public ICommand ShowDetailCommand
        {
            get => showDetailCommand;
            set
            {
                if (Equals(showDetailCommand, value))
                    return;
                showDetailCommand = value;
                OnPropertyChanged();
            }
        }
        #endregion

        public WordModuleViewModel()
        {
            // The parameter must be a boxed int, because the cast throws otherwise; an id that is
            // not in Resources does nothing.
            ShowDetailCommand = new RelayParameterizedCommand((param) =>
            {
                var id = (int)param;
                var resource = Resources.FirstOrDefault(item => item.Id == id);
                if(resource != null)
                {
                    ShowDetail = true;
                    var component = IoC.Get<ModuleDetailViewModel>();
                    // The detail view model gets this instance as its parent and is handed the raw
                    // HTML rather than the stripped text.
                    component.ParentViewModel = this;
                    component.Title = resource.Title;
                    component.Id = resource.Id;
                    component.ResId = resource.ResId;
                    component.IsCollect = resource.IsCollect;
                    component.ShowContent(resource.HtmlContent);
                }
            });
        }
        /// <summary>
        /// 清除HTML标记
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private string RemoveHtml(string html)
        {
            // Each closing p tag becomes a newline before all tags are removed, so paragraph
            // breaks survive: "<p>a</p><p>b</p>" turns into "<p>a\n<p>b\n" and then into "a\nb\n";
            // the intermediate text is also written to the console.
            var text = Regex.Replace(html, @"<\/p>", "\n");
            System.Console.WriteLine(text);
            return Regex.Replace(text, @"<[^>]*>", string.Empty);
        }
        #region Bindings
        private bool mShowDetail;
        public bool ShowDetail
        {
            get
            {
                return mShowDetail;
            }
            set
            {
                // ShowDetail notifies only when the value flips.
                if(mShowDetail != value)
                {
                    mShowDetail = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion
        #region Data
        public override async Task Fetch()
        {
            Result<ResourceList> result = null;
            await RunCommand(()=>IsLoading, async () =>
            {
                // SingleOrDefault gives null when no tag is checked, which queries without a tag
                // filter, and it throws if more than one tag is checked.
                var tag = Tags.SingleOrDefault(t => t.IsChecked)?.Id;
                // The chosen tag is stored before the request so the rebuilt tag list can mark it
                // as checked again.
                mCurrentTag = tag;
                result = await Api.Instance.GetResources(Type, tag, Page, PageSize, Keyword);
                if (!result.IsOK())
                {
                    MessageBox.Show(result.Message);
                }
            });
            if (result == null || result.Data == null)
            {
                return;
            }
            // Tags and Resources are cleared only after a response with data has arrived, so a
            // failed fetch keeps the current lists.
            Tags.Clear();
            Resources.Clear();
            TotalPage = result.Data.TotalPage;
            foreach (var tag in result.Data.Tags)
            {
                Tags.Add(new TagViewModel
                {
                    Name = tag.Name,
                    Id = tag.Id,
                    IsChecked = tag.Id == mCurrentTag
                });
            }
            await Task.Delay(1);
            foreach (var item in result.Data.Resources)
            {
                // Content receives the stripped text for display, while HtmlContent keeps the
                // server's original markup for the detail view.
                Resources.Add(new ResourceViewModel
                {
                    Id = item.Id,
                    ResId = item.ResId,
                    Title = item.Title,
                    FileTitle = item.FileTitle,
                    FileUrl = item.FileUrl,
                    FileCover = item.FileCover,
                    Content = RemoveHtml(item.Content),
                    HtmlContent = item.Content,
                    IsCollect = item.IsCollect,
                    IsRemark = item.IsRemark,
                    FileSuffix = item.FileSuffix,
                    RemarkContent = item.RemarkContent
                });
            }
        }
        #endregion
    }
}
