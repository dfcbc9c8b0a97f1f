/*
 * Tells single clicks from double clicks on a control. The first click arms a flag and starts a
 * thread that sleeps for Timeout milliseconds; a second click before the flag is cleared disarms
 * it and raises DoubleClick at once. If the wait ends with the flag still armed by that same
 * click, Click is raised through the control's dispatcher with that click's arguments.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Action.Control
{
    public class MouseClickManager
    {
        public event MouseButtonEventHandler Click;
        public event MouseButtonEventHandler DoubleClick;

        private bool Clicked { get; set; }
        /// <summary>
        /// The click that armed the flag; an older timer whose click this is not raises nothing.
        /// </summary>
        private object _armedBy;
        public FrameworkElement Control { get; set; }
        public int Timeout { get; set; }

        public MouseClickManager(FrameworkElement control, int timeout)
        {
            this.Clicked = false;
            this.Control = control;
            this.Timeout = timeout;
        }

        public void HandleClick(object sender, MouseButtonEventArgs e)
        {
            // Locking on the instance keeps two clicks handled at the same moment from both
            // finding the flag unset.
            lock (this)
            {
                if (Clicked)
                {
                    Clicked = false;
                    this.OnDoubleClick(sender, e);
                }
                else
                {
                    this.Clicked = true;
                    // Recording the arming click lets a timer left over from an earlier click,
                    // which may still be sleeping, see that it is stale and stay silent.
                    _armedBy = e;
                    ParameterizedThreadStart threadStarter = new ParameterizedThreadStart(ResetThread);
                    Thread t = new Thread(threadStarter);
                    t.Start(e);
                }
            }
        }

        private void ResetThread(object state)
        {
            // The sleep runs on the worker thread, and the flag check is then posted to the
            // control's dispatcher.
            Thread.Sleep(Timeout);
            Control.Dispatcher.BeginInvoke(new System.Action(() => 
            {
                if (Clicked && _armedBy == state)
                {
                    Clicked = false;
                    OnClick(this, (MouseButtonEventArgs)state);
                }
            }));
        }

        private void OnClick(object sender, MouseButtonEventArgs e)
        {
            MouseButtonEventHandler del = this.Click;
            if (del != null)
            {
                // Click is queued on the dispatcher, whereas DoubleClick is called directly on the
                // caller's thread.
                this.Control.Dispatcher.BeginInvoke(del, new object[] { sender, e });
            }
        }

        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MouseButtonEventHandler del = this.DoubleClick;
            if (del != null)
            {
                del(sender, e);
            }
        }
    }
}
