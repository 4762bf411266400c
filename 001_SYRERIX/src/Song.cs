/*
 * Song entry: reuses Music, including its Leave, but switches the audio panel to song mode right
 * after creating it.
 */
using SYRERIX.Localization;
using Core = SYRERIX.Core;
using UserControl = System.Windows.Controls.UserControl;

namespace SYRERIX
{
    public class Song : Music
    {
        public override string Title { get; set; } = Localize.Get("CLASSIC_SONG");
        public override UserControl CreateUserControl()
        {
            var control = (Core.AudioPanel)base.CreateUserControl();

            control.SetSongType();

            return control;
        }

      
    }
}
