/*
 * Routes ribbon ids to controllers registered with IoC and tracks the one currently active.
 * Startup must run first so the container exists before registration and lookup. Route leaves the
 * previous controller before entering a new one. A path refused by its policy is parked in
 * mPathOfNext while the login dialog runs, and OnLogged replays it afterwards.
 */
using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User;
using System;
using System.Windows.Forms;

namespace WordRewriter
{
    public class SimpleApp
    {
        private IRibbonControllor mCurrent;
        private string mPathOfNext;

        public void OnLogged()
        {
            // The parked path is replayed only if the user is now logged in. It is cleared either
            // way, so cancelling login drops it.
            if(mPathOfNext != null && User.Instance.Logged)
            {
                Route(mPathOfNext);
            }
            mPathOfNext = null;
        }

        public void Startup()
        {
            IoC.Setup();
            FileHelpers.InitalizeAppDataFolder();
            RegisterInstances();
        }
        private void RegisterInstances()
        {
            IoC.RegisterArtist<Artist>();
            IoC.RegisterRibbonControllor<Login>("login");
            IoC.RegisterRibbonControllor<Rewriter>("rewrite");
            IoC.RegisterRibbonControllor<WordLibrary>("libraries");
            IoC.RegisterRibbonControllor<WordModules>("modules");
            IoC.RegisterRibbonControllor<WordFavorite>("favorites");
            IoC.RegisterRibbonControllor<WordProfile>("profile");
            IoC.RegisterRibbonControllor<WordAbout>("about");
            IoC.RegisterRibbonControllor<WordHelp>("help");
        }

        public void Route(string path)
        {
            // These ribbon ids have no registered controller, so clicks on them are ignored.
            if (path == "rewrite_name" || path == "res_platform") return;

            // Routing to the already active controller re-enters it without a new lookup.
            if (mCurrent?.Name == path)
            {
                mCurrent.Enter();
                return;
            }

            IRibbonControllor controller = null;
            try
            {
                controller = IoC.GetRibbonControllor(path);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (controller!=null)
            {
                // When the policy check fails, the current controller stays active and is left
                // untouched.
                if (!controller.CheckPolicy())
                {
                    ShowAuthorityWarning(path);
                    return;
                }
                
                mCurrent?.Leave();

                mCurrent = controller;
                controller.Enter();
            }
        }

        private void ShowAuthorityWarning(string path)
        {
            if (MessageBox.Show(Localize.Get("NEEDLOGIN"), Localize.Get("WORD_REWRITER"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The path is stored before routing to login because the login dialog is modal,
                // and its Closed handler calls OnLogged before Route returns.
                mPathOfNext = path;
                Route("login");
            }
        }
    }
}
