// Example host, standing in for Word, which is not rebuilt: it makes the stand-in Application and
// the add-in, takes the ribbon's XML, runs the add-in's start-up and clicks a ribbon button by id
// (the first argument). Under Mono the start-up stops where WPF is first touched.
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using WordRewriter;

namespace SYRERIX.Stubs
{
    public static class WordHost
    {
        private class Button : IRibbonControl
        {
            public string Id { get; set; }
        }

        public static void Main(string[] args)
        {
            var addIn = new ThisAddIn(new Application(), new ApplicationFactory());
            var ribbon = (Ribbon)addIn.RequestRibbon();
            Console.WriteLine(ribbon.GetCustomUI("Microsoft.Word.Document"));
            addIn.OnStartup();
            ribbon.HandleButtonClick(new Button { Id = args.Length > 0 ? args[0] : "about" });
            addIn.OnShutdown();
        }
    }
}
