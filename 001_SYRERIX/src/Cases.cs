/*
 * Case entry: the base creates the shared PresentationPanel, and this class then sets it to the
 * Case resource type before the pane hosts it.
 */
namespace SYRERIX
{
    public class Cases : TaskPanelControllor<Core.PresentationPanel, SYRERIX.User.Role.Member>
    {
        public override string Title { get; set; } = Localization.Localize.Get("CLASSIC_CASE");

        public override System.Windows.Controls.UserControl CreateUserControl()
        {
            var panel = base.CreateUserControl() as Core.PresentationPanel;
            panel.SetType(SYRERIX.User.ResourceType.Case);

            return panel;
        }
    }
}
