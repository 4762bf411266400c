/*
 * Shows the user's favourite resources of the current Type, one page at a time. Fetch replaces the
 * Resources collection with the page returned by the favourites search, and it keeps the old list
 * when the request yields no data.
 */
using SYRERIX.Localization;
using SYRERIX.User;
using SYRERIX.User.Models;
using System.Threading.Tasks;
using System.Windows;

namespace SYRERIX.Core
{
    public class WordFavoriteViewModel : BaseResourcesViewModel
    {
        /// <summary>
        /// The list type defaults to WordLibrary, and the setter notifies only on change.
        /// </summary>
        private ResourceType mType = ResourceType.WordLibrary;
        public override ResourceType Type
        {
            get { return mType; }
            set
            {
                if (mType == value) { return; }
                mType = value;
                OnPropertyChanged();
            }
        }
        public string SearchPlaceHolder => Localize.Get("SEARCH_KEYWORD");

        public override async Task Fetch()
        {
            Result<ResourceList> result = null;
            await RunCommand(() => IsLoading, async () =>
            {
                // The search passes an empty keyword, so it uses only the page, page size and
                // type.
                result = await Api.Instance.SearchFavorites("", Page, PageSize, Type);
                if (!result.IsOK())
                {
                    // A failed request shows its message, but result is still assigned, so the
                    // null-data check below decides whether the list is replaced.
                    MessageBox.Show(result.Message);
                }
            });
            // On failure or missing data the current list is kept, instead of showing an empty page;
            // RunCommand has reset loading, or leaves it to the fetch still running.
            if (result == null || result.Data == null)
            {
                return;
            }
            // The old items are cleared only once data has arrived, and TotalPage then takes the
            // server's page count.
            Resources.Clear();
            TotalPage = result.Data.TotalPage;
            await Task.Delay(1);
            foreach (var item in result.Data.Resources)
            {
                // Each server item is copied field by field into a new ResourceViewModel, keeping
                // Content exactly as the server sent it.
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
    }
}
