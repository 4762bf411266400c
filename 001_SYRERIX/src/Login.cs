/*
 * When the login window closes, SimpleApplication.OnLogged replays any path that was waiting for
 * login.
 */
using SYRERIX.Core;
using Core = SYRERIX.Core;
namespace SYRERIX
{
  public class Login : WindowControllor<SYRERIX.Core.LoginWindow>
  {
    public override void WpfWindow_Closed(object sender, System.EventArgs e)
    {
      Globals.ThisAddIn.SimpleApp.OnLogged();
    }
  }
}
