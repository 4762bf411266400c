/*
 * Favorites panel task pane, gated by the Member role, with a fixed literal title.
 */
using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User.Role;

namespace WordRewriter
{
    public class WordFavorite : TaskPanelControllor<WordFavoritePanel,Member>
    {
        public override string Title => "我的收藏";
    }
}
