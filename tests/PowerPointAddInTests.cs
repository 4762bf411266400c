/*
 * Tests the PowerPoint add-in's ribbon and its Artist against a PowerPoint Application object. The
 * ribbon's XML, labels and icons are checked by control id. The Artist tests insert one shape at a
 * time into the slide in view and read back its text, link, tags and bounds. xUnit makes a new
 * class instance for each test, so each test gets its own Application with the add-in constructed
 * against it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;
using SYRERIX.Core;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace SYRERIX.Tests
{
    /// <summary>
    /// Minimal IRibbonControl that carries only an id, which is all these tests pass to the ribbon
    /// callbacks.
    /// </summary>
    public class RibbonButton : IRibbonControl
    {
        public RibbonButton(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }

    public class PowerPointAddInTests
    {
        /// <summary>
        /// The fourteen ribbon ids; each must appear as a button and have an icon.
        /// </summary>
        private static readonly string[] Routes = { "wechat", "classic_pic", "classic_music", "classic_song", "classic_case", "classic_course",
            "classic_video", "classic_doc", "profile", "favorites", "classic_techres", "comment", "about", "help" };

        private readonly PowerPoint.Application application = new PowerPoint.Application();
        private readonly Artist artist = new Artist();

        public PowerPointAddInTests()
        {
            // The add-in is only constructed, not kept, and this happens before any test body
            // calls Artist.
            new ThisAddIn(application);
        }

        [Fact]
        public void RibbonXmlNamesEveryRouteWithItsCallbacks()
        {
            var xml = XDocument.Parse(new Ribbon().GetCustomUI("Microsoft.PowerPoint.Presentation"));
            Assert.Equal("Ribbon_Load", (string)xml.Root.Attribute("onLoad"));
            var buttons = xml.Descendants().Where(e => e.Name.LocalName == "button").ToList();
            // xUnit's Subset checks that the second set lies within the first, so every route must
            // have a button. Each button must also bind the three callbacks named below.
            Assert.Subset(buttons.Select(b => (string)b.Attribute("id")).ToHashSet(), Routes.ToHashSet());
            Assert.All(buttons, b =>
            {
                Assert.Equal("GetStringByTabId", (string)b.Attribute("getLabel"));
                Assert.Equal("GetResourceBitmap", (string)b.Attribute("getImage"));
                Assert.Equal("HandleButtonClick", (string)b.Attribute("onAction"));
            });
        }

        [Fact]
        public void LabelsAndIconsByControlId()
        {
            var ribbon = new Ribbon();
            // Labels: classic_pic has a trailing newline, users maps to 我的 though it is not a
            // route, and an unknown id comes back unchanged. Icons exist for every route plus
            // "szt"; an unknown id gives null.
            Assert.Equal("图片\n", ribbon.GetStringByTabId(new RibbonButton("classic_pic")));
            Assert.Equal("我的", ribbon.GetStringByTabId(new RibbonButton("users")));
            Assert.Equal("nothing", ribbon.GetStringByTabId(new RibbonButton("nothing")));
            foreach (var id in Routes.Append("szt"))
            {
                Assert.NotNull(ribbon.GetResourceBitmap(new RibbonButton(id)));
            }
            Assert.Null(ribbon.GetResourceBitmap(new RibbonButton("nothing")));
        }

        /// <summary>
        /// Throws unless the slide in view holds exactly one shape, which is why each step clears
        /// the shapes before inserting.
        /// </summary>
        private PowerPoint.Shape Single()
        {
            return application.ActiveWindow.View.Slide.Shapes.Single();
        }

        [Fact]
        public void ArtistCentresTextImageAndAudioOnTheSlideInView()
        {
            artist.InsertText("你好");
            var text = Single();
            Assert.Equal("你好", text.TextFrame.TextRange.Text);
            Assert.Equal(1.5f, text.TextFrame.TextRange.ParagraphFormat.SpaceWithin);
            // Every inserted shape is centred on (480, 270). The text box has left 180 plus half
            // of width 600, giving 480, with height 0 at top 270. The 100×50 image sits at 430,245
            // and the 60×60 audio icon at 450,240.
            Assert.Equal(new RectangleF(180, 270, 600, 0), new RectangleF(text.Left, text.Top, text.Width, text.Height));

            application.ActiveWindow.View.Slide.Shapes.Clear();
            var picture = Path.GetTempFileName();
            using (var bitmap = new Bitmap(100, 50)) bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            artist.InsertImage(picture, ObjectFit.Contain);
            var image = Single();
            Assert.Equal(picture, image.LinkFormat.SourceFullName);
            Assert.Equal(new RectangleF(430, 245, 100, 50), new RectangleF(image.Left, image.Top, image.Width, image.Height));
            File.Delete(picture);

            application.ActiveWindow.View.Slide.Shapes.Clear();
            artist.InsertAudio("song.mp3");
            var audio = Single();
            Assert.Equal("song.mp3", audio.LinkFormat.SourceFullName);
            Assert.Equal(new RectangleF(450, 240, 60, 60), new RectangleF(audio.Left, audio.Top, audio.Width, audio.Height));
        }

        [Fact]
        public void ArtistInsertsATaggedVideoShapeOpensFilesAndRunsTheShow()
        {
            // A video inserts as one shape carrying the URL, title and id as tags, with the title
            // in its text and the video background picture as its fill. Its 360×256 box at 300,142
            // is again centred on (480, 270).
            artist.InsertVideo("http://h/v.mp4", "课堂导入", 4);
            var video = Single();
            Assert.Equal("http://h/v.mp4", video.Tags["syrerix-video"]);
            Assert.Equal("课堂导入", video.Tags["syrerix-title"]);
            Assert.Equal("4", video.Tags["syrerix-id"]);
            Assert.EndsWith("课堂导入", video.TextFrame.TextRange.Text);
            Assert.Equal(FileHelpers.AppData.VideoBackground, video.Fill.PictureFile);
            Assert.Equal(new RectangleF(300, 142, 360, 256), new RectangleF(video.Left, video.Top, video.Width, video.Height));

            artist.OpenPPT("lesson.pptx");
            Assert.Equal("lesson.pptx", application.Presentations.Last().FullName);

            // The handler counts SlideShowBegin, so the test shows that RunSlide starts exactly
            // one show, in speaker mode.
            int begun = 0;
            application.SlideShowBegin += window => begun++;
            artist.RunSlide();
            Assert.Equal(1, begun);
            Assert.Equal(PowerPoint.PpSlideShowType.ppShowTypeSpeaker, application.ActivePresentation.SlideShowSettings.ShowType);
        }
    }
}
