/*
 * Runs the HTML view component inside a real XDeskFrame with WinForms windows, so the X11Display
 * fixture makes sure an X display exists. The tests open pages through the frame and through the
 * automation views. They check the error message for an unreadable file, with a timer closing
 * dialogs meanwhile, and they check argument checks and the errors after a view is closed or the
 * frame is shut down. Each test calls Shutdown at its end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common.Automation.Html;
using torneTec.Common.FrameComponent;
using torneTec.Common.HtmlViewComponent;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.Common.MessageHandlerInterfaces;
using torneTec.Common.ServiceProvider;
using torneTec.XDeskFrameLib2;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// An X display for the WinForms windows: Xvfb is started when none is set. Mono keeps one X
    /// connection for the whole process, so the server lives until the test process exits.
    /// </summary>
    public sealed class X11Display : IDisposable
    {
        /// <summary>
        /// The field is static so that the ProcessExit handler can reach it, and it is set only
        /// when this class started the server.
        /// </summary>
        private static Process xvfb;

        public X11Display()
        {
            // Locking on the type lets only one fixture start a server, and a later one finds
            // DISPLAY already set.
            lock (typeof(X11Display))
            {
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                {
                    xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":87 -screen 0 1024x768x24") { UseShellExecute = false });
                    // wait until the display's socket is there (a loaded machine starts Xvfb slowly)
                    for (int wait = 0; wait < 100 && !System.IO.File.Exists("/tmp/.X11-unix/X87"); wait++)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    System.Threading.Thread.Sleep(300);
                    // DISPLAY is set only after the wait, so the windows connect to a running
                    // server.
                    Environment.SetEnvironmentVariable("DISPLAY", ":87");
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
                    {
                        if (!xvfb.HasExited)
                        {
                            xvfb.Kill();
                        }
                    };
                }
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// xUnit builds the X11Display fixture before the first test of this class runs.
    /// </summary>
    public class Part082Tests : IClassFixture<X11Display>
    {
        private sealed class Collector : IShowMessage
        {
            public readonly List<IMessage> Messages = new List<IMessage>();
            public void Show(IMessage msg) { Messages.Add(msg); }
            /// <summary>
            /// Only IMessage objects are collected, and anything else is dropped.
            /// </summary>
            public void Show(object obj) { }
        }

        private static XDeskFrame StartFrame(out IDsHtmlViewComponent service)
        {
            // The component is added before CreateUserInterface, and the service is then looked up
            // by GUID in a new ServiceProvider. The last test shows that this lookup returns null
            // after Shutdown.
            var frame = new XDeskFrame();
            frame.AddComponent(new torneTec.HtmlViewComponent.HtmlViewComponent());
            frame.CreateUserInterface();
            service = (IDsHtmlViewComponent)new ServiceProvider().GetService(typeof(IDsHtmlViewComponent).GUID);
            return frame;
        }

        private static string WritePage(string name)
        {
            // Every page goes under the temp folder's Part082 directory, with the same content,
            // and is overwritten on each run.
            string file = Path.Combine(Path.GetTempPath(), "Part082", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<html><head><title>t</title></head><body>x</body></html>");
            return file;
        }

        [Fact]
        public void OpensHtmlFilesAndUrlsAsDocumentsOfTheFrame()
        {
            IDsHtmlViewComponent service;
            XDeskFrame frame = StartFrame(out service);
            IDocumentType type = frame.DocumentTypes.Single();
            Assert.Equal(38108, type.Id);
            // "Page.HTM" is recommended, so the extension check ignores case. XML is optional, and
            // other names, including an empty one, are refused.
            Assert.Equal(FileOpenConfidence.Recommended, type.TestFileType("Page.HTM"));
            Assert.Equal(FileOpenConfidence.Optional, type.TestFileType("a.xml"));
            Assert.Equal(FileOpenConfidence.None, type.TestFileType("a.txt"));
            Assert.Equal(FileOpenConfidence.None, type.TestFileType(""));

            string page = WritePage("page.html");
            Assert.NotNull(frame.OpenDocument(page));
            var site = (XDeskFrame.DocumentWindowSite)frame.ActiveWindow;
            Assert.Equal("page.html", site.Caption);
            // The tooltip is the absolute file URI and the caption only the file name. Command
            // 34901 on the tab menu is executed below.
            Assert.Equal(new Uri(page).AbsoluteUri, site.Tooltip);
            Assert.Contains(site.TabMenu, c => c.Id == 34901);

            service.Views.Open(new Uri(WritePage("second.html")).AbsoluteUri);
            IHvHtmlViews views = ((IHvHtmlViewManagement)service.AutomationObject).Views;
            // Pages opened through the service's views and through the frame are counted in the
            // same automation collection.
            Assert.Equal(2, views.Count);
            Assert.True(frame.ExecuteCommand(34901));
            views.Item(0).Close();
            Assert.Equal(1, views.Count);
            frame.Shutdown();
        }

        [Fact]
        public void AFileThatCannotBeReadGivesCannotOpenHtmlFile()
        {
            IDsHtmlViewComponent service;
            XDeskFrame frame = StartFrame(out service);
            var collector = new Collector();
            MessageWrapper.InstallDisplay(collector);
            // Every 300 ms this closes any open form other than the frame, so a dialog cannot stop
            // OpenDocument from returning.
            var closer = new Timer { Interval = 300 };
            closer.Tick += (sender, args) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != frame.Form).ToArray())
                {
                    dialog.Close();
                }
            };
            closer.Start();
            try
            {
                // a name that is no absolute path has no absolute URI for the tab
                Assert.Null(frame.OpenDocument("missing.html"));
            }
            finally
            {
                // The timer is stopped and the collector removed even when the assertion fails, so
                // neither stays around for other tests.
                closer.Stop();
                MessageWrapper.RemoveDisplay(collector);
            }
            IMessage message = collector.Messages.Single(m => m.ModuleName == "HtmlViewComponent");
            // Code 1 is reported by HtmlViewComponent, and the file name is its first parameter.
            Assert.Equal(1, message.MessageCode);
            Assert.Equal("missing.html", message.Parameters[0]);
            frame.Shutdown();
        }

        [Fact]
        public void ScriptCallsCheckTheirArgumentsAndTheConnection()
        {
            IDsHtmlViewComponent service;
            XDeskFrame frame = StartFrame(out service);
            IHvHtmlViews views = ((IHvHtmlViewManagement)service.AutomationObject).Views;
            Assert.Equal(0, views.Count);
            // A null key, an index past the end and an unknown URL each throw a different
            // exception.
            Assert.Throws<ArgumentNullException>(() => views.Item(null));
            Assert.Throws<IndexOutOfRangeException>(() => views.Item(3));
            Assert.Throws<ArgumentOutOfRangeException>(() => views.Item("file:///no/such/page.html"));

            IHvHtmlView view = views.Open(new Uri(WritePage("third.html")).AbsoluteUri);
            Assert.Throws<ArgumentException>(() => view.Url = " ");
            // A blank URL gives ArgumentException and a relative one UriFormatException.
            Assert.Throws<UriFormatException>(() => view.Url = "relative/page.html");
            view.Close();
            // After Close, calls on the view fail with a COMException carrying this code.
            Assert.Equal(unchecked((int)0x80010108), Assert.Throws<COMException>(() => view.Refresh()).ErrorCode);

            frame.Shutdown();
            Assert.Null(new ServiceProvider().GetService(typeof(IDsHtmlViewComponent).GUID));
            // After Shutdown the service can no longer be found, and the views collection fails
            // with the same code.
            Assert.Equal(unchecked((int)0x80010108), Assert.Throws<COMException>(() => views.Open("file:///tmp/x.html")).ErrorCode);
        }
    }
}
