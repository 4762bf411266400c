/*
 * Base class for ribbon entries that show a WPF panel in a PowerPoint custom task pane. The first
 * Enter creates the panel of type T and wraps it in an ElementHost inside a WinForms UserControl.
 * It then registers the pane; later Enters only show the same pane again. Visibility drives the
 * rest. Showing the pane makes the panel fetch data. Hiding it while IsClosed is false, such as
 * with the pane's own close button, runs Leave. Access is decided by a role of type U.
 */
using Microsoft.Office;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SYRERIX.Core;
using Core = SYRERIX.Core;
using IoC = SYRERIX.Core.IoC;
using System.Threading;
using SYRERIX.User.Role;
using SYRERIX.Localization;

namespace SYRERIX
{
    /// <summary>
    /// Controllor of Windows Forms.
    /// </summary>
    /// <typeparam name="T">The type of user control.</typeparam>
    public class TaskPanelControllor<T,U> : IRibbonControllor where T : ITaskPanel, new() where U : SYRERIX.User.Role.Role, new()
    {
        //1,Create Custom Pane
        //2,Destroy Custom Pane

        protected CustomTaskPane mPane;

        /// <summary>
        /// The WPF panel built on the first Enter; subclasses cast it to reach panel-specific
        /// methods.
        /// </summary>
        protected System.Windows.Controls.UserControl mControl;

        /// <summary>
        /// Width of custom pane.
        /// </summary>
        public virtual int DefaultWidth { get; set; } = 345;

        /// <summary>
        /// Check if panel is closed.
        /// </summary>
        public bool IsClosed { get; set; } = false;

        public virtual string Title { get; set; }
        public virtual string Name { get; set; }

        /// <summary>
        /// Subclasses override this to configure the panel after the base creates it. T must be a
        /// WPF UserControl for the pane to show it.
        /// </summary>
        public virtual System.Windows.Controls.UserControl CreateUserControl() => new T() as System.Windows.Controls.UserControl;
        
        public virtual bool CheckPolicy()
        {
            return mRole.Check();
        }

        public virtual void Dispose() => throw new System.NotSupportedException();

        public virtual void Enter()
        {
            // The pane is built only once per controller instance.
            if (mPane == null)
            {
                //Check Context..first
                if (SynchronizationContext.Current == null)
                {
                    // Installs a WinForms synchronization context on this thread when it has none,
                    // before any control is created.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                }

                var control = CreateUserControl();    

                mControl = control;                  

                var userControl = new System.Windows.Forms.UserControl();
                var elementhost = new ElementHost
                {
                    Child = control
                };

                userControl.Controls.Add(elementhost);

                elementhost.Dock = DockStyle.Fill;

                // The pane's caption is read from Title only here, so changing Title later does
                // not rename the pane.
                mPane = TaskPanelManager.Add(userControl, Title);

                mPane.Width = DefaultWidth;

                mPane.VisibleChanged += MPane_VisibleChanged;
            }

            // Clearing IsClosed before showing means a later hide that did not come from Leave
            // will run Leave.
            IsClosed = false;
            mPane.Visible = true;
        }

        /// <summary>
        /// Use "Panel Changed" instead of "Panel Visible Changed" because 
        /// user can also invoke "Pane.Visible = false" manually.
        /// </summary>
        void MPane_VisibleChanged(object sender, EventArgs e)
        {
            // A pane shown again reloads its data each time, not only on the first show.
            if (mPane.Visible)
            {
                // Fetch data whenever the panel becomes visible
                (mControl as Core.ITaskPanel).FetchData();
            }
            else
            {
                if(!IsClosed)
                {
                    Leave();
                }
            }
        }

        public virtual void Leave()
        {
            // Set before hiding, so the VisibleChanged event that follows does not call Leave a
            // second time.
            IsClosed = true;

            // Exceptions are swallowed, including the one thrown when Leave runs before any Enter
            // has created mPane.
            try
            {
                if (mPane.Visible == true)
                {
                    mPane.Visible = false;
                }
            }
            catch (Exception)
            {
         
            }
           
        }

        /// <summary>
        /// Each controller gets its own role instance, and CheckPolicy asks it whether entry is
        /// allowed.
        /// </summary>
        protected readonly SYRERIX.User.Role.Role mRole = new U();
    }

}
