/*
 * Adds a WinForms control as a titled custom task pane of the add-in.
 */
using Microsoft.Office.Tools;
using System.Windows.Forms;

namespace WordRewriter
{
    public class TaskPanelManager
    {
        public static CustomTaskPane Add(UserControl control, string name)
        {
            return Globals.ThisAddIn.CustomTaskPanes.Add(control, name);
        }
    }
}
