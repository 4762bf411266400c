// Stand-in for PowerPoint's object model, which the host provides and which is not rebuilt: a
// presentation holding slides, slides holding shapes with size, position, text, tags and fill.
// Presentations.Open and SlideShowSettings.Run record what happened; the slide-show events fire
// when the stand-in's show is driven (Run, View.Next, View.Exit).
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Presentations hold one-based slides, slides hold shapes, and each presentation tracks its
    /// running show: Run sets the window, raises begin and goes to slide 1, each GotoSlide raises
    /// next-slide, and Exit clears the window before raising end.
    /// </summary>
    public delegate void SlideShowWindowEventHandler(SlideShowWindow Wn);
    public delegate void PresentationEventHandler(Presentation Pres);

    public enum PpSlideShowType
    {
        ppShowTypeSpeaker = 1,
        ppShowTypeWindow = 2
    }

    public class Application
    {
        public Application()
        {
            Presentations = new Presentations(this);
            ActivePresentation = Presentations.Add();
            ActiveWindow = new DocumentWindow { View = new View { Slide = ActivePresentation.Slides[1] } };
        }

        public Presentation ActivePresentation { get; set; }
        public DocumentWindow ActiveWindow { get; }
        public Presentations Presentations { get; }

        public event SlideShowWindowEventHandler SlideShowBegin;
        public event SlideShowWindowEventHandler SlideShowNextSlide;
        public event PresentationEventHandler SlideShowEnd;

        internal void RaiseBegin(SlideShowWindow window) => SlideShowBegin?.Invoke(window);
        internal void RaiseNextSlide(SlideShowWindow window) => SlideShowNextSlide?.Invoke(window);
        internal void RaiseEnd(Presentation presentation) => SlideShowEnd?.Invoke(presentation);
    }

    public class DocumentWindow
    {
        public View View { get; set; }
    }

    public class View
    {
        public Slide Slide { get; set; }
    }

    public class Presentations : List<Presentation>
    {
        private readonly Application mApplication;

        internal Presentations(Application application)
        {
            mApplication = application;
        }

        internal Presentation Add(string fullName = "")
        {
            var presentation = new Presentation(mApplication) { FullName = fullName };
            presentation.Slides.Add();
            Add(presentation);
            return presentation;
        }

        /// <summary>
        /// This stub reads no file and ignores all three flags, unlike PowerPoint, which loads the
        /// file; it adds a presentation with one empty slide, named by the path.
        /// </summary>
        public Presentation Open(string fileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            return Add(fileName);
        }
    }

    public class Presentation
    {
        private SlideShowWindow mSlideShowWindow;

        internal Presentation(Application application)
        {
            Application = application;
            SlideShowSettings = new SlideShowSettings(this);
        }

        public Application Application { get; }
        public string FullName { get; set; }
        public Slides Slides { get; } = new Slides();
        public PageSetup PageSetup { get; } = new PageSetup();
        public SlideShowSettings SlideShowSettings { get; }

        /// <summary>
        /// Throws when no show runs, as the host does.
        /// </summary>
        public SlideShowWindow SlideShowWindow
        {
            get => mSlideShowWindow ?? throw new InvalidOperationException("No slide show is running.");
            internal set => mSlideShowWindow = value;
        }
    }

    public class PageSetup
    {
        public float SlideWidth { get; set; } = 960;
        public float SlideHeight { get; set; } = 540;
    }

    public class Slides : List<Slide>
    {
        public new Slide this[int index] => base[index - 1];

        internal Slide Add()
        {
            var slide = new Slide { SlideIndex = Count + 1 };
            Add(slide);
            return slide;
        }
    }

    public class Slide
    {
        public int SlideIndex { get; set; }
        public Shapes Shapes { get; } = new Shapes();
    }

    public class SlideShowSettings
    {
        private readonly Presentation mPresentation;

        internal SlideShowSettings(Presentation presentation)
        {
            mPresentation = presentation;
        }

        public PpSlideShowType ShowType { get; set; } = PpSlideShowType.ppShowTypeWindow;

        /// <summary>
        /// Starts the show on the first slide.
        /// </summary>
        public SlideShowWindow Run()
        {
            var window = new SlideShowWindow(mPresentation);
            mPresentation.SlideShowWindow = window;
            mPresentation.Application.RaiseBegin(window);
            window.View.GotoSlide(1);
            return window;
        }
    }

    public class SlideShowWindow
    {
        internal SlideShowWindow(Presentation presentation)
        {
            Presentation = presentation;
            View = new SlideShowView(this);
        }

        public Presentation Presentation { get; }
        public SlideShowView View { get; }

        /// <summary>
        /// The in-memory show has no window, so its handle is 0.
        /// </summary>
        public int HWND => 0;
    }

    public class SlideShowView
    {
        private readonly SlideShowWindow mWindow;

        internal SlideShowView(SlideShowWindow window)
        {
            mWindow = window;
        }

        public Slide Slide { get; private set; }

        public void GotoSlide(int index)
        {
            Slide = mWindow.Presentation.Slides[index];
            mWindow.Presentation.Application.RaiseNextSlide(mWindow);
        }

        public void Next()
        {
            GotoSlide(Slide.SlideIndex + 1);
        }

        public void Exit()
        {
            mWindow.Presentation.SlideShowWindow = null;
            mWindow.Presentation.Application.RaiseEnd(mWindow.Presentation);
        }
    }

    public class Shapes : List<Shape>
    {
        public new Shape this[int index] => base[index - 1];

        private Shape Put(Shape shape)
        {
            Add(shape);
            return shape;
        }

        /// <summary>
        /// LinkToFile and SaveWithDocument are ignored here, while PowerPoint links or embeds the
        /// media by them.
        /// </summary>
        public Shape AddMediaObject2(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            return Put(new Shape { Left = Left, Top = Top, Width = Width, Height = Height, LinkFormat = { SourceFullName = FileName } });
        }

        /// <summary>
        /// A width or height of -1 takes the picture's own size in pixels.
        /// </summary>
        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            if (Width < 0 || Height < 0)
            {
                using (var image = System.Drawing.Image.FromFile(FileName))
                {
                    Width = Width < 0 ? image.Width : Width;
                    Height = Height < 0 ? image.Height : Height;
                }
            }
            return Put(new Shape { Left = Left, Top = Top, Width = Width, Height = Height, LinkFormat = { SourceFullName = FileName } });
        }

        /// <summary>
        /// The orientation is ignored here, while PowerPoint sets the text direction by it.
        /// </summary>
        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            return Put(new Shape { Left = Left, Top = Top, Width = Width, Height = Height });
        }

        /// <summary>
        /// The type is ignored here, while PowerPoint draws that autoshape.
        /// </summary>
        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
        {
            return Put(new Shape { Left = Left, Top = Top, Width = Width, Height = Height });
        }
    }

    public class Shape
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public LinkFormat LinkFormat { get; } = new LinkFormat();
        public TextFrame TextFrame { get; } = new TextFrame();
        public Tags Tags { get; } = new Tags();
        public FillFormat Fill { get; } = new FillFormat();
    }

    public class LinkFormat
    {
        public string SourceFullName { get; set; }
    }

    public class TextFrame
    {
        public TextRange TextRange { get; } = new TextRange();
    }

    public class TextRange
    {
        public string Text { get; set; } = "";
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();

        /// <summary>
        /// PowerPoint returns a range of only the appended text; this stub returns the whole range.
        /// </summary>
        public TextRange InsertAfter(string NewText)
        {
            Text += NewText;
            return this;
        }
    }

    public class ParagraphFormat
    {
        public float SpaceWithin { get; set; } = 1;
    }

    /// <summary>
    /// Named strings on a shape; a missing name reads as an empty string.
    /// </summary>
    public class Tags
    {
        private readonly Dictionary<string, string> mValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string Name] => mValues.TryGetValue(Name, out var value) ? value : "";

        public void Add(string Name, string Value)
        {
            mValues[Name] = Value;
        }
    }

    public class FillFormat
    {
        /// <summary>
        /// The picture the shape is filled with.
        /// </summary>
        public string PictureFile { get; private set; }

        /// <summary>
        /// This stub only records the path, while PowerPoint loads the image into the fill.
        /// </summary>
        public void UserPicture(string PictureFile)
        {
            this.PictureFile = PictureFile;
        }
    }
}
