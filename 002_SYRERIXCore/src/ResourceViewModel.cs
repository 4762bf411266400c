/*
 * Holds bindable data for one resource entry and for one tag. ResourceViewModel carries
 * identifiers, titles, file fields, content, flags and a ResourceType. TagViewModel carries a
 * name, an id and a checked state. Each setter ignores an unchanged value, comparing strings
 * ordinally; otherwise it stores the value and raises PropertyChanged with the property's name.
 * Type is the only property with a dependant: TypeHumanReadable, which is recomputed from Type on
 * every read. Callers fill all the values, since neither class calls a service.
 */
using System;
using SYRERIX.User;

namespace SYRERIX.Core
{
    /// <summary>
    /// Every property here is plain storage with change notification. Id and ResId are separate
    /// integers, and nothing in this class relates them.
    /// </summary>
    public class ResourceViewModel : BaseViewModel
    {
        private int mId;

        private int mResId;

        private string mTitle;

        private string mFileTitle;

        private string mFileSuffix;

        private string mFileUrl;

        private string mFileCover;

        private string mContent;

        private string mHtmlContent;

        private bool mIsCollect;

        private bool mIsRemark;

        private string mRemarkContent;

        private ResourceType mType;

        private bool mIsPlaying;

        public int Id
        {
            get
            {
                return this.mId;
            }
            set
            {
                // Equal integers return early, so assigning the same id again raises no
                // PropertyChanged.
                if (this.mId == value)
                {
                    return;
                }

                this.mId = value;
                this.OnPropertyChanged("Id");
            }
        }

        public int ResId
        {
            get
            {
                return this.mResId;
            }
            set
            {
                if (this.mResId == value)
                {
                    return;
                }

                this.mResId = value;
                this.OnPropertyChanged("ResId");
            }
        }

        public string Title
        {
            get
            {
                return this.mTitle;
            }
            set
            {
                // Ordinal comparison makes "Title" and "title" different, so a change in case
                // alone is stored and announced; null compared with null is ignored.
                if (string.Equals(this.mTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mTitle = value;
                this.OnPropertyChanged("Title");
            }
        }

        public string FileTitle
        {
            get
            {
                return this.mFileTitle;
            }
            set
            {
                if (string.Equals(this.mFileTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mFileTitle = value;
                this.OnPropertyChanged("FileTitle");
            }
        }

        public string FileSuffix
        {
            get
            {
                return this.mFileSuffix;
            }
            set
            {
                if (string.Equals(this.mFileSuffix, value, StringComparison.Ordinal))
                {
                    // The suffix is stored exactly as given; nothing here changes a leading dot or
                    // the case.
                    return;
                }

                this.mFileSuffix = value;
                this.OnPropertyChanged("FileSuffix");
            }
        }

        public string FileUrl
        {
            get
            {
                return this.mFileUrl;
            }
            set
            {
                if (string.Equals(this.mFileUrl, value, StringComparison.Ordinal))
                {
                    // The URL is kept as a plain string and is not parsed or validated on set.
                    return;
                }

                this.mFileUrl = value;
                this.OnPropertyChanged("FileUrl");
            }
        }

        public string FileCover
        {
            get
            {
                return this.mFileCover;
            }
            set
            {
                if (string.Equals(this.mFileCover, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mFileCover = value;
                this.OnPropertyChanged("FileCover");
            }
        }

        public string Content
        {
            get
            {
                return this.mContent;
            }

            set
            {
                if (string.Equals(this.mContent, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mContent = value;
                this.OnPropertyChanged("Content");
            }
        }

        public string HtmlContent
        {
            get
            {
                return this.mHtmlContent;
            }

            set
            {
                // HtmlContent and Content are independent fields; setting one does not update the
                // other.
                if (string.Equals(this.mHtmlContent, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mHtmlContent = value;
                this.OnPropertyChanged("HtmlContent");
            }
        }

        public bool IsCollect
        {
            get
            {
                return this.mIsCollect;
            }

            set
            {
                if (this.mIsCollect == value)
                {
                    return;
                }

                this.mIsCollect = value;
                this.OnPropertyChanged("IsCollect");
            }
        }

        public bool IsRemark
        {
            get
            {
                return this.mIsRemark;
            }

            set
            {
                if (this.mIsRemark == value)
                {
                    return;
                }

                this.mIsRemark = value;
                this.OnPropertyChanged("IsRemark");
            }
        }

        public string RemarkContent
        {
            get
            {
                return this.mRemarkContent;
            }
            set
            {
                // The static string.Equals accepts null on either side, so the first assignment,
                // while the field is still null, compares without throwing.
                if (string.Equals(mRemarkContent, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mRemarkContent = value;
                this.OnPropertyChanged("RemarkContent");
            }
        }

        public ResourceType Type
        {
            get
            {
                return this.mType;
            }
            set
            {
                if (this.mType == value)
                {
                    return;
                }

                this.mType = value;
                // TypeHumanReadable has no field of its own. Raising it alongside Type makes
                // bindings on the readable label read it again.
                this.OnPropertyChanged("TypeHumanReadable");
                this.OnPropertyChanged("Type");
            }
        }

        public string TypeHumanReadable
        {
            get
            {
                // The conversion is delegated to Category.ResourceTypeToReadableString on each
                // get, with nothing cached here.
                return Category.ResourceTypeToReadableString(this.Type);
            }
        }

        public bool IsPlaying
        {
            get
            {
                return this.mIsPlaying;
            }
            set
            {
                if (this.mIsPlaying == value)
                {
                    return;
                }

                this.mIsPlaying = value;
                this.OnPropertyChanged("IsPlaying");
            }
        }
    }

    /// <summary>
    /// A bindable tag with a name, an id and a checked flag, each of which raises its own change
    /// notification.
    /// </summary>
    public class TagViewModel : BaseViewModel
    {
        private string mName;

        private int mId;

        private bool mIsChecked;

        public string Name
        {
            get
            {
                return this.mName;
            }

            set
            {
                if (string.Equals(mName, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mName = value;
                this.OnPropertyChanged("Name");
            }
        }

        public int Id
        {
            get
            {
                return this.mId;
            }

            set
            {
                if (this.mId == value)
                {
                    return;
                }

                this.mId = value;
                this.OnPropertyChanged("Id");
            }
        }

        public bool IsChecked
        {
            get
            {
                return this.mIsChecked;
            }

            set
            {
                // Only a real toggle raises IsChecked, so checking an already checked tag sends
                // nothing.
                if (this.mIsChecked == value)
                {
                    return;
                }

                this.mIsChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }
    }
}
