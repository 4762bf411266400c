/*
 * Music pane entry: leaving hides the pane through the base class and then calls the audio panel's
 * own Leave.
 */
namespace SYRERIX
{
    public class Music : TaskPanelControllor<Core.AudioPanel, SYRERIX.User.Role.Member>
    {
        public override string Title { get; set; } = Localization.Localize.Get("CLASSIC_MUSIC");

        public override void Leave()
        {
            base.Leave();
            ((Core.AudioPanel)mControl).Leave();
        }
    }
}
