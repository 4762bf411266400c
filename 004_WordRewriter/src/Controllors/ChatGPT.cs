/*
 * Hosts a task pane whose width follows messenger events while entered. Leaving marks it closed,
 * hides the pane, unsubscribes, resets any rewrite panel and restores the default width.
 */
using SYRERIX.Core;
using SYRERIX.User;
using SYRERIX.User.Role;
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools;

namespace WordRewriter.Controllors
{
    public class ChatGPT : TaskPanelControllor<ChatGPTPanel, Member>
    {
        public override String Title => "WordGPT";

        public override int DefaultWidth { get; set; } = 800;

        public override void Enter()
        {
            base.Enter();
            IoC.Messenger.Events += Messenger_Events;
        }

        public override void Leave()
        {
            // Any exception silently ends the remaining steps, so a throw before the unsubscribe
            // leaves the handler attached.
            try
            {
                this.IsClosed = true;
                mPane.Visible = false;
                IoC.Messenger.Events -= Messenger_Events;
                (mControl as WordRewritePanel)?.Reset();
                mPane.Width = DefaultWidth;
            }
            catch (Exception)
            {
            }
        }

        private void Messenger_Events(object sender, MessageEventArgs e)
        {
            // X of 500 gives a 500-wide pane; 0 or -1 falls back to DefaultWidth, which is 800
            // unless it has been set.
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
