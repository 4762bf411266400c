/*
 * Adds content to the slide shown in the active PowerPoint window, and also starts slide shows and
 * opens presentations. Audio, pictures and text boxes all take the same path: look up the current
 * slide, add the shape, then let CenterShape size and place it. A video is not embedded. It
 * becomes a plain rectangle with a picture fill, and its tags carry the URL, title and id. During
 * a show, SimpleApplication finds that rectangle through its "syrerix-video" tag. Opening Word
 * files and inserting HTML throw NotSupportedException.
 */
using System;
using System.Drawing;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools;
using System.Windows.Forms;
using SYRERIX.Core;
using SYRERIX;
using Core = SYRERIX.Core;

namespace SYRERIX
{
    /// <summary>
    /// Places resources into the slide that is showing in the active window. The insert methods log
    /// failures and return false for them.
    /// </summary>
    public class Artist : IPPTArtist
    {

        /// <summary>
        /// The slide currently shown in the active window's view; throws when no slide view is
        /// active.
        /// </summary>
        PowerPoint.Slide CurrentSlide()
        {
            // SlideIndex counts from 1, and so does the Slides collection, so the index can be
            // used directly.
            var slideIndex = Globals.ThisAddIn.Application.ActiveWindow.View.Slide.SlideIndex;
            return ActivePresentation.Slides[slideIndex];
        }

        /// <summary>
        /// Starts with a rectangle at the origin that has the shape's current size.
        /// SizeHelper.AdjustSize rewrites it by reference against the slide size with
        /// ObjectFit.None. All four results are then copied back onto the shape.
        /// </summary>
        void CenterShape(PowerPoint.Shape shape)
        {
            RectangleF rect = new RectangleF(0, 0, shape.Width, shape.Height);
            var size = SlideHelper.GetSlideSize(this);
            SizeHelper.AdjustSize(size, ref rect, ObjectFit.None);
            shape.Width = rect.Width;
            shape.Height = rect.Height;
            shape.Left = rect.X;
            shape.Top = rect.Y;
        }

        public bool InsertAudio(string file)
        {
            try
            {
                // The two msoTrue arguments link the media to the file and save it with the
                // document. The 60 by 60 box at the corner is only a starting size, because
                // CenterShape sets the final one.
                var shape = CurrentSlide().Shapes.AddMediaObject2(
                  file,
                  MsoTriState.msoTrue,
                  MsoTriState.msoTrue,
                  0, 0, 60, 60);

                // Records the inserted file's path as the shape's link source.
                shape.LinkFormat.SourceFullName = file;

                CenterShape(shape);
            }
            catch (Exception ex)
            {
                IoC.Logger.Log(ex.Message);
                return false;
            }

            return true;
        }

        public bool InsertImage(string file, ObjectFit fit)
        {
            try
            {
                // A width and height of -1 keep the picture's own size; the fit argument is not
                // applied here, because CenterShape always uses ObjectFit.None.
                var shape = CurrentSlide().Shapes.AddPicture(file, MsoTriState.msoTrue, MsoTriState.msoTrue, 0, 0, -1, -1);
                shape.LinkFormat.SourceFullName = file;

                CenterShape(shape);
            }
            catch (Exception ex)
            {
                IoC.Logger.Log(ex.Message);
                return false;
            }

            return true;
        }
        public bool InsertText(string content)
        {
            try
            {
                // The box is 600 points wide and has zero height. The text goes in after creation,
                // and the line spacing is set before CenterShape positions the box.
                var shape = CurrentSlide().Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, 600, 0);
                shape.TextFrame.TextRange.InsertAfter(content);
                // SpaceWithin of 1.5 sets a spacing of one and a half lines for the whole text
                // range.
                shape.TextFrame.TextRange.ParagraphFormat.SpaceWithin = 1.5f;

                CenterShape(shape);
            }
            catch (Exception ex)
            {
                IoC.Logger.Log(ex.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// EXTEND:
        /// Usage of "syrerix-id" is weird..
        /// </summary>
        public bool InsertVideo(string url, string title, int id)
        {
            try
            {

                // The 360 by 256 rectangle is centred before the text and tags are added.
                var shape = CurrentSlide().Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, 0, 0, 360, 256);
                CenterShape(shape);
                // The eight line breaks push the title toward the bottom of the rectangle.
                shape.TextFrame.TextRange.Text = "\n\n\n\n\n\n\n\n" + title;
                // Application_SlideShowNextSlide treats any shape whose "syrerix-video" tag is not
                // empty as a video area. This URL is the source passed on for it.
                shape.Tags.Add("syrerix-video", url);
                shape.Tags.Add("syrerix-title", title);
                shape.Tags.Add("syrerix-id", id.ToString());
                // Fills the rectangle with the picture at the app data VideoBackground path.
                shape.Fill.UserPicture(FileHelpers.AppData.VideoBackground);
            }
            catch (Exception ex)
            {
                IoC.Logger.Log(ex.Message);
                return false;
            }

            return true;
        }
        public void RunSlide()
        {
            // Switches the show type to speaker mode and then runs the show with the
            // presentation's settings.
            ActivePresentation.SlideShowSettings.ShowType = PowerPoint.PpSlideShowType.ppShowTypeSpeaker;
            ActivePresentation.SlideShowSettings.Run();
        }
        public PowerPoint.Presentation ActivePresentation
        {
            get
            {

                // Each read fetches whichever presentation is active at that moment, so the result
                // follows the focused window.
                return Globals.ThisAddIn.Application.ActivePresentation;
            }

        }
        public bool OpenPPT(string file)
        {
            // The arguments open the file editable, untitled and in a window. The method returns
            // true whenever Open does not throw, and Open's exceptions reach the caller.
            Globals.ThisAddIn.Application.Presentations.Open(file, MsoTriState.msoFalse, MsoTriState.msoTrue, MsoTriState.msoTrue);
            return true;
        }
        public bool OpenWord(string file)
        {
            throw new NotSupportedException();
        }
        public bool InsertHtml(string content)
        {
            throw new NotSupportedException();
        }
    }
}
