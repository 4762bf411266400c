/*
 * Course entry: the base creates the shared PresentationPanel, and this class then sets it to the
 * Lesson resource type before the pane hosts it.
 */
namespace SYRERIX
{
    public class Courses : TaskPanelControllor<Core.PresentationPanel, SYRERIX.User.Role.Member>
    {
        public override string Title { get; set; } = Localization.Localize.Get("CLASSIC_COURSE");

        public override System.Windows.Controls.UserControl CreateUserControl()
        {
            var panel = base.CreateUserControl() as Core.PresentationPanel;
            panel.SetType(SYRERIX.User.ResourceType.Lesson);

            return panel;
        }
    }
}
