/*
 * Library panel task pane, gated by the Member role, with a fixed literal title.
 */
using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User.Role;

namespace WordRewriter
{
    public class WordLibrary : TaskPanelControllor<WordLibraryPanel, Member>
    {
        public override string Title => "文库资源";
    }
}
