/*
 * Module panel task pane, gated by the Member role, with a fixed literal title.
 */
using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User.Role;

namespace WordRewriter
{
    public class WordModules : TaskPanelControllor<WordModulePanel, Member>
    {
        public override string Title => "模块资源";
    }
}
