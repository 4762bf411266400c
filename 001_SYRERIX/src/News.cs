/*
 * Comment pane entry for Members. Its pane opens at 500 wide instead of the base width of 345.
 */
using SYRERIX.Core;
using CorePanel = SYRERIX.Core.NewsPanel;
using SYRERIX.Localization;
namespace SYRERIX
{
    public class News : TaskPanelControllor<CorePanel, SYRERIX.User.Role.Member>
    {
        public override string Title { get; set; } = Localize.Get("COMMENT");
        public override int DefaultWidth { get; set; } = 500;
    }
}
