/*
 * A resource list view model that only sets its Type to WordLibrary by default and exposes a
 * localized search placeholder; its loading behaviour comes from the base class.
 */
using SYRERIX.Localization;
using SYRERIX.User;
using SYRERIX.User.Models;
using System;

namespace SYRERIX.Core
{
    public class WordLibraryViewModel : BaseResourcesViewModel
    {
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
    }
}
