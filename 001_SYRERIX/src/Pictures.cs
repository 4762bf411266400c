/*
 * Picture pane entry for Members, titled with the localized CLASSIC_PIC text.
 */
using Core = SYRERIX.Core;
using SYRERIX.Localization;

namespace SYRERIX
{
    public class Pictures : TaskPanelControllor<Core.PicturePanel, SYRERIX.User.Role.Member>
    {
        public override string Title { get; set; } = Localize.Get("CLASSIC_PIC");
    }
}
