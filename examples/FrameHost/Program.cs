using System;
using System.Diagnostics;
using System.Drawing;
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
using torneTec.Common.PlatformNavigator;
using torneTec.Common.ServiceProvider;
using torneTec.HostCoreServer;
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
            PlatformNavigator(folder);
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

        /// <summary>
        /// Embeds the platform navigator (071), created by its ProgId, into a tab of the frame and
        /// shows its device tree (the devices of the platform manager with their topology), its
        /// context menu and its filter dialog.
        /// </summary>
        private static void PlatformNavigator(string folder)
        {
            var navigator = (IPlatformNavigator4)XDeskFrame.CreateComponent("torneTec.Common.PlatformNavigator.PlatformNavigatorController.2", folder);
            var page = new TabPage("Platform Navigator");
            frame.ToolTabs.TabPages.Add(page);
            frame.ToolTabs.SelectedTab = page;
            navigator.UseTreeListView(false, false);
            navigator.Create(page.Handle.ToInt32(), null);
            navigator.SetContentSize(page.ClientSize.Width, page.ClientSize.Height);
            // the host hands the navigator its device nodes: the devices of the core's platform manager
            IPlatformManager platformManager = new CorePlatformManager(true);
            for (int wait = 0; wait < 200 && (platformManager.DeviceList.Count == 0 || platformManager.DeviceList.First().Device == null); wait++)
            {
                Thread.Sleep(50);
            }
            navigator.AddDevice(new DeviceNodes(platformManager));
            navigator.UpdateTree();
            Pump(500);
            foreach (TreeView tree in All(page).OfType<TreeView>())
            {
                PrintNodes(tree.Nodes, "  ");
            }
            string text;
            string name = navigator.SelectedDevice(out text);
            Console.WriteLine("platform navigator: selected node '" + text + "' (" + name + "), type " + navigator.SelectedDeviceName());
            Screenshot("framehost-navigator.png");

            // a right click on the root row opens the context menu there; the user picks its first
            // entry, Filter..., and the filter dialog opens
            var click = new Point(60, 10);
            Point firstEntry = page.PointToScreen(new Point(click.X + 40, click.Y + 12));
            var menuTimer = new System.Windows.Forms.Timer { Interval = 700 };
            menuTimer.Tick += (sender, args) =>
            {
                menuTimer.Stop();
                Screenshot("framehost-navigator-menu.png");
                var filterTimer = new System.Windows.Forms.Timer { Interval = 700 };
                filterTimer.Tick += (s, a) =>
                {
                    filterTimer.Stop();
                    Screenshot("framehost-navigator-filter.png");
                    // the user checks "Devices In Experiment" and presses OK
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Name == "dsTreeFilter").ToArray())
                    {
                        Control[] controls = All(dialog).ToArray();
                        controls.OfType<CheckBox>().First(c => c.Text == "Devices In Experiment").Checked = true;
                        controls.OfType<Button>().First(b => b.Text == "&OK").PerformClick();
                        Console.WriteLine("  filter dialog '" + dialog.Text + "': Devices In Experiment, OK");
                    }
                };
                filterTimer.Start();
                ClickAt(firstEntry);
            };
            menuTimer.Start();
            Console.WriteLine("context menu shown: " + navigator.ShowContext(click.X, click.Y, true));
            Pump(2500);
            name = navigator.SelectedDevice(out text);
            Console.WriteLine("filtered tree: selected node '" + text + "' (" + name + "), filter label '" + string.Join("", All(page).OfType<Label>().Select(l => l.Text)) + "'");
            Screenshot("framehost-navigator-filtered.png");
            Console.WriteLine("destroyed: " + navigator.DestroyPlatformNavigator());
        }

        private static void PrintNodes(TreeNodeCollection nodes, string indent)
        {
            foreach (TreeNode node in nodes)
            {
                Console.WriteLine(indent + node.Text);
                PrintNodes(node.Nodes, indent + "  ");
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>Clicks the screen point, as the user does.</summary>
        private static void ClickAt(Point point)
        {
            using (Process xdotool = Process.Start("xdotool", string.Format("mousemove {0} {1} click 1", point.X, point.Y)))
            {
                xdotool.WaitForExit();
            }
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
