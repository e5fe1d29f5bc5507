using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using torneTec.Common.Automation.Html;
using torneTec.Common.Automation.Logging;
using torneTec.Common.FrameComponent;
using torneTec.Common.HtmlViewComponent;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.ServiceProvider;
using torneTec.XDeskFrameLib2;

namespace FrameHost
{
    /// <summary>
    /// The frame host's part: creates the log viewer (008) and HTML view (082) components by ProgId,
    /// hands them the frame's site, builds the user interface and opens documents and runs commands.
    /// Usage: FrameHost.exe [screenshot folder]; needs an X display (Xvfb).
    /// </summary>
    public static class Program
    {
        private static XDeskFrame frame;
        private static string shots;

        [STAThread]
        public static int Main(string[] args)
        {
            shots = args.Length > 0 ? args[0] : null;
            string work = Path.Combine(Path.GetTempPath(), "FrameHost");
            Directory.CreateDirectory(work);
            MessageWrapper.InstallDisplay(new ConsoleDisplay());

            frame = new XDeskFrame();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            IFrameComponent logViewer = null;
            try
            {
                logViewer = (IFrameComponent)XDeskFrame.CreateComponent("torneTec.LogViewerComponent", folder);
                frame.AddComponent(logViewer);
            }
            catch (Exception ex)
            {
                Console.WriteLine("log viewer (008) not created: " + ex.GetType().Name + ": " + ex.Message);
            }
            var htmlView = (IFrameComponent)XDeskFrame.CreateComponent("torneTec.HtmlViewComponent", folder);
            frame.AddComponent(htmlView);
            frame.CreateUserInterface();
            Pump(300);

            if (logViewer != null)
            {
                // a core module submits a message; the log viewer's script object writes and clears
                new MessageWrapper(2, 1, "Core").Submit(new CoreStarted());
                frame.ExecuteCommand(39801);
                frame.ExecuteCommand(39800);
                var log = (ILoLog)((IXFLogViewerAccess)logViewer).ToolAutomation;
                log.WriteWarning("written by a script");
                log.ClearMessages();
            }

            string page = Path.Combine(work, "page.html");
            File.WriteAllText(page, "<html><head><title>Frame host page</title></head><body><h1>Hello from the frame host</h1></body></html>");
            string second = Path.Combine(work, "second.html");
            File.WriteAllText(second, "<html><head><title>Second page</title></head><body>second</body></html>");

            IDocumentWindow opened = frame.OpenDocument(page);
            Pump(500);
            Console.WriteLine("opened " + page + ": caption '" + frame.ActiveWindow.Caption + "', tab tooltip " + ((XDeskFrame.DocumentWindowSite)frame.ActiveWindow).Tooltip);
            frame.OpenDocument(Path.Combine(work, "notes.txt"));

            var service = (IDsHtmlViewComponent)new ServiceProvider().GetService(typeof(IDsHtmlViewComponent).GUID);
            IDsHtmlView byUrl = service.Views.Open(new Uri(second).AbsoluteUri);
            Pump(500);
            Console.WriteLine("opened URL " + new Uri(second).AbsoluteUri + " through the service: view URL '" + byUrl.Url + "', caption '" + frame.ActiveWindow.Caption + "'");
            IHvHtmlViews views = ((IHvHtmlViewManagement)service.AutomationObject).Views;
            Console.WriteLine("script: Views.Count = " + views.Count);
            Console.WriteLine("refresh command: " + frame.ExecuteCommand(34901));
            Screenshot("framehost-html.png");

            string missing = Path.Combine(work, "missing.html");
            IDocumentWindow missingWindow = frame.OpenDocument(missing);
            Console.WriteLine("missing file " + missing + ": window " + (missingWindow != null ? "opened (the browser shows its own error page)" : "not opened"));
            Console.WriteLine("relative file name 'missing.html':");
            CloseDialogsLater("framehost-error.png");
            IDocumentWindow relative = frame.OpenDocument("missing.html");
            Console.WriteLine("  window " + (relative != null ? "opened" : "not opened"));

            Console.WriteLine("close command: " + frame.ExecuteCommand(XDeskFrame.DocumentCloseId) + ", script: Views.Count = " + views.Count);
            frame.Shutdown();
            try
            {
                views.Open(new Uri(page).AbsoluteUri);
            }
            catch (COMException ex)
            {
                Console.WriteLine(string.Format("script after disconnect: COMException 0x{0:X8}: {1}", ex.ErrorCode, ex.Message));
            }
            Console.WriteLine("frame record:");
            foreach (string line in frame.Record)
            {
                Console.WriteLine("  " + line);
            }
            return 0;
        }

        private static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static void Screenshot(string name)
        {
            if (shots == null)
            {
                return;
            }
            Directory.CreateDirectory(shots);
            string file = Path.Combine(shots, name);
            using (Process import = Process.Start("import", "-window root " + file))
            {
                import.WaitForExit();
            }
            Console.WriteLine("screenshot " + file);
        }

        /// <summary>Takes a screenshot of the message dialog that the next call shows, then closes it.</summary>
        private static void CloseDialogsLater(string name)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 700 };
            timer.Tick += (sender, args) =>
            {
                timer.Stop();
                Screenshot(name);
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != frame.Form).ToArray())
                {
                    Console.WriteLine("  dialog '" + dialog.Text + "' closed");
                    dialog.Close();
                }
            };
            timer.Start();
        }

        private sealed class CoreStarted : BaseMessage
        {
            public CoreStarted()
                : base(Severity.Info)
            {
                AddParameter("core started");
            }
        }

        private sealed class ConsoleDisplay : IShowMessage
        {
            public void Show(IMessage msg)
            {
                Console.WriteLine("  message: " + msg);
            }

            public void Show(object obj)
            {
                Console.WriteLine("  message: " + obj);
            }
        }
    }
}
