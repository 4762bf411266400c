namespace SYRERIX
{
    /// <summary>
    /// The generated half: the host hands in its Application, and Globals gives the add-in to the
    /// rest of the code.
    /// </summary>
    public partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.PowerPoint.Application Application;

        public ThisAddIn(Microsoft.Office.Interop.PowerPoint.Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
            InternalStartup();
        }

        private void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }
    }
}
