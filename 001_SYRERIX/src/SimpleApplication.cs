/*
 * Runs the add-in. Startup sets up IoC, the app data folder and the controller registrations, then
 * subscribes to messenger, observer and PowerPoint slide-show events. Route handles every ribbon
 * click, and mCurrent holds the single active controller. If a controller's policy check fails,
 * the user may log in; the wanted path waits in mPathOfNext until OnLogged replays it. During a
 * show, each slide change converts the rectangles of tagged video shapes to screen pixels for the
 * slide-show observer. The observer's event opens a modal MediaPlayer over that area.
 */
using SYRERIX.Core;
using SYRERIX.Localization;
using SYRERIX.User;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools;
using Microsoft.Win32;
using System;
using System.Windows.Forms.Integration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using IoC = SYRERIX.Core.IoC;
using O365 = Microsoft.Office.Interop;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace SYRERIX
{
    /// <summary>
    /// App domain.
    /// </summary>
    public class SimpleApplication
    {
        /// <summary>
        /// The controller that Route entered last. Route calls its Leave before switching, and a
        /// logout sets it back to null.
        /// </summary>
        IRibbonControllor mCurrent;
        /// <summary>
        /// The player window open during a show, or null. WpfWindow_Closed and
        /// Application_SlideShowEnd set it back to null.
        /// </summary>
        MediaPlayer mVideoPlayer;

        /// <summary>
        /// Next route path needed to login.
        /// </summary>
        string mPathOfNext;

        /// <summary>
        /// Get if app is at Wps mode.
        /// </summary>
        public bool IsWPSMode { get; set; }

        /// <summary>
        /// Check if app is during a slide show.
        /// </summary>
        bool IsSlideShowBegin { get; set; }

        /// <summary>
        /// Opens a player for an observer event, but only while a show is running. While the player
        /// is open the observer is switched off, so no second player can start.
        /// </summary>
        void SlideShowObserver_Events(object sender, PShapeEventArgs e)
        {
            try
            {
                // The value is discarded; the read exists only because it throws when no slide
                // show window exists.
                _ = Globals.ThisAddIn.Application.ActivePresentation.SlideShowWindow.View.Slide;
            }
            catch (Exception)
            {
                // Not in slide show..
                return;
            }

            // WpfWindow_Closed switches the observer back on.
            IoC.SlideShowObserver.Enabled = false;
            mVideoPlayer = new MediaPlayer();
            // Lets the WPF player window receive keyboard input while it runs inside PowerPoint's
            // Win32 message loop.
            ElementHost.EnableModelessKeyboardInterop(mVideoPlayer);
            mVideoPlayer.Closed += WpfWindow_Closed;
            mVideoPlayer.Play(e.Source);
            mVideoPlayer.MoveWindow(e.X, e.Y, e.Width, e.Height);
            // ShowDialog blocks this handler until the player closes.
            mVideoPlayer.ShowDialog();
        }

        /// <summary>
        /// Reverses the player setup: it turns the observer back on and unsubscribes this handler
        /// before dropping the reference.
        /// </summary>
        void WpfWindow_Closed(object sender, System.EventArgs e)
        {
            IoC.SlideShowObserver.Enabled = true;
            mVideoPlayer.Closed -= WpfWindow_Closed;
            mVideoPlayer = null;
        }

        void Application_SlideShowBegin(O365.PowerPoint.SlideShowWindow Wn)
        {
            // The flag is set here, so SlideShowNextSlide does not subscribe a second time.
            if (IsSlideShowBegin)
            {
                // Prevent multiple..
                return;
            }

            IsSlideShowBegin = true;
            // Paired with the Unsubscribe call in Application_SlideShowEnd.
            IoC.SlideShowObserver.Subscribe();
        }

        /// <summary>
        /// Clears the flag so the next show subscribes again, and closes any player that is still
        /// open. Close raises Closed, so WpfWindow_Closed also turns the observer back on.
        /// </summary>
        void Application_SlideShowEnd(O365.PowerPoint.Presentation Pres)
        {
            IsSlideShowBegin = false;
            IoC.SlideShowObserver.Unsubscribe();

            if (mVideoPlayer != null)
            {
                mVideoPlayer.Close();
                mVideoPlayer = null;
            }
        }

        /// <summary>
        /// Asks whether to log in. Yes keeps the path and opens login; No drops the path.
        /// </summary>
        void ShowAuthorityWarning(string path)
        {
            // Mismatch on web and client logout. Will login repeately. 
            var result = MessageBox.Show(Localize.Get("NEEDLOGIN"), Localize.Get("APP_NAME"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                mPathOfNext = path;
                // When the login window closes, Login calls OnLogged, which routes to the kept
                // path if the user is now logged in.
                Route("wechat");
            }
        }
        /// <summary>
        /// Registers Artist as the artist and links each ribbon control id to the controller type
        /// that Route builds for it. These ids must match the ones in the ribbon XML.
        /// </summary>
        void RegisterInstances()
        {
            IoC.RegisterArtist<Artist>();
            //Authority
            IoC.RegisterRibbonControllor<Login>("wechat");
            //Resources
            IoC.RegisterRibbonControllor<Pictures>("classic_pic");
            IoC.RegisterRibbonControllor<Music>("classic_music");
            IoC.RegisterRibbonControllor<Song>("classic_song");
            IoC.RegisterRibbonControllor<Cases>("classic_case");
            IoC.RegisterRibbonControllor<Courses>("classic_course");
            IoC.RegisterRibbonControllor<Video>("classic_video");
            IoC.RegisterRibbonControllor<WordRewriter>("classic_doc");
            //User
            IoC.RegisterRibbonControllor<Account>("profile");
            IoC.RegisterRibbonControllor<Favorite>("favorites");
            IoC.RegisterRibbonControllor<ExtraResource>("classic_techres");
            //Feedback
            IoC.RegisterRibbonControllor<News>("comment");
            //Help
            IoC.RegisterRibbonControllor<About>("about");
            IoC.RegisterRibbonControllor<TipsAndTricks>("help");
        }

        /// <summary>
        /// Runs on every slide change. It subscribes to the observer if SlideShowBegin was missed
        /// and drops the previous slide's areas. Then it converts each tagged shape's position from
        /// slide points to screen pixels.
        /// </summary>
        void Application_SlideShowNextSlide(O365.PowerPoint.SlideShowWindow Wn)
        {
            if (!IsSlideShowBegin)
            {
                IsSlideShowBegin = true;
                IoC.SlideShowObserver.Subscribe();
            }

            IoC.SlideShowObserver.ClearShapes();

            // The screen is the one the show's window is on, which need not be the primary one
            // when presenter view is used.
            var screen = System.Windows.Forms.Screen.FromHandle(new IntPtr(Wn.HWND));
            var bounds = screen.Bounds;


            var pptWidth = Wn.Presentation.PageSetup.SlideWidth;
            var pptHeight = Wn.Presentation.PageSetup.SlideHeight;


            // Worked example: a 1920 by 1080 screen has a ratio of 1.78 and a 720 by 540 slide has
            // 1.33. The screen is wider, so the second branch fits the height. That gives a height
            // of 1080, a width of 1080 / 540 * 720 = 1440 and an X of bounds.X + 240. A shape at
            // Left 360 and Width 360 then maps to left bounds.X + 960 and width 720.
            float screenRatio = (float)bounds.Width / bounds.Height;
            float pptRatio = pptWidth / pptHeight;

            RectangleF rect = new RectangleF();

            // The Shapes collection counts from 1, hence the k + 1.
            for (int k = 0; k < Wn.View.Slide.Shapes.Count; k++)
            {
                var shape = Wn.View.Slide.Shapes[k + 1];
                // Only shapes tagged by Artist.InsertVideo are handed to the observer.
                if (!string.IsNullOrEmpty(shape.Tags["syrerix-video"]))
                {
                    // If the screen's ratio is no wider than the slide's, the slide fills the
                    // screen width with bars above and below. Otherwise it fills the height with
                    // bars at the sides.
                    if (screenRatio <= pptRatio)
                    {
                        rect.Width = bounds.Width;
                        rect.Height = bounds.Width / pptWidth * pptHeight;
                    }
                    else
                    {
                        rect.Height = bounds.Height;
                        rect.Width = bounds.Height / pptHeight * pptWidth;
                    }

                    // Centres the scaled slide inside the screen. bounds.X and bounds.Y add the
                    // screen's offset on the whole desktop.
                    rect.X = bounds.X + (bounds.Width - rect.Width) / 2;
                    rect.Y = bounds.Y + (bounds.Height - rect.Height) / 2;

                    float x = shape.Left;
                    float w = shape.Width;

                    // Scales slide points to pixels by the ratio of the displayed slide width to
                    // the slide width, then shifts by the slide's screen origin.
                    float left = x / pptWidth * rect.Width + rect.X;
                    float width = w / pptWidth * rect.Width;

                    float y = shape.Top;
                    float h = shape.Height;

                    float top = y / pptHeight * rect.Height + rect.Y;
                    float height = h / pptHeight * rect.Height;

                    // The shape's video URL is stored together with its pixel rectangle.
                    IoC.SlideShowObserver.AddShape(
                      left,
                      top,
                      width,
                      height,
                      shape.Tags["syrerix-video"]);

                }
            }
        }

        /// <summary>
        /// Tries to put the assembly name and version into the message. If that fails, the failure
        /// itself is logged and the plain message is kept. The finally block makes sure the
        /// original exception is logged in every case.
        /// </summary>
        void LogUnhandledException(Exception exception, string source)
        {
            string message = "Unhandled exception (" + source + ")";
            try
            {
                AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
                message = string.Format("Unhandled exception in {0} v{1} ({2})", assemblyName.Name, assemblyName.Version, source);
            }
            catch (Exception ex)
            {
                IoC.Logger.Log(ex.Message + "Exception in LogUnhandledException");
            }
            finally
            {
                IoC.Logger.Log(message + "\n" + exception);
            }
        }

        /// <summary>
        /// IoC.Setup runs first because every later step reads IoC members. Controllers are
        /// registered before any handler that routes can fire.
        /// </summary>
        public void Startup()
        {
            IoC.Setup();
            FileHelpers.InitalizeAppDataFolder();
            RegisterInstances();

            IoC.Messenger.Events += Messenger_Events;
            IoC.SlideShowObserver.Events += SlideShowObserver_Events;

            var application = Globals.ThisAddIn.Application;
            application.SlideShowBegin += Application_SlideShowBegin;
            application.SlideShowNextSlide += Application_SlideShowNextSlide;
            application.SlideShowEnd += Application_SlideShowEnd;

            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
        }

        /// <summary>
        /// Unsubscribes the messenger and observer handlers and leaves the current controller.
        /// </summary>
        public void Shutdown()
        {
            IoC.Messenger.Events -= Messenger_Events;
            IoC.SlideShowObserver.Events -= SlideShowObserver_Events;

            //Clean Up

            mCurrent?.Leave();
        }

        /// <summary>
        /// On a "Logout" message, leaves and forgets the current controller so the next Route
        /// builds a fresh one, then opens login.
        /// </summary>
        void Messenger_Events(object sender, MessageEventArgs e)
        {
            if (e.Type == "Logout")
            {
                //Clean up
                mCurrent?.Leave();
                mCurrent = null;

                Route("wechat");
            }
        }

        /// <summary>
        /// Returns a new Ribbon object each time it is called.
        /// </summary>
        public Microsoft.Office.Core.IRibbonExtensibility CreateRibbonObject()
        {
            return new Ribbon();
        }
        /// <summary>
        /// Path "szt" does nothing. If the path matches the current controller's Name, that
        /// controller is entered again without a policy check. Otherwise a failed policy check
        /// shows the login prompt and leaves the current controller untouched. On success the old
        /// controller leaves and the new one is stored before Enter, which blocks for window
        /// controllers.
        /// </summary>
        public void Route(string path)
        {
            if (path == "szt")
            {
                return;
            }

            //Cache First
            if (mCurrent?.Name == path)
            {
                mCurrent.Enter();
                return;
            }

            IRibbonControllor controllor = null;
            try
            {
                controllor = IoC.GetRibbonControllor(path);
            }
            catch (Exception es)
            {
                // A lookup error leaves controllor null, so nothing more happens after the message
                // box.
                MessageBox.Show(es.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (controllor != null)
            {
                if (!controllor.CheckPolicy())
                {
                    ShowAuthorityWarning(path);
                    return;
                }

                mCurrent?.Leave();
                mCurrent = controllor;
                controllor.Enter();
            }
        }
        /// <summary>
        /// Replays the kept path only if the user is now logged in. The path is cleared either way,
        /// so closing login without logging in drops it.
        /// </summary>
        public void OnLogged()
        {
            if (mPathOfNext != null)
            {
                if (SYRERIX.User.User.Instance.Logged)
                    Route(mPathOfNext);
            }

            mPathOfNext = null;
        }

        /// <summary>
        /// Casts the exception object to Exception and logs it, naming the AppDomain event as the
        /// source.
        /// </summary>
        void UnhandledExceptionHandler(
            object s, UnhandledExceptionEventArgs e)
        {
            LogUnhandledException(( Exception ) e.ExceptionObject,
                 "AppDomain.CurrentDomain.UnhandledException");
        }
    }
}
