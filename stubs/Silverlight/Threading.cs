// Stand-in for Silverlight 5: the UI thread's Dispatcher, DispatcherTimer and the
// SynchronizationContext that brings WCF completions and awaits back to the UI thread.
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public class DispatcherOperation
    {
    }

    public sealed class Dispatcher
    {
        readonly Queue<Action> _queue = new Queue<Action>();
        Thread _thread;
        bool _stopped;
        /// <summary>Work items currently running or queued, so a host can wait until all is done.</summary>
        int _busy;

        /// <summary>Runs after each batch of work (the layout pass).</summary>
        internal Action Idle;
        /// <summary>Receives what a work item throws.</summary>
        internal Action<Exception> Unhandled;

        public bool CheckAccess()
        {
            return Thread.CurrentThread == _thread;
        }

        public DispatcherOperation BeginInvoke(Action a)
        {
            Post(a);
            return new DispatcherOperation();
        }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args)
        {
            Post(() =>
            {
                try
                {
                    d.DynamicInvoke(args);
                }
                catch (Reflection.TargetInvocationException e)
                {
                    Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            });
            return new DispatcherOperation();
        }

        internal void Post(Action a)
        {
            lock (_queue)
            {
                _queue.Enqueue(a);
                _busy++;
                Monitor.PulseAll(_queue);
            }
        }

        /// <summary>Runs the work loop on the calling thread, which becomes the UI thread, until Stop.</summary>
        internal void Run()
        {
            _thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
            while (true)
            {
                Action a;
                lock (_queue)
                {
                    while (_queue.Count == 0 && !_stopped)
                        Monitor.Wait(_queue);
                    if (_stopped)
                        return;
                    a = _queue.Dequeue();
                }
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    if (Unhandled != null)
                        Unhandled(e);
                }
                bool last;
                lock (_queue)
                    last = _queue.Count == 0;
                if (last && Idle != null)
                {
                    try
                    {
                        Idle();
                    }
                    catch (Exception e)
                    {
                        if (Unhandled != null)
                            Unhandled(e);
                    }
                }
                lock (_queue)
                {
                    _busy--;
                    Monitor.PulseAll(_queue);
                }
            }
        }

        internal void Stop()
        {
            lock (_queue)
            {
                _stopped = true;
                Monitor.PulseAll(_queue);
            }
        }

        /// <summary>Waits until nothing is queued or running; false on timeout.</summary>
        internal bool WaitIdle(int milliseconds)
        {
            var end = Environment.TickCount64 + milliseconds;
            lock (_queue)
            {
                while (_busy > 0)
                {
                    var left = end - Environment.TickCount64;
                    if (left <= 0)
                        return false;
                    Monitor.Wait(_queue, (int)left);
                }
            }
            return true;
        }
    }

    internal sealed class DispatcherSynchronizationContext : SynchronizationContext
    {
        readonly Dispatcher _dispatcher;

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _dispatcher.Post(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_dispatcher.CheckAccess())
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                _dispatcher.Post(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    public class DispatcherTimer
    {
        Timer _timer;
        readonly Dispatcher _dispatcher = Deployment.Current.Dispatcher;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public bool IsEnabled
        {
            get { return _timer != null; }
        }

        public void Start()
        {
            Stop();
            Timer timer = null;
            timer = new Timer(_ => _dispatcher.Post(() =>
            {
                if (!ReferenceEquals(_timer, timer))
                    return;
                var h = Tick;
                if (h != null)
                    h(this, EventArgs.Empty);
            }));
            _timer = timer;
            var ms = Math.Max(1, (long)Interval.TotalMilliseconds);
            timer.Change(ms, ms);
        }

        public void Stop()
        {
            if (_timer == null)
                return;
            _timer.Dispose();
            _timer = null;
        }
    }
}
