using System;
using System.Timers;

namespace SYRERIX.Core
{
    public class Interval
    {
        private Timer mTimer;

        public void SetTimeout(double interval, Action action)
        {
            mTimer = new Timer(interval);
            mTimer.Elapsed += (sender, e) =>
            {
                // Disabling first makes this timer's action fire once, even after a later
                // SetTimeout has replaced mTimer. It runs on a thread-pool thread, not the UI thread.
                ((Timer)sender).Enabled = false;
                action();
            };
            mTimer.Enabled = true;
        }

        /// <summary>
        /// Does nothing when no timer is set.
        /// </summary>
        public void clearTimeout()
        {
            if (mTimer != null)
            {
                mTimer.Dispose();
                mTimer = null;
            }
        }
    }
}
