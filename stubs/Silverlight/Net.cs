// Stand-in for Silverlight 5: WebClient (relative addresses against Host.Source, completions on
// the UI thread) and the client HTTP stack's registration.
using System.IO;
using System.Windows;

namespace System.Net
{
    public delegate void OpenReadCompletedEventHandler(object sender, OpenReadCompletedEventArgs e);

    public class OpenReadCompletedEventArgs : ComponentModel.AsyncCompletedEventArgs
    {
        readonly Stream _result;

        internal OpenReadCompletedEventArgs(Stream result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public Stream Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    public class WebClient
    {
        static readonly Http.HttpClient Http = new Http.HttpClient();

        /// <summary>
        /// This stub ignores the flag and always reads the whole response into memory first; in
        /// Silverlight, false hands over the stream before the download ends.
        /// </summary>
        public bool AllowReadStreamBuffering { get; set; }
        public event OpenReadCompletedEventHandler OpenReadCompleted;

        public void OpenReadAsync(Uri address)
        {
            OpenReadAsync(address, null);
        }

        public void OpenReadAsync(Uri address, object userState)
        {
            var dispatcher = Deployment.Current.Dispatcher;
            if (!address.IsAbsoluteUri)
                address = new Uri(Application.Current.Host.Source, address);
            Http.GetByteArrayAsync(address).ContinueWith(t =>
            {
                var args = t.IsFaulted
                    ? new OpenReadCompletedEventArgs(null, t.Exception.InnerException, userState)
                    : new OpenReadCompletedEventArgs(new MemoryStream(t.Result), null, userState);
                dispatcher.BeginInvoke(() =>
                {
                    var h = OpenReadCompleted;
                    if (h != null)
                        h(this, args);
                });
            });
        }
    }
}

namespace System.Net.Browser
{
    public static class WebRequestCreator
    {
        public static IWebRequestCreate ClientHttp
        {
            get { return new ClientHttpCreator(); }
        }

        sealed class ClientHttpCreator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                // This stub gives the default request, not a separate client HTTP stack as in
                // Silverlight.
                return WebRequest.CreateDefault(uri);
            }
        }
    }
}

namespace System.ComponentModel
{
    public interface IPagedCollectionView
    {
        int ItemCount { get; }
    }
}
