/*
 * Tests the Word add-in's ribbon, its Artist, and routing between ribbon controllors. The
 * Application and add-in are static, so all tests in this class share one Word Application, and
 * its selection and documents carry over between tests. The Artist is created fresh for each test.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Tools.Word;
using SYRERIX.Core;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace SYRERIX.Tests
{
    public class WordAddInTests
    {
        /// <summary>
        /// The eight route ids; each must be a button wired to HandleButtonClick.
        /// </summary>
        private static readonly string[] Routes = { "login", "rewrite", "libraries", "modules", "favorites", "profile", "about", "help" };

        // Globals takes one add-in per process, as the host loads it once.
        private static readonly Word.Application Application = new Word.Application();
        private static readonly global::WordRewriter.ThisAddIn AddIn = new global::WordRewriter.ThisAddIn(Application, new ApplicationFactory());

        private readonly global::WordRewriter.Artist artist = new global::WordRewriter.Artist();

        [Fact]
        public void RibbonXmlNamesEveryRouteAndTheContextMenu()
        {
            var ribbon = (global::WordRewriter.Ribbon)AddIn.RequestRibbon();
            var xml = XDocument.Parse(ribbon.GetCustomUI("Microsoft.Word.Document"));
            // Buttons are keyed by id, and ToDictionary throws on a repeated id, so duplicates
            // fail the test. ctxmenu is a button inside the contextMenu element and is wired to
            // GetButtonID instead of HandleButtonClick.
            var buttons = xml.Descendants().Where(e => e.Name.LocalName == "button").ToDictionary(b => (string)b.Attribute("id"));
            Assert.Subset(buttons.Keys.ToHashSet(), Routes.ToHashSet());
            Assert.All(Routes, id => Assert.Equal("HandleButtonClick", (string)buttons[id].Attribute("onAction")));
            var context = buttons["ctxmenu"];
            Assert.Equal("contextMenu", context.Parent.Name.LocalName);
            Assert.Equal("GetButtonID", (string)context.Attribute("onAction"));
        }

        [Fact]
        public void LabelsAndIconsByControlIdAndMode()
        {
            // With Ribbon(false), libraries has a trailing newline, modulesg reads 资源, and an
            // unknown id gives "Unnamed" rather than the id. Icons exist for every route in both
            // modes, and an unknown id gives null.
            var ribbon = new global::WordRewriter.Ribbon(false);
            Assert.Equal("文库\n", ribbon.GetStringByTabId(new RibbonButton("libraries")));
            Assert.Equal("资源", ribbon.GetStringByTabId(new RibbonButton("modulesg")));
            Assert.Equal("Unnamed", ribbon.GetStringByTabId(new RibbonButton("nothing")));
            foreach (var id in Routes)
            {
                Assert.NotNull(ribbon.GetResourceBitmap(new RibbonButton(id)));
                Assert.NotNull(new global::WordRewriter.Ribbon(true).GetResourceBitmap(new RibbonButton(id)));
            }
            Assert.Null(ribbon.GetResourceBitmap(new RibbonButton("nothing")));
        }

        [Fact]
        public void ArtistWritesIntoTheSelectionAndOpensDocuments()
        {
            // The selection is set to "old" first, so the check shows that InsertText replaced it
            // and left the new text selected.
            Application.Selection.Range.Text = "old";
            artist.InsertText("新的文字");
            Assert.Equal("新的文字", Application.Selection.Range.Text);

            // Temp files are counted around InsertHtml. The selection holds the HTML wrapped in a
            // full <html document, and no .tmp file is left behind.
            var before = Directory.GetFiles(Path.GetTempPath(), "*.tmp").Length;
            artist.InsertHtml("<p>段落</p>");
            Assert.Contains("<p>段落</p>", Application.Selection.Range.Text);
            Assert.StartsWith("<html", Application.Selection.Range.Text);
            Assert.Equal(before, Directory.GetFiles(Path.GetTempPath(), "*.tmp").Length);

            artist.OpenWord("module.docx");
            Assert.Equal("module.docx", Application.Documents.Last().FullName);
        }

        /// <summary>
        /// Controllor that only counts Enter and Leave calls, so routing can be observed from the
        /// controllor's side.
        /// </summary>
        private class CountingControllor : IRibbonControllor
        {
            public int Entered, Left;
            public string Title { get; set; }
            public string Name { get; set; }
            public void Enter() => Entered++;
            public void Leave() => Left++;
            public void Dispose() { }
            public bool CheckPolicy() => true;
        }

        [Fact]
        public void RoutingToTheOpenControllorAgainReEntersItWithoutLeaving()
        {
            // GetRibbonControllor returns the instance that SimpleApp routes to, since the counts
            // read here come from the app's calls. Routing twice to the open controllor enters it
            // twice and never calls Leave.
            IoC.RegisterRibbonControllor<CountingControllor>("counting");
            var controllor = (CountingControllor)IoC.GetRibbonControllor("counting");
            var app = new global::WordRewriter.SimpleApp();
            app.Route("counting");
            app.Route("counting");
            Assert.Equal(2, controllor.Entered);
            Assert.Equal(0, controllor.Left);
        }
    }
}
