/*
 * Drives a frame window from a console process. It creates the log viewer and HTML view components
 * by ProgId, where a failure of the log viewer is printed and skipped but a failure of the HTML
 * view ends the run. It then builds the user interface and exercises messages, documents, the HTML
 * view service and the platform navigator, printing what each step returns. Everything runs on one
 * thread: Pump turns the message loop between steps so that windows and timers can act. WinForms
 * timers armed before a call handle the dialogs that call shows, taking screenshots and then
 * clicking or closing. The static frame and shots fields are shared with the helper methods.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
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
        /// <summary>
        /// The helpers read this field, and CloseDialogsLater uses frame.Form to tell the main
        /// window apart from the dialogs.
        /// </summary>
        private static XDeskFrame frame;
        /// <summary>
        /// Folder for screenshots; while it is null, Screenshot does nothing.
        /// </summary>
        private static string shots;

        /// <summary>
        /// Windows Forms controls need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            shots = args.Length > 0 ? args[0] : null;
            string work = Path.Combine(Path.GetTempPath(), "FrameHost");
            Directory.CreateDirectory(work);
            // The display is installed before anything is submitted, so the message submitted
            // below goes through ConsoleDisplay.
            MessageWrapper.InstallDisplay(new ConsoleDisplay());

            frame = new XDeskFrame();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            IFrameComponent logViewer = null;
            // Only the log viewer is optional: on failure, logViewer stays null and the log steps
            // further down are skipped.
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
            // Gives the new windows time to process their creation messages before the first
            // commands arrive.
            Pump(300);

            if (logViewer != null)
            {
                // a core module submits a message; the log viewer's script object writes and clears
                new MessageWrapper(2, 1, "Core").Submit(new CoreStarted());
                frame.ExecuteCommand(39801);
                frame.ExecuteCommand(39800);
                // The log viewer's automation object is reached through IXFLogViewerAccess and
                // used as ILoLog, just as a script would use it.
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
            // the user presses F1 in the page: the component asks the frame's help manager for its topic
            Message f1 = Message.Create(((Control)opened).Handle, 0x0100, (IntPtr)0x70, IntPtr.Zero);
            Console.WriteLine("F1 in the page: handled " + ((Control)opened).PreProcessMessage(ref f1) + ", " + frame.Record.Last());
            frame.OpenDocument(Path.Combine(work, "notes.txt"));

            // The service is looked up by the GUID of its interface type, not by the type itself.
            var service = (IDsHtmlViewComponent)new ServiceProvider().GetService(typeof(IDsHtmlViewComponent).GUID);
            IDsHtmlView byUrl = service.Views.Open(new Uri(second).AbsoluteUri);
            Pump(500);
            Console.WriteLine("opened URL " + new Uri(second).AbsoluteUri + " through the service: view URL '" + byUrl.Url + "', caption '" + frame.ActiveWindow.Caption + "'");
            // These views are kept beyond Shutdown, so the same object can be called after the
            // frame is gone.
            IHvHtmlViews views = ((IHvHtmlViewManagement)service.AutomationObject).Views;
            Console.WriteLine("script: Views.Count = " + views.Count);
            Console.WriteLine("refresh command: " + frame.ExecuteCommand(34901));
            Screenshot("framehost-html.png");

            string missing = Path.Combine(work, "missing.html");
            // OpenDocument may return null; both outcomes are printed instead of being assumed.
            IDocumentWindow missingWindow = frame.OpenDocument(missing);
            Console.WriteLine("missing file " + missing + ": window " + (missingWindow != null ? "opened (the browser shows its own error page)" : "not opened"));
            Console.WriteLine("relative file name 'missing.html':");
            // The timer must be armed before OpenDocument, because a dialog shown by the call
            // keeps the call from returning until the timer closes it.
            CloseDialogsLater("framehost-error.png");
            IDocumentWindow relative = frame.OpenDocument("missing.html");
            Console.WriteLine("  window " + (relative != null ? "opened" : "not opened"));

            // Views.Count is read again after the close command, so the count before and after can
            // be compared.
            Console.WriteLine("close command: " + frame.ExecuteCommand(XDeskFrame.DocumentCloseId) + ", script: Views.Count = " + views.Count);
            PlatformNavigator(folder);
            // Shutdown runs before views.Open on purpose; only a COMException from that call is
            // caught, and any other exception ends Main.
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
        /// context menu and its filter dialog: a filter that keeps the device, then one that hides it.
        /// </summary>
        private static void PlatformNavigator(string folder)
        {
            // The ProgId names a versioned controller, and the result is used through
            // IPlatformNavigator4.
            var navigator = (IPlatformNavigator4)XDeskFrame.CreateComponent("torneTec.Common.PlatformNavigator.PlatformNavigatorController.2", folder);
            var page = new TabPage("Platform Navigator");
            frame.ToolTabs.TabPages.Add(page);
            frame.ToolTabs.SelectedTab = page;
            navigator.UseTreeListView(false, false);
            // Reading page.Handle creates the tab page's window if needed, so the page is added
            // and selected first; the handle is passed as a 32-bit int.
            navigator.Create(page.Handle.ToInt32(), null);
            navigator.SetContentSize(page.ClientSize.Width, page.ClientSize.Height);
            // the host hands the navigator the device nodes of each device of the core's platform manager
            IPlatformManager platformManager = new CorePlatformManager(true);
            // Waits at most 200 × 50 ms = 10 seconds for the first device to have a Device object,
            // then continues whether it has one or not.
            for (int wait = 0; wait < 200 && (platformManager.DeviceList.Count == 0 || platformManager.DeviceList.First().Device == null); wait++)
            {
                Thread.Sleep(50);
            }
            foreach (IDeviceHandle device in platformManager.DeviceList)
            {
                navigator.AddDevice(new DeviceNodes(device));
            }
            // The tree is updated once, after all devices have been added.
            navigator.UpdateTree();
            Pump(500);
            PrintTree(page);
            string text;
            string name = navigator.SelectedDevice(out text);
            Console.WriteLine("platform navigator: selected node '" + text + "' (" + name + "), type " + navigator.SelectedDeviceName());
            Screenshot("framehost-navigator.png");

            // the device is not in an experiment: the experiment filter shows devices in and out of one
            Filter(navigator, page, "Devices In Experiment", "framehost-navigator-menu.png", "framehost-navigator-filter.png");
            Screenshot("framehost-navigator-filtered.png");
            // the device answers without error: the filter of the second box (the error level) hides it
            Filter(navigator, page, "Connected Devices", null, null);
            Screenshot("framehost-navigator-hidden.png");
            Console.WriteLine("destroyed: " + navigator.DestroyPlatformNavigator());
        }

        /// <summary>
        /// Opens the context menu on the selected row (the menu key), picks its Filter entry,
        /// checks only the one box in the filter dialog, presses OK and prints the tree.
        /// </summary>
        private static void Filter(IPlatformNavigator4 navigator, TabPage page, string box, string menuShot, string dialogShot)
        {
            // The watcher is registered before ShowContext so it can capture the context menu's
            // drop-down from the messages sent to it.
            var menus = new MenuWatcher();
            Application.AddMessageFilter(menus);
            // The menu timer and the dialog timer each fire after 700 ms, and the Pump(2500) below
            // covers both.
            var menuTimer = new System.Windows.Forms.Timer { Interval = 700 };
            menuTimer.Tick += (sender, args) =>
            {
                menuTimer.Stop();
                Screenshot(menuShot);
                var dialogTimer = new System.Windows.Forms.Timer { Interval = 700 };
                dialogTimer.Tick += (s, a) =>
                {
                    dialogTimer.Stop();
                    Screenshot(dialogShot);
                    // The dialog is found by its form name "dsTreeFilter"; every checkbox whose
                    // text differs from box is cleared, so exactly the matching boxes stay
                    // checked.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Name == "dsTreeFilter").ToArray())
                    {
                        Control[] controls = All(dialog).ToArray();
                        foreach (CheckBox check in controls.OfType<CheckBox>())
                        {
                            check.Checked = check.Text == box;
                        }
                        // "&OK" includes the mnemonic ampersand; First throws if no such button
                        // exists.
                        controls.OfType<Button>().First(b => b.Text == "&OK").PerformClick();
                        Console.WriteLine("  filter dialog '" + dialog.Text + "': " + box + ", OK");
                    }
                };
                // The dialog timer starts before the entry is clicked, because the filter dialog
                // that the click opens would block until its OK is pressed.
                dialogTimer.Start();
                // If no drop-down was captured, the null-conditional chain yields null and nothing
                // is clicked; if a menu exists but has no "Filter..." item, First throws inside
                // the tick.
                ToolStripItem entry = menus.Menu?.Items.Cast<ToolStripItem>().First(i => i.Text == "Filter...");
                Console.WriteLine("  context menu: " + string.Join(", ", menus.Menu?.Items.Cast<ToolStripItem>().Where(i => i.Text != "").Select(i => i.Text) ?? new string[0]) + "; picked " + entry?.Text);
                // the click closes the menu and runs the entry
                menus.Menu?.Close(ToolStripDropDownCloseReason.ItemClicked);
                entry?.PerformClick();
            };
            menuTimer.Start();
            Console.WriteLine("context menu shown: " + navigator.ShowContext(0, 0, false));
            Pump(2500);
            // The filter is removed so that later message loops do not update the watcher.
            Application.RemoveMessageFilter(menus);
            Console.WriteLine("filtered tree, filter label '" + string.Join("", All(page).OfType<Label>().Select(l => l.Text)) + "':");
            PrintTree(page);
        }

        private static void PrintTree(TabPage page)
        {
            // Prints every tree view anywhere under the page; an empty tree prints the "(no rows
            // shown)" line and then nothing more.
            foreach (TreeView tree in All(page).OfType<TreeView>())
            {
                if (tree.Nodes.Count == 0)
                {
                    Console.WriteLine("  (no rows shown)");
                }
                PrintNodes(tree.Nodes, "  ");
            }
        }

        private static void PrintNodes(TreeNodeCollection nodes, string indent)
        {
            foreach (TreeNode node in nodes)
            {
                Console.WriteLine(indent + node.Text);
                PrintNodes(node.Nodes, indent + "  ");
            }
        }

        /// <summary>
        /// Depth-first and pre-order: each control is yielded before its own children, at any
        /// depth.
        /// </summary>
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

        private static void Pump(int milliseconds)
        {
            // The deadline uses wall-clock time; DoEvents runs about every 20 ms until it passes,
            // so timers and windows keep working during the wait.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static void Screenshot(string name)
        {
            // Callers pass a null name to skip a single screenshot, for example in the second
            // Filter call.
            if (shots == null || name == null)
            {
                return;
            }
            Directory.CreateDirectory(shots);
            string file = Path.Combine(shots, name);
            // the whole screen of the display, as the X server holds it
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            using (var bitmap = new Bitmap(screen.Width, screen.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(screen.Location, Point.Empty, screen.Size);
                }
                bitmap.Save(file, ImageFormat.Png);
            }
            Console.WriteLine("screenshot " + file);
        }

        /// <summary>Takes a screenshot of the message dialog that the next call shows, then closes it.</summary>
        private static void CloseDialogsLater(string name)
        {
            // 700 ms after being armed, this closes every open form except the frame's main form,
            // not only message boxes.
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

        /// <summary>Notes the drop-down menu that the messages of the application's loop go to.</summary>
        private sealed class MenuWatcher : IMessageFilter
        {
            /// <summary>
            /// Holds the last drop-down seen and stays unchanged when messages go to other windows.
            /// </summary>
            public ToolStripDropDown Menu { get; private set; }

            public bool PreFilterMessage(ref Message m)
            {
                Menu = Control.FromHandle(m.HWnd) as ToolStripDropDown ?? Menu;
                // Returning false lets every message continue to its window; the filter only
                // watches.
                return false;
            }
        }

        private sealed class CoreStarted : BaseMessage
        {
            public CoreStarted()
                : base(Severity.Info)
            {
                AddParameter("core started");
            }
        }

        /// <summary>
        /// Both overloads print the message's string form, so messages submitted by the core appear
        /// on the console.
        /// </summary>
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
