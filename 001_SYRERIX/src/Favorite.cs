using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User.Role;
using System;
using Core = SYRERIX.Core;

namespace SYRERIX
{
    /// <summary>
    /// "Like" version.
    /// </summary>
    public class Favorite : TaskPanelControllor<Core.FavoritePanel, Member>
    {
        public override string Title => Localize.Get("FAVORITES");

        /// <summary>
        /// Subscribes each time the pane is entered; Leave unsubscribes, so the handler is attached
        /// once per open period.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            Core.IoC.Messenger.Events += Messenger_Events;
        }
        public override void Leave()
        {
            try
            {
                IsClosed = true;

                // Leave is replaced whole instead of calling base. Any exception skips the
                // remaining steps and is ignored.
                mPane.Visible = false;

                Core.IoC.Messenger.Events -= Messenger_Events;

                (mControl as Core.WordRewritePanel)?.Reset();

                mPane.Width = DefaultWidth;
            }
            catch (Exception)
            {
              
            }
        }

        /// <summary>
        /// A crude way to rewrite custom pane's behavior.
        /// </summary>
        void Messenger_Events(object sender, Core.MessageEventArgs e)
        {
            // A positive X from a messenger event sets the pane width; zero or a negative value
            // restores the default.
            if (e.X > 0)
            {
                mPane.Width = e.X;
            }
            else
            {
                mPane.Width = DefaultWidth;
            }
        }
    }
}
