/*
 * Drives the video list and its detail view. ShowDetailCommand passes an id to ShowVideo, which
 * finds the matching resource and copies its fields into the container's VideoDetailViewModel.
 * ShowVideo also makes this object that detail's parent and then raises ShowDetail. Collect and
 * InsertItem are called back by the detail's commands. Collect refreshes the detail's favorite
 * flag while it is open, and InsertItem passes the resource's address, title and id to IoC.Artist
 * while IsLoading guards the work.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SYRERIX.User;

namespace SYRERIX.Core
{
    public class VideoViewModel: BaseResourcesViewModel, IVideoParent
    {
        private ResourceType type = ResourceType.Video;
        public override ResourceType Type
        {
            get => type;
            set
            {
                if (type == value)
                    return;
                type = value;
                OnPropertyChanged();
            }
        }

        private bool showDetail;
        public bool ShowDetail
        {
            get => showDetail;
            set
            {
                if (showDetail == value)
                    return;
                showDetail = value;
                OnPropertyChanged();
            }
        }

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

        public VideoViewModel()
        {
            ShowDetailCommand = new RelayParameterizedCommand(ShowVideo);
        }

        /// <summary>
        /// Clear only hides the detail; Resources and the detail view model's fields are left as
        /// they are.
        /// </summary>
        public override void Clear()
        {
            ShowDetail = false;
        }

        /// <summary>
        /// The parameter must be a boxed int. An id with no matching resource changes nothing,
        /// while a match fills the detail before ShowDetail turns true, so the view it reveals
        /// already holds this item. For example, RemarkContent null or "" gives HasComment false,
        /// and any text gives true.
        /// </summary>
        public void ShowVideo(object paramter) {
            int id = (int)paramter;
            ResourceViewModel model = Resources.FirstOrDefault(item => item.Id == id);
            if (model != null) {
                VideoDetailViewModel datailVM = IoC.Get<VideoDetailViewModel>();
                datailVM.ParentVideoModel = this;
                datailVM.Src = model.FileUrl;
                datailVM.Title = model.Title;
                datailVM.Content = model.Content;
                datailVM.IsFavorited = model.IsCollect;
                datailVM.Id = model.Id;
                datailVM.Type = this.Type;
                datailVM.CommentText = model.RemarkContent;
                datailVM.HasComment = !String.IsNullOrEmpty(model.RemarkContent);
                ShowDetail = true;
            }
        }

        /// <summary>
        /// The base call runs first. Then, only if the detail is open, the IsCollect held by the
        /// resource with this id is copied to the detail's IsFavorited. With the detail hidden, the
        /// detail keeps its old value until ShowVideo fills it again.
        /// </summary>
        public override async Task Collect(int id)
        {
            await base.Collect(id);
            if (ShowDetail) 
            {
                var model = Resources.FirstOrDefault(item => item.Id == id);
                if (model != null)
                {
                    var detailVM = IoC.Get<VideoDetailViewModel>();
                    detailVM.IsFavorited = model.IsCollect;
                }
            }
        }

        /// <summary>
        /// The work runs through RunCommand keyed on IsLoading. When IoC.Artist is null, the call
        /// is skipped and nothing is inserted.
        /// </summary>
        public override async Task InsertItem(int id)
        {
            await RunCommand(() => IsLoading, async () =>
            {
                await Task.Delay(1);
                ResourceViewModel model = Resources.FirstOrDefault(item => item.Id == id);
                IoC.Artist?.InsertVideo(model.FileUrl, model.Title, model.Id);
            });
        }
    }
}
