using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SYRERIX.Core
{
    public class PShapeEventArgs : EventArgs
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        /// <summary>
        /// The video url of the shape.
        /// </summary>
        public string Source { get; set; }
    }

    /// <summary>
    /// Watches the mouse during a slide show: a left click inside a registered shape's screen
    /// rectangle raises Events for that shape. The mouse is polled on a WinForms timer, which works
    /// inside the host's process.
    /// </summary>
    public class PresentationModeObserver
    {
        private readonly List<PShapeEventArgs> mShapes = new List<PShapeEventArgs>();
        private Timer mTimer;
        private bool mWasDown;

        public bool Enabled { get; set; } = true;

        public event EventHandler<PShapeEventArgs> Events;

        public void Subscribe()
        {
            if (mTimer != null) return;
            mTimer = new Timer { Interval = 50 };
            mTimer.Tick += (sender, e) => Poll(Control.MouseButtons == MouseButtons.Left, Control.MousePosition);
            mTimer.Start();
        }

        public void Unsubscribe()
        {
            mTimer?.Stop();
            mTimer?.Dispose();
            mTimer = null;
            mWasDown = false;
        }

        public void ClearShapes()
        {
            mShapes.Clear();
        }

        public void AddShape(float left, float top, float width, float height, string url)
        {
            mShapes.Add(new PShapeEventArgs { X = left, Y = top, Width = width, Height = height, Source = url });
        }

        /// <summary>
        /// The shape under a screen point, or null.
        /// </summary>
        public PShapeEventArgs HitTest(float x, float y)
        {
            return mShapes.LastOrDefault(s => x >= s.X && x <= s.X + s.Width && y >= s.Y && y <= s.Y + s.Height);
        }

        /// <summary>
        /// Takes one reading of the left button; a press (up, then down) inside a shape raises Events
        /// while enabled.
        /// </summary>
        public void Poll(bool leftDown, Point position)
        {
            var pressed = leftDown && !mWasDown;
            mWasDown = leftDown;
            if (!pressed || !Enabled) return;
            var shape = HitTest(position.X, position.Y);
            if (shape != null)
            {
                Events?.Invoke(this, shape);
            }
        }
    }
}
