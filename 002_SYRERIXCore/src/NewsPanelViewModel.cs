/*
 * Tracks which page the news panel shows. NewsViewModel switches it to Article and
 * NewsArticleViewModel switches it back to News. Assigning Location its current value raises no
 * notification.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using SYRERIX.User;
using SYRERIX.User.Models;

namespace SYRERIX.Core
{
    public class NewsPanelViewModel : BaseTaskPanelViewModel
    {
        #region Binding

        private NewsPanelPage _location;
        public NewsPanelPage Location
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

        #region Commands

        public override async Task FetchData()
        {
        }

        #endregion
    }
}
