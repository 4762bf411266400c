using System;

namespace SYRERIX.Core
{
    public class MessageEventArgs : EventArgs
    {
        public string Type { get; set; }

        /// <summary>
        /// For MoveTaskPanel, the pane width the add-ins set (0 restores the default).
        /// </summary>
        public int X { get; set; }

        public int Y { get; set; }
    }

    /// <summary>
    /// Messages between the views and the add-ins, such as a logout or a pane that should widen.
    /// </summary>
    public class MessageChannel
    {
        public const string MoveTaskPanel = "MoveTaskPanel";

        public event EventHandler<MessageEventArgs> Events;

        public void Fire(string type)
        {
            Fire(type, 0, 0);
        }

        public void Fire(string type, int x)
        {
            Fire(type, x, 0);
        }

        public void Fire(string type, int x, int y)
        {
            Events?.Invoke(this, new MessageEventArgs { Type = type, X = x, Y = y });
        }
    }
}
