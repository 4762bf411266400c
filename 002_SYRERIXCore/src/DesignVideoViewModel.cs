/*
 * Supplies a resource list filled with fixed sample data. Type defaults to Video, Tags holds three
 * fixed tag entries and Resources holds two entries with only a title and a cover address. Each
 * collection is built once with the instance and returned as-is by the overriding getters.
 * ShowDetail is a plain notifying flag that nothing in this class sets.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using SYRERIX.User;

namespace SYRERIX.Core
{
    public class DesignVideoViewModel: BaseResourcesViewModel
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

        /// <summary>
        /// Created once per instance, and Tags returns this same collection every time, so adding
        /// or removing items changes what every binding to Tags sees.
        /// </summary>
        private ObservableCollection<TagViewModel> tags = new ObservableCollection<TagViewModel>()
        {
            new TagViewModel(){ Name="建党" },
            new TagViewModel(){ Name="建国"},
            new TagViewModel(){ Name="建军" }
        };
        public override ObservableCollection<TagViewModel> Tags => tags;

        /// <summary>
        /// Each entry sets only Title and FileCover; Id and the other resource fields are not set
        /// here, so a lookup by id elsewhere cannot tell these entries apart by anything assigned
        /// in this class.
        /// </summary>
        private ObservableCollection<ResourceViewModel> resources = new ObservableCollection<ResourceViewModel>()
        {
            new ResourceViewModel()
            {
                Title="举重女将郭玲玲打破世界纪录摘金",
                FileCover="https://i.ytimg.com/vi/cStHFaloM9c/hq720.jpg?sqp=-oaymwEcCNAFEJQDSFXyq4qpAw4IARUAAIhCGAFwAcABBg==&rs=AOn4CLBsTlEU1k_ed5xfGB7lHGdex7JHcQ"
            },
            new ResourceViewModel()
            {
                Title="What Microsoft Doesn't Want You to Know about WPF",
                FileCover="https://i.ytimg.com/vi/aMoBxEUmcjA/hq720.jpg?sqp=-oaymwEcCNAFEJQDSFXyq4qpAw4IARUAAIhCGAFwAcABBg==&rs=AOn4CLCcIA3cujfitgh1Y7jY50c5jP_4aw"
            },
        };

        public override ObservableCollection<ResourceViewModel> Resources => resources;

        /// <summary>
        /// Starts false; only an outside setter changes it, and a notification fires only on a real
        /// change.
        /// </summary>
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
    }
}
