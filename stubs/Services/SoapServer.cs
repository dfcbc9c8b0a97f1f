// Stand-in for the web servers of the outside world (IIS behind the product's site, the local
// download service's host): an HttpListener on 127.0.0.1 and the SOAP 1.1 envelope both answer in.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace Services
{
    public abstract class SoapServer : IDisposable
    {
        protected const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        readonly HttpListener _listener = new HttpListener();

        protected SoapServer(Uri root)
        {
            Root = root;
            _listener.Prefixes.Add(root.GetLeftPart(UriPartial.Authority) + "/");
        }

        protected Uri Root { get; private set; }

        protected static int FreePort(int port)
        {
            if (port != 0)
                return port;
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public virtual void Start()
        {
            _listener.Start();
            Task.Run(Listen);
        }

        public virtual void Dispose()
        {
            _listener.Close();
        }

        async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext c;
                try
                {
                    c = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(c));
            }
        }

        void Serve(HttpListenerContext c)
        {
            try
            {
                Handle(c);
            }
            catch (Exception e)
            {
                // Any exception becomes a SOAP fault with status 500 and the exception's message,
                // even for a static-file request. IIS would answer a failed file request with its
                // own error page instead.
                Fault(c.Response, "s:Server", e.Message);
            }
            finally
            {
                c.Response.Close();
            }
        }

        protected abstract void Handle(HttpListenerContext c);

        protected static XElement ReadOperation(HttpListenerRequest request)
        {
            // The operation is taken from the first child of the SOAP Body, and the SOAPAction
            // header and any SOAP Header are ignored. WCF and ASMX services dispatch on the action
            // by default.
            return XDocument.Load(request.InputStream).Root.Element(XName.Get("Body", SoapNs)).Elements().First();
        }

        protected static void Send(HttpListenerResponse response, byte[] data, string type = null, int status = 200)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        protected static void Reply(HttpListenerResponse response, Action<XmlWriter> body, int status = 200)
        {
            var stream = new MemoryStream();
            using (var w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("s", "Envelope", SoapNs);
                w.WriteStartElement("s", "Body", SoapNs);
                body(w);
            }
            Send(response, stream.ToArray(), "text/xml; charset=utf-8", status);
        }

        protected static void Fault(HttpListenerResponse response, string code, string text)
        {
            Reply(response, w =>
            {
                w.WriteStartElement("s", "Fault", SoapNs);
                w.WriteElementString("faultcode", code);
                w.WriteElementString("faultstring", text);
            }, 500);
        }
    }
}
