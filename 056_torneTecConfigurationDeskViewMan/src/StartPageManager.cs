/*
 * Keeps at most one start page document open in the frame. Initialize must run first: it registers
 * the document type, whose window factory builds a StartPageWindow. ShowStartPage activates the
 * open window, or asks the document type for a new one if none is open. CloseStartPage destroys
 * the open window. Whether the page is open is judged by the window's Site, which the Destroying
 * handler clears.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using torneTec.Common.FrameComponent;

namespace torneTec.ConfigurationDesk.ViewManager
{
    /// <summary>Shows the start page as a document of the frame (one at a time) and closes it.</summary>
    internal static class StartPageManager
    {
        private static IDocumentType documentType;
        private static StartPageWindow window;

        /// <summary>Creates the start page's document type.</summary>
        internal static void Initialize(CreateUserInterfaceEventArgs e)
        {
            documentType = e.CreateDocumentType(DocumentTypeID.StartPage);
            documentType.UnsavedDocumentTitle = FrameUIElementsResources.ShowStartPageCommandCaption;
            // The frame may not create or open this type itself, only close it; the document is
            // made only through ShowStartPage.
            documentType.CanBeCreated = false;
            documentType.CanBeOpened = false;
            documentType.CanBeClosed = true;
            documentType.CreateDocumentWindow = () => new StartPageWindow();
        }

        /// <summary>Shows the start page, creating it when it is not open; nothing before Initialize.</summary>
        internal static void ShowStartPage()
        {
            // Site is null once the window was destroyed, so a closed page leads to a new document
            // instead of activating a dead window.
            if (window != null && window.Site != null)
            {
                window.Site.Activate();
            }
            else if (documentType != null)
            {
                // If NewDocument does not return a StartPageWindow, window is null and the next
                // call tries to create it again.
                window = documentType.NewDocument() as StartPageWindow;
            }
        }

        internal static void CloseStartPage()
        {
            if (window != null && window.Site != null)
            {
                window.Site.DestroyWindow();
            }
        }

        /// <summary>The document window that hosts the start page view.</summary>
        private sealed class StartPageWindow : UserControl, IDocumentWindow
        {
            /// <summary>
            /// Hides UserControl.Site, the component-model site, with the frame's document site.
            /// </summary>
            internal new IDocumentWindowSite Site { get; private set; }
            public FrameCommandBindings Commands { get; } = new FrameCommandBindings();
            public IKeyboardContext KeyboardContext { get; private set; }

            public void SetSite(IDocumentWindowSite site)
            {
                Site = site;
                site.HelpID = CommandID.ShowStartPage;
                // Clearing Site here is how ShowStartPage and CloseStartPage know the page was
                // closed.
                site.Destroying += (sender, e) => Site = null;
                KeyboardContext = site.CreateKeyboardContext("StartPage");
                // The shared StartPageView.Instance is hosted in a WinForms ElementHost that fills
                // the window.
                Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = StartPageView.Instance });
            }

            public bool ReadDocumentFile(string fileName)
            {
                // There is no file behind the start page, so reading one always fails.
                return false;
            }

            public bool SaveChanges(SaveBehavior saveBehavior)
            {
                // There is no content to save, so this reports success.
                return true;
            }
        }
    }
}
