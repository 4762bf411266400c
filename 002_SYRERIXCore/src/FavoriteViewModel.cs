/*
 * Resource list view model that also records which favorites page is shown; assigning Location its
 * current value raises no change notification.
 */
using SYRERIX.User;
using SYRERIX.User.Models;
using System.Windows;

namespace SYRERIX.Core
{
    public class FavoriteViewModel : BaseResourcesViewModel
    {
        #region Binding

        private FavoritesPageLocation _location;
        public FavoritesPageLocation Location
        {
            get => _location;
            set
            {
                if (_location == value)
                {
                    return;
                }
                _location = value;
                this.OnPropertyChanged("Location");
            }
        }

        #endregion
    }
}
