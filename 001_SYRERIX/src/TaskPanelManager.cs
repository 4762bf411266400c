/*
 * Adds a WinForms control to the add-in as a new custom task pane titled with the given name, and
 * returns the pane.
 */
using Microsoft.Office.Tools;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using IoC = SYRERIX.Core.IoC;

namespace SYRERIX
{
    public class TaskPanelManager
    {
        public static Microsoft.Office.Tools.CustomTaskPane Add(System.Windows.Forms.UserControl control, string name)
        {

            return Globals.ThisAddIn.CustomTaskPanes.Add(control, name);
        }
    }
}
