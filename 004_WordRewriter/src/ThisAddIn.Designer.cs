using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools.Word;

namespace WordRewriter
{
    /// <summary>
    /// The generated half: the host hands in its Application and factory, and Globals gives the
    /// add-in to the rest of the code.
    /// </summary>
    public partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Word.Application Application;

        public ThisAddIn(Microsoft.Office.Interop.Word.Application application, ApplicationFactory factory)
        {
            Application = application;
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            InternalStartup();
        }

        private void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
        }
    }

    internal sealed partial class ThisRibbonCollection
    {
        internal ThisRibbonCollection(RibbonFactory factory)
        {
        }
    }
}
