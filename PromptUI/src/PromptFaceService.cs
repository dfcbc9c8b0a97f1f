/*
 * Connects the app to an out-of-browser COM automation object and forwards logging, sizing, option
 * and exit requests to it. StartService publishes the instance through Current and tries to obtain
 * the host object, and StopService clears Current. Every forwarding method checks the host first,
 * so without a host calls do nothing, or return false for Log and Complete.
 */
using System.Runtime.InteropServices.Automation;
using System.Windows;

namespace PromptUI
{
    public class PromptFaceService : IApplicationService, IApplicationLifetimeAware
    {
        public static PromptFaceService Current { get; private set; }

        public void StartService(ApplicationServiceContext context)
        {
            PromptFaceService.Current = this;

            try
            {
                // Any exception from the lookup is swallowed and leaves _host null, which turns
                // every call below into a no-op.
                _host = AutomationFactory.GetObject("Prompt.Face");
            }
            catch
            {
                _host = null;
            }
        }

        public void StopService()
        {
            PromptFaceService.Current = null;
        }

        public void Starting() { }
        public void Started() { }
        public void Exiting() { }
        public void Exited() { }

        internal bool Log(string format, params object[] args)
        {
            if (_host == null)
            {
                return false;
            }

            // With no arguments the text is sent verbatim, so braces in it are not parsed;
            // Log("a{0}", 5) sends "a5".
            string text = args.Length == 0 ? format : string.Format(format, args);
            _host.Log(text);
            return true;
        }

        internal void Show(double width, double height)
        {
            if (_host == null)
            {
                return;
            }

            _host.Show(width, height);
        }

        internal void SetOption(string name, string value)
        {
            if (_host == null)
            {
                return;
            }

            _host.SetOption(name, value);
        }

        internal void Remember()
        {
            if (_host == null)
            {
                return;
            }

            _host.Remember();
        }

        internal bool Complete(bool bShowNext)
        {
            if (_host == null)
            {
                return false;
            }

            _host.Complete(bShowNext); // Show next
            return true;
        }

        internal void Exit()
        {
            if (_host == null)
            {
                return;
            }

            _host.Exit();
        }

        /// <summary>
        /// Dynamic, so each member call on it is bound at runtime against the COM object.
        /// </summary>
        private dynamic _host;
    }
}
