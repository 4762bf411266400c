/*
 * Teaching resource entry: the shared PresentationPanel set to the ExtraResource type. Title has
 * only a getter here, so it reads the localized text again on each access.
 */
using Core = SYRERIX.Core;

namespace SYRERIX
{
    public class ExtraResource : TaskPanelControllor<Core.PresentationPanel, SYRERIX.User.Role.Member>
    {
        public override string Title => Localization.Localize.Get("CLASSIC_TEACRES");
        public override System.Windows.Controls.UserControl CreateUserControl()
        {
            var panel = base.CreateUserControl();

            (panel as Core.PresentationPanel).SetType(SYRERIX.User.ResourceType.ExtraResource);

            return panel;
        }

    }
}
