using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace UIFace.Helper
{
    /// <summary>
    /// One service call's completion as a task. A failed or cancelled call, or one whose reply
    /// OnCallOk cannot read, completes the task with default(TResult); the task never faults.
    /// </summary>
    public class QueryInfo<TResult, TArgs> where TArgs : AsyncCompletedEventArgs
    {
        private readonly TaskCompletionSource<TResult> _source = new TaskCompletionSource<TResult>();

        /// <summary>
        /// Runs on a successful completion and sets Result from the reply.
        /// </summary>
        public Action<QueryInfo<TResult, TArgs>, TArgs> OnCallOk { get; set; }

        public TResult Result { get; set; }

        public Task<TResult> Task
        {
            get { return _source.Task; }
        }

        /// <summary>
        /// Handler of the client's Completed event. A completion whose UserState is another object
        /// belongs to another call and is ignored; only the first completion counts.
        /// </summary>
        public void OnCompleted(object sender, TArgs e)
        {
            if (e.UserState != null && !ReferenceEquals(e.UserState, this))
                return;
            if (_source.Task.IsCompleted)
                return;
            if (e.Error != null || e.Cancelled)
            {
                _source.TrySetResult(default(TResult));
                return;
            }
            try
            {
                if (OnCallOk != null)
                    OnCallOk(this, e);
            }
            catch (Exception)
            {
                _source.TrySetResult(default(TResult));
                return;
            }
            _source.TrySetResult(Result);
        }
    }
}
