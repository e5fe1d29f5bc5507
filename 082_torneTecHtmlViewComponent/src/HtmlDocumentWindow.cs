/*
 * Hosts one HTML document in a frame document window by extending the WinForms browser control.
 * The frame first calls SetSite, which stores the site, binds the close, copy and refresh commands
 * and hooks the site's Destroying event. Navigation, caption updates and command handling all go
 * through that stored site afterwards. The HtmlView built in the constructor is this window's
 * COM-facing facade, and the callback passed in lets the owning collection drop the window once
 * its site destroys it.
 */
using System;
using System.IO;
using System.Windows.Forms;

using torneTec.Common.FrameComponent;
using torneTec.Common.HtmlViewComponent;
using torneTec.HtmlViewComponent.Messages;
using torneTec.HtmlViewComponent.Properties;

namespace torneTec.HtmlViewComponent
{
    class HtmlDocumentWindow : WebBrowser, IDocumentWindow, IWindow, IDsHtmlView
    {
        /// <summary>
        /// The callback runs from OnDestroying after the facade has been detached; HtmlViews passes
        /// its list-removal method here.
        /// </summary>
        internal HtmlDocumentWindow(Action<HtmlDocumentWindow> destryoing)
        {
            Destroying = destryoing;
            automationFacade = new HtmlView(this);
        }

        internal HtmlView AutomationFacade
        {
            get { return automationFacade; }
        }

        /// <summary>
        /// Blank and non-absolute URLs are rejected with ArgumentException; a string the Uri
        /// constructor cannot parse throws UriFormatException from that constructor instead.
        /// </summary>
        internal void SetUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentException(Resources.UrlVoidArgumentError);

            var uri = new Uri(url);
            if (!uri.IsAbsoluteUri)
                throw new ArgumentException(Resources.UrlNotAbsoluteArgumentError);

            // A navigation failure is reported to the component's message list and then rethrown,
            // so automation callers still see the exception.
            try { Navigate(uri); }
            catch (Exception ex)
            {
                HtmlViewComponent.SubmitMessage(
                    new CannotOpenUrl(uri.AbsoluteUri, ex.Message));
                throw;
            }
        }

        Action<HtmlDocumentWindow> Destroying { get; set; }

        void OnDocumentCloseExecuted(object sender, EventArgs eventArgs)
        {
            WindowSite.DestroyWindow();
        }

        void OnEditCopyExecuted(object sender, EventArgs eventArgs)
        {
            var document = Document;
            if (document != null)
                document.ExecCommand("Copy", false, null);
        }

        void OnRefreshDocumentExecuted(object sender, EventArgs eventArgs)
        {
            Refresh();
        }

        static readonly IntPtr VkF1 = new IntPtr(0x70);
        const Int32 WmKeyDown = 0x0100;

        /// <summary>
        /// Plain F1 opens this view's help topic and returns true, so the browser never sees the
        /// key; F1 with Shift, Ctrl or Alt goes on to the browser's own handling.
        /// </summary>
        public override bool PreProcessMessage(ref Message m)
        {
            if ((m.Msg == WmKeyDown) && (m.WParam == VkF1) &&
                (ModifierKeys == Keys.None))
            {
                HtmlViewComponent.OpenContextHelp(Id.HelpTopic.HtmlViewHelp);
                return true;
            }
            return base.PreProcessMessage(ref m);
        }

        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            base.OnDocumentCompleted(e);

            // The site is null until SetSite runs, so a document that completes before then leaves
            // the caption and tooltip untouched.
            if (WindowSite != null)
            {
                var title = DocumentTitle;
                var url = (Url == null) ? null : Url.AbsoluteUri;
                if (string.IsNullOrWhiteSpace(title))
                    title = url;

                if (!string.IsNullOrWhiteSpace(title))
                    WindowSite.Caption = title;

                if (!string.IsNullOrWhiteSpace(url))
                    WindowSite.WorkbookTab.Tooltip = url;
            }
        }

        FrameCommandBindings IWindow.Commands
        {
            get { return commands; }
        }

        IKeyboardContext IWindow.KeyboardContext
        {
            get { return keyboardContext; }
        }

        /// <summary>
        /// Must run before ReadDocumentFile, Close or the document-close command, because they use
        /// WindowSite without a null check; Command.DefineCommands must also have run, since the
        /// refresh binding and menu entry use Command.RefreshDocument.
        /// </summary>
        void IDocumentWindow.SetSite(IDocumentWindowSite site)
        {
            WindowSite = site;
            keyboardContext = site.CreateKeyboardContext("HtmlDocument");
            site.Caption = Resources.DefaultHtmlDocumentCaption;
            site.HelpID = Id.HelpTopic.HtmlViewHelp;

            var command = new FrameCommandBinding(site.PredefinedCommands.DocumentClose);
            command.Executed += OnDocumentCloseExecuted;
            commands.Add(command);

            command = new FrameCommandBinding(site.PredefinedCommands.EditCopy);
            command.Executed += OnEditCopyExecuted;
            commands.Add(command);

            command = new FrameCommandBinding(Command.RefreshDocument);
            command.Executed += OnRefreshDocumentExecuted;
            commands.Add(command);

            site.WorkbookTab.MenuItems.AddCommand(Command.RefreshDocument, true);
            site.Destroying += OnDestroying;
        }

        /// <summary>
        /// Runs whenever the site raises Destroying, including after DestroyWindow from the close
        /// command or IDsHtmlView.Close. Afterwards the facade throws COMException and the
        /// collection no longer lists this window.
        /// </summary>
        void OnDestroying(object sender, EventArgs eventArgs)
        {
            // the document window instance may still live but must not carry a view object reference
            AutomationFacade.Detach();

            var destroying = Destroying;
            if (destroying != null)
                destroying.Invoke(this);
        }

        bool IDocumentWindow.ReadDocumentFile(string fileName)
        {
            var result = false;
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                try
                {
                    WindowSite.Caption = new FileInfo(fileName).Name;

                    var documentUri = new Uri(fileName, UriKind.RelativeOrAbsolute);
                    WindowSite.WorkbookTab.Tooltip = documentUri.AbsoluteUri;
                    Navigate(documentUri);

                    result = true;
                }
                catch (Exception ex)
                {
                    // Any failure, including a relative name whose Uri has no AbsoluteUri, is
                    // reported as a message and returns false rather than propagating; a blank
                    // name returns false with no message.
                    HtmlViewComponent.SubmitMessage(new CannotOpenHtmlFile(fileName, ex.Message));
                }
            }
            return result;
        }

        bool IDocumentWindow.SaveChanges(SaveBehavior saveBehavior)
        {
            return true;
        }

        void IDsHtmlView.Activate()
        {
            if (WindowSite != null)
                WindowSite.Activate();
        }

        void IDsHtmlView.Close()
        {
            OnDocumentCloseExecuted(this, EventArgs.Empty);
        }

        string IDsHtmlView.Url
        {
            // A view with no URL reports an empty string rather than null; setting the URL goes
            // through SetUrl's validation and navigation.
            get { return (Url == null) ? string.Empty : Url.AbsoluteUri; }
            set { SetUrl(value); }
        }

        private IDocumentWindowSite WindowSite { get; set; }

        readonly FrameCommandBindings commands = new FrameCommandBindings();
        readonly HtmlView automationFacade;
        IKeyboardContext keyboardContext;
    }
}
