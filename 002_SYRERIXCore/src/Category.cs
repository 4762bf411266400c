/*
 * Holds one favorites category for display: a resource type and how many saved items it has. It
 * raises change notifications so bound views refresh. The type drives two derived values, a sort
 * position and a localized label. The type setter announces all three so the derived ones are
 * re-read. The static label lookup also gives the category page its title.
 */
using System;
using SYRERIX.User;
using SYRERIX.Localization;

namespace SYRERIX.Core
{
    public class Category : BaseViewModel
    {
        public Category()
        {

        }

        /// <summary>
        /// Setting the same type again returns early, so no notifications fire. A new type also
        /// announces Index and TypeString because both are computed from it and have no setters of
        /// their own.
        /// </summary>
        public SYRERIX.User.ResourceType Type
        {
            get { return mResourceType; }
            set
            {
                if (mResourceType == value) return;
                mResourceType = value;
                OnPropertyChanged(nameof(Index));

                OnPropertyChanged(nameof(TypeString));
                OnPropertyChanged(nameof(Type));
            }
        }          

        public int Count {
            get { return mCount; }
            set
            {
                if (mCount == value) return;
                mCount = value;
                OnPropertyChanged(nameof(Count));
            } 
        }

        /// <summary>
        /// Sort position the favorites page uses to order categories, from Case at 0 through
        /// ExtraResource at 7. Any other type, CommentResource included, yields 999, so it sorts
        /// after all listed ones.
        /// </summary>
        public int Index
        {
            get
            {
                
                switch (Type)
                {
                    case ResourceType.Case: return 0;
                    case ResourceType.Video: return 1;
                    case ResourceType.Img: return 2;
                    case ResourceType.Music: return 3;
                    case ResourceType.Song: return 4;
                    case ResourceType.Lesson: return 5;
                    case ResourceType.ReferenceSource: return 6;
                    case ResourceType.ExtraResource: return 7;
                }
                return 999;
             }
        }

        public string TypeString { get { return ResourceTypeToReadableString(Type); } }

        /// <summary>
        /// Maps a type to a label through localization keys. CommentResource has a label here but
        /// no Index position. Types outside the switch get the fixed English text "Unknown", which
        /// is not localized.
        /// </summary>
        public static string ResourceTypeToReadableString(ResourceType type)
        {
            switch (type)
            {
                case ResourceType.Case: return Localize.Get("CLASSIC_CASE");//"案例";
                case ResourceType.Video: return Localize.Get("CLASSIC_VIDEO");//"视频";
                case ResourceType.Img: return Localize.Get("CLASSIC_PIC");//"图片";
                case ResourceType.Music: return Localize.Get("CLASSIC_MUSIC");//"音乐伴奏";
                case ResourceType.Song: return Localize.Get("CLASSIC_SONG");//"歌谣";
                case ResourceType.Lesson: return Localize.Get("CLASSIC_COURSE");//"课程";
                case ResourceType.ReferenceSource: return Localize.Get("CLASSIC_DOC");//"文案素材";
                case ResourceType.ExtraResource: return Localize.Get("CLASSIC_TEACRES");//"讲师资源";
                case ResourceType.CommentResource: return Localize.Get("COMMENT");
            }
            return "Unknown";
        }

        ResourceType mResourceType;
        int mCount;
    }
}
