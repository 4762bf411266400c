using System;

namespace SYRERIX
{
    /// <summary>
    /// The add-in as PowerPoint loads it: its start-up starts SimpleApplication, its shutdown stops
    /// it, and the ribbon comes from SimpleApplication.
    /// </summary>
    public partial class ThisAddIn
    {
        private SimpleApplication mSimpleApp;

        /// <summary>
        /// Made on first use: the host asks for the ribbon before it raises Startup.
        /// </summary>
        public SimpleApplication SimpleApp => mSimpleApp ?? (mSimpleApp = new SimpleApplication());

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            SimpleApp.Startup();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            SimpleApp.Shutdown();
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return SimpleApp.CreateRibbonObject();
        }
    }
}
