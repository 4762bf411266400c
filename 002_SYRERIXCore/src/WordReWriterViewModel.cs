/*
 * Resource list view model for rewriter sources that opens a detail view for a chosen item.
 * ShowDetailCommand looks up the item by id, turns on ShowDetail and fills the
 * RewriterDetailViewModel taken from IoC. It registers itself as the detail's parent, so the
 * detail's collect and back actions return here. Collect keeps the detail's collected flag in step
 * with the list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class WordReWriterViewModel : BaseResourcesViewModel, IVideoParent
    {
        SYRERIX.User.ResourceType type = User.ResourceType.ReferenceSource;
        public override User.ResourceType Type
        {
            get => type;
            set
            {
                if (type == value) return;
                type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
        bool showDetail;
        public bool ShowDetail
        {
            get => showDetail;
            set
            {
                if (showDetail == value) return;
                showDetail = value;
                OnPropertyChanged(nameof(ShowDetail));
            }
        }

        ICommand showDetailCommand;
        public ICommand ShowDetailCommand
        {
            get => showDetailCommand;
            set
            {
                if (Equals(showDetailCommand, value)) return;
                showDetailCommand = value;
                OnPropertyChanged(nameof(ShowDetailCommand));
            }
        }

        public WordReWriterViewModel()
        {
            ShowDetailCommand = new RelayParameterizedCommand(
            (param) =>
            {
                // The parameter must be an int id. If no resource has that id, the command does
                // nothing.
                var id = (int)param;
                var item = Resources.FirstOrDefault(resource => resource.Id == id);
                if (item != null)
                {
                    ShowDetail = true;
                    var detail = IoC.Get<RewriterDetailViewModel>();
                    // Set first, so the detail's commands can call Collect and clear ShowDetail on
                    // this instance.
                    detail.ParentViewModel = this;
                    detail.Title = item.Title;
                    detail.Id = item.Id;
                    detail.ResId = item.ResId;
                    detail.IsCollect = item.IsCollect;
                    // ShowContent comes last because it resets the detail's loading and expanded
                    // state before showing the text.
                    detail.ShowContent(item.Content);
                }

            });
        }

        public override async Task Collect(int id)
        {
            await base.Collect(id);
            // After base.Collect, the item is looked up again and its IsCollect is copied to the
            // detail so both views agree.
            var item = Resources.FirstOrDefault(resource => resource.Id == id);
            var detail = IoC.Get<RewriterDetailViewModel>();
            detail.IsCollect = item.IsCollect;
        }
    }
}
