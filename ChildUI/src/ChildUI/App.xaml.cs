/*
 * Sets up the Silverlight application's lifecycle. On startup it sends http and https requests
 * through the client HTTP stack, registers the PlayControl resource with PlayManager and starts
 * it, and initializes MediaControl and Center. It then creates MainPage, exposes it to page script
 * as "Main" and makes it the root visual. Exit ends PlayManager. Outside a debugger, unhandled
 * exceptions are marked handled and reported later on the dispatcher, either to the host log or in
 * a message box.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Browser;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using UIBase.LocalModel;
using UIBase.Model;
using Action.Helper;

namespace ChildUI
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_OnStartup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_OnUnhandledException;

            this.InitializeComponent();
        }

        public static MainPage Mainpage
        {
            // This is null until startup assigns a MainPage as the root visual, and it is also
            // null if the root visual is any other type.
            get { return Current.RootVisual as MainPage; }
        }

        // 在应用程序启动时执行的代码
        // 此代码将不会在应用程序重新激活时执行
        private void Application_OnStartup(object sender, StartupEventArgs e)
        {
            WebRequest.RegisterPrefix("http://", WebRequestCreator.ClientHttp);
            WebRequest.RegisterPrefix("https://", WebRequestCreator.ClientHttp);
            var playControl = Resources["PlayControl"] as PlayControl;
            PlayManager.Instance.AddControls(playControl);
            PlayManager.Instance.Begin();
            // The shell's session and player events reach the now-playing controller and the center.
            MediaControl.Instance.Init();
            Center.Instance.Init();

            var main = new MainPage();
            HtmlPage.RegisterScriptableObject("Main",main);
            // The play control receives the new page's dispatcher, so this step must come after
            // MainPage is constructed.
            playControl.SetDispatcher(main.Dispatcher);
            this.RootVisual = main;
        }

        // 在应用程序关闭时执行的代码 (例如，用户关闭浏览器)
        private void Application_Exit(object sender, EventArgs e)
        {
            PlayManager.Instance.End();
        }

        // 如果应用程序出现未捕获的异常，
        // 将执行此代码。
        private void Application_OnUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // 如果应用程序是在调试器外运行的，
            // 则记录异常，记录失败时显示异常详细信息。
            if (!Debugger.IsAttached)
            {
                // 阻止向 VS 返回异常
                e.Handled = true;
                // The report is queued on the dispatcher instead of running inside the event
                // handler.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e);});
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            string errorMsg = null;
            try
            {
                errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                if (!UIFace.HostFaceService.Current.Log(errorMsg))
                {
                    // This runs only when host logging returns false. Double quotes become single
                    // quotes and CRLF becomes a line feed before display.
                    errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\n");
                    MessageBox.Show(errorMsg);
                }
            }
            catch (Exception)
            {
                // When Log or the formatting throws, the message is shown without the quote and
                // line-ending replacements.
                MessageBox.Show(errorMsg);
            }
        }
    }
}
