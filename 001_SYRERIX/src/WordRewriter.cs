/*
 * Document rewrite pane whose width follows messenger events while it is open. Enter subscribes.
 * Leave hides the pane, unsubscribes, resets the panel and restores the default width, ignoring
 * any exception.
 */
using System;
using Core = SYRERIX.Core;

namespace SYRERIX
{
    public class WordRewriter : TaskPanelControllor<Core.WordRewritePanel, SYRERIX.User.Role.Member>
    {
        public override string Title
        {
            get
            {
                return Localization.Localize.Get("CLASSIC_DOC");
            }
        }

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

                mPane.Visible = false;

                Core.IoC.Messenger.Events -= Messenger_Events;

                (mControl as Core.WordRewritePanel).Reset();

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
            // Any message with X greater than zero sets the width; X = 600 gives a 600-wide pane.
            // Zero or a negative value goes back to DefaultWidth, which is 345 from the base.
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
