using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace PromptUI
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_OnStartup;
            this.Exit += Application_OnExit;
            this.UnhandledException += Application_OnUnhandledException;

            this.InitializeComponent();
        }

        /// <summary>
        /// The page is registered as "MainPage" so browser script can call its scriptable members.
        /// </summary>
        private void Application_OnStartup(object sender,
                     StartupEventArgs e)
        {
            // Load the main control
            var mainPage = new PromptMainPage();

            // Register the main page
            HtmlPage.RegisterScriptableObject("MainPage", mainPage);

            // Display the main page
            this.RootVisual = mainPage;
        }

        private static void Application_OnExit(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Report unhandled errors to host
        /// </summary>
        private static void Application_OnUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception to the host.
            if (!Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // The report is queued on the UI dispatcher and runs after this handler returns.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDom(e); });
            }
        }

        private static void ReportErrorToDom(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                // Message and stack trace are joined with no separator.
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Quotes become apostrophes and each CRLF becomes a literal backslash-n, so
                // "a\"b\r\nc" becomes "a'b\nc" on one line.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");
                // Current is null once the service has stopped; the empty catch keeps a failed
                // report from raising another exception.
                PromptFaceService.Current.Log(errorMsg);
            }
            catch (Exception)
            {
            }
        }
    }
}
