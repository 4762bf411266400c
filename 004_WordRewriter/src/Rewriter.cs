/*
 * Task pane controller for the rewrite panel, gated by the Member role, whose pane width can be
 * changed by messenger events while it is entered.
 */
using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User.Role;
using System;

namespace WordRewriter
{
    public class Rewriter : TaskPanelControllor<RewritePanel, Member>
    {
        public override string Title => Localize.Get("WORD_REWRITER");

        public override int DefaultWidth { get;  set; } = 700;

        public override void Enter()
        {
            base.Enter();
            IoC.Messenger.Events += Messenger_Events;
        }

        public override void Leave()
        {
            try
            {
                // IsClosed is set before hiding so that the base VisibleChanged handler does not
                // call Leave again.
                IsClosed = true;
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
            // A positive X becomes the pane width, so X=900 gives 900. Zero or a negative X
            // restores DefaultWidth, which is 700.
            if(e.X >0)
            {
                mPane.Width = e.X;
                return;
            }

            mPane.Width = DefaultWidth;
        }
    }
}
