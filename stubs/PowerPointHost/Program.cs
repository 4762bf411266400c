// Example host, standing in for PowerPoint, which is not rebuilt: it makes the stand-in Application
// and the add-in, takes the ribbon's XML, runs the add-in's start-up and clicks a ribbon button by
// id (the first argument). Under Mono the start-up stops where WPF is first touched.
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace SYRERIX.Stubs
{
    public static class PowerPointHost
    {
        private class Button : IRibbonControl
        {
            public string Id { get; set; }
        }

        public static void Main(string[] args)
        {
            var addIn = new ThisAddIn(new Application());
            var ribbon = (Ribbon)addIn.RequestRibbon();
            Console.WriteLine(ribbon.GetCustomUI("Microsoft.PowerPoint.Presentation"));
            addIn.OnStartup();
            ribbon.HandleButtonClick(new Button { Id = args.Length > 0 ? args[0] : "about" });
            addIn.OnShutdown();
        }
    }
}
