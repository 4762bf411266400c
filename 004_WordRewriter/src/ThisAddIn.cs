using System;

namespace WordRewriter
{
    /// <summary>
    /// The add-in as Word loads it: its start-up starts SimpleApp, and the ribbon is made in WPS
    /// mode when the host is WPS.
    /// </summary>
    public partial class ThisAddIn
    {
        public SimpleApp App { get; } = new SimpleApp();

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            App.Startup();
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon(Application.Name.Contains("WPS"));
        }
    }
}
