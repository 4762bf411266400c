/*
 * Word favourites pane; BasePanel makes and binds its WordFavoriteViewModel.
 */
using SYRERIX.User;

namespace SYRERIX.Core
{
    public partial class WordFavoritePanel : BasePanel<WordFavoriteViewModel>
    {
        public WordFavoritePanel()
        {
            InitializeComponent();
        }
    }
}
