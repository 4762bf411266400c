/*
 * Specializes BaseResourcesViewModel with its own Type and PageSize and derives a localized search
 * placeholder from Type. Case maps to SEARCH_CASE and Lesson maps to SEARCH_COURSE.
 */
using SYRERIX.User;

namespace SYRERIX.Core
{
    public class PresentationViewModel : BaseResourcesViewModel
    {
        private ResourceType mType;

        public override ResourceType Type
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
                // SearchPlaceHolder depends on Type, so it is announced whenever Type actually
                // changes.
                this.OnPropertyChanged("SearchPlaceHolder");
                this.OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// The page size defaults to 20, and the override reports a change only when the new value
        /// differs.
        /// </summary>
        private int pageSize = 20;

        public override int PageSize
        {
            get
            {
                return pageSize;
            }

            set
            {
                if (this.pageSize == value)
                {
                    return;
                }

                this.pageSize = value;
                this.OnPropertyChanged("PageSize");
            }
        }

        public string SearchPlaceHolder
        {
            get
            {
                string placeHolder;

                // The placeholder is looked up again on every get, so it follows the current Type
                // without caching.
                switch (this.Type)
                {
                    case ResourceType.Case:
                        placeHolder = Localization.Localize.Get("SEARCH_CASE");
                        break;
                    case ResourceType.Lesson:
                        placeHolder = Localization.Localize.Get("SEARCH_COURSE");
                        break;
                    // Every type other than Case and Lesson falls back to this placeholder key.
                    default:
                        placeHolder = Localization.Localize.Get("CLASSIC_CASE");
                        break;
                }
                return placeHolder;
            }
        }
    }
}
