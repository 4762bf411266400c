/*
 * Video pane entry: leaving hides the pane through the base class and then calls the panel's
 * StopAllMedia.
 */
using SYRERIX.Localization;

namespace SYRERIX
{
    public class Video : TaskPanelControllor<Core.VideoPanel, SYRERIX.User.Role.Member>
    {
        public override string Title
        {
            get
            {
                return Localize.Get("CLASSIC_VIDEO");
            }
        }

        public override void Leave()
        {
            base.Leave();
            ((Core.VideoPanel)mControl).StopAllMedia();
        }
    }
}
