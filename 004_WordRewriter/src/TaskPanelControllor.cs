/*
 * Base controller that shows a WPF panel of type T inside a Word custom task pane and gates access
 * through a role of type U. The pane is built on the first Enter and reused afterwards, so later
 * Enters only show it. Leave sets IsClosed before hiding the pane, so the VisibleChanged handler
 * calls Leave only when the pane was hidden some other way.
 */
using SYRERIX.Core;
using SYRERIX.User.Role;
using Microsoft.Office.Tools;
using System;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace WordRewriter
{
    public class TaskPanelControllor<T,U> : IRibbonControllor where T : ITaskPanel, new() where U:SYRERIX.User.Role.Role,new()
    {
        /// <summary>
        /// Each controller has its own role instance, and CheckPolicy delegates to it.
        /// </summary>
        protected readonly SYRERIX.User.Role.Role mRole = new U();

        protected CustomTaskPane mPane;
        protected System.Windows.Controls.UserControl mControl;
        public bool IsClosed { get; set; }

        public virtual string Title { get; set; }

        public virtual int DefaultWidth { get; set; } = 345;
        public virtual string Name { get; set; }

        public virtual System.Windows.Controls.UserControl CreateUserControl()
        {
            return new T() as System.Windows.Controls.UserControl;
        }

        public virtual bool CheckPolicy()
        {
            return mRole.Check();
        }

        public virtual void Dispose()
        {
            throw new NotImplementedException();
        }

        public virtual void Enter()
        {
            if (mPane == null)
            {
                // Ensures a WinForms synchronization context exists on this thread before the WPF
                // controls are created.
                if(SynchronizationContext.Current == null)
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                System.Windows.Controls.UserControl control = CreateUserControl();
                mControl = control;

                // The WPF control sits in an ElementHost inside a WinForms UserControl, because
                // the task pane collection takes a WinForms control.
                UserControl userControl = new UserControl();
                ElementHost host = new ElementHost();
                host.Child = control;
                userControl.Controls.Add(host);
                host.Dock = DockStyle.Fill;
                
                // Title is read only here, so it must be set before the first Enter.
                mPane = TaskPanelManager.Add(userControl, Title);
                mPane.Width = DefaultWidth;
                mPane.VisibleChanged += MPane_VisibleChanged;
            }
            IsClosed = false;
            mPane.Visible = true;
        }

        private void MPane_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the pane becomes visible, the panel is asked to fetch its data.
            if (mPane.Visible)
            {
                ((ITaskPanel)mControl).FetchData();
            }
            else
            {
                if (!IsClosed)
                {
                    Leave();
                }
            }
        }

        public virtual void Leave()
        {
            IsClosed = true;
            try
            {
                if (mPane.Visible)
                {
                    mPane.Visible = false;
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
