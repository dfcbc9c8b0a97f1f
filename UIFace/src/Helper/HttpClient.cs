/*
 * Passes HTTP request settings (URL, method, headers, body) to an automation object made by
 * AutomationFactory and reads the response from it; while that object is null, each member does
 * nothing or returns an empty string.
 */
using System;
using System.Runtime.InteropServices.Automation;
using System.Runtime.Serialization.Json;

namespace UIFace.Helper
{
    public class HttpClient
    {
        readonly dynamic _real;
        public HttpClient()
        {
            // The object is bound late through dynamic, so the member names used below are
            // resolved only at run time.
            _real = AutomationFactory.CreateObject("Host.HttpClient");
        }
        public Uri Url { set { if (_real == null) return; _real.Url = value.ToString(); } }
        public string Method { set { if (_real == null) return; _real.Method = value; }}
        public void AddHeader(string name,string value) { if (_real == null) return; _real.AddHeader(name, value); }
        public string RequestBody { set { if (_real == null) return; _real.RequestBody = value; }}
        public string GetResponse() { return _real == null ? string.Empty : _real.GetResponse(); }
    }
}
