/*
 * Keeps the list of open HTML document windows and exposes it to COM automation through
 * IHvHtmlViews and internally through IDsHtmlViews. Windows are created through HtmlViewComponent,
 * register here via CreateDocumentWindow and remove themselves through the destroying callback
 * when their site is destroyed. COM members follow the invoker hand-off and AutomationFlag(true)
 * pattern and return each window's HtmlView facade. The IDsHtmlViews members return the windows
 * themselves, without that pattern. Lookups by URL compare parsed Uri values, so a string that
 * does not parse never matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.Common.Automation.Html;
using torneTec.Common.HtmlViewComponent;
using torneTec.HtmlViewComponent.Properties;

namespace torneTec.HtmlViewComponent
{
    /// <summary>
    /// Represents the HTML view collection
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public class HtmlViews : IHvHtmlViews, IDsHtmlViews
    {
        private STAInvoker m_STAInvoker = new STAInvoker();

        internal HtmlViews()
        { }

        internal HtmlDocumentWindow TryGetDocumentWindow(Uri url)
        {
            HtmlDocumentWindow documentWindow = null;
            if (url != null)
            {
                documentWindow = documentWindows.FirstOrDefault(
                    doc => (doc.Url != null) && Equals(doc.Url, url));
            }
            return documentWindow;
        }

        /// <summary>
        /// Each window gets OnDocumentWindowDestroying as its callback, so the list entry added
        /// here is dropped when that window's site is destroyed.
        /// </summary>
        internal HtmlDocumentWindow CreateDocumentWindow()
        {
            var newDocumentWindow = new HtmlDocumentWindow(OnDocumentWindowDestroying);
            documentWindows.Add(newDocumentWindow);
            return newDocumentWindow;
        }

        void OnDocumentWindowDestroying(HtmlDocumentWindow documentWindow)
        {
            documentWindows.Remove(documentWindow);
        }

        /// <summary>
        /// Returns null without navigating when the component creates no window; otherwise SetUrl's
        /// ArgumentException or navigation error passes to the caller.
        /// </summary>
        private HtmlDocumentWindow OpenDocumentWindow(string url)
        {
            var documentWindow = HtmlViewComponent.CreateHtmlDocumentWindow();
            if (documentWindow != null)
                documentWindow.SetUrl(url);
            return documentWindow;
        }

        #region IHvHtmlViews Members

        /// <summary>
        /// Gets the number of HTML views currently managed in your project
        /// </summary>
        /// <value>Number of HTML views</value>
        int IHvHtmlViews.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> invocationDelegate = () => ((IHvHtmlViews)this).Count;
                    return m_STAInvoker.Call(invocationDelegate);
                }
                using (new AutomationFlag(true)) return Count;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.IEnumerator"/> that can be
        /// used to iterate through the collection.
        /// </returns>
        /// <remarks>
        /// Enables the iteration of the collection by using the "For Each" notation.
        /// </remarks>
        IEnumerator IHvHtmlViews.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> invocationDelegate = () => ((IHvHtmlViews)this).GetEnumerator();
                return m_STAInvoker.Call(invocationDelegate);
            }
            using (new AutomationFlag(true)) return GetEnumerator();
        }

        /// <summary>
        /// Gets the HTML view by URL or by index
        /// </summary>
        /// <param name="Index">Url or index of the HTML view</param>
        /// <returns><see cref="HtmlView"/> instance</returns>
        IHvHtmlView IHvHtmlViews.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IHvHtmlView, object> invocationDelegate = index => ((IHvHtmlViews)this).Item(index);
                return m_STAInvoker.Call(invocationDelegate, Index);
            }
            using (new AutomationFlag(true)) return Item(Index);
        }

        bool IHvHtmlViews.Contains(string Url)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> invocationDelegate = url => ((IHvHtmlViews)this).Contains(url);
                return m_STAInvoker.Call(invocationDelegate, Url);
            }
            using (new AutomationFlag(true)) return Contains(Url);
        }

        /// <summary>
        /// Opens an existing html page in the project
        /// </summary>
        /// <param name="Url">Relative or absolute path to an HTML view</param>
        /// <returns>New <see cref="HtmlView"/> instance</returns>
        IHvHtmlView IHvHtmlViews.Open(string Url)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IHvHtmlView, string> invocationDelegate = url => ((IHvHtmlViews)this).Open(url);
                return m_STAInvoker.Call(invocationDelegate, Url);
            }
            using (new AutomationFlag(true)) return Open(Url);
        }

        IHvHtmlView IHvHtmlViews.New()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IHvHtmlView> invocationDelegate = () => ((IHvHtmlViews)this).New();
                return m_STAInvoker.Call(invocationDelegate);
            }
            using (new AutomationFlag(true)) return New();
        }

        #endregion

        /// <summary>
        /// Returns null for blank or unparsable strings; a relative string such as page.html fails
        /// to parse here, so Contains and Item treat it as unknown.
        /// </summary>
        private static Uri TryCreateUri(string url)
        {
            Uri uri = null;
            if (!string.IsNullOrWhiteSpace(url))
            {
                try { uri = new Uri(url); }
                catch (UriFormatException)
                { }
            }
            return uri;
        }


        /// <summary>
        /// Gets the number of HTML views currently managed in your project.
        /// </summary>
        /// <value>Number of HTML views.</value>
        public int Count { get { return documentWindows.Count; } }

        /// <summary>
        /// Copies the facades into an array first, so windows opened or closed during a For Each
        /// loop do not change the running enumeration.
        /// </summary>
        IEnumerator GetEnumerator()
        {
            return
                documentWindows.Select(doc => doc.AutomationFacade).ToArray()
                .GetEnumerator();
        }

        /// <summary>
        /// A string index is looked up as a URL, and an unknown URL throws
        /// ArgumentOutOfRangeException; any other value is converted to a zero-based position.
        /// </summary>
        private IHvHtmlView Item(object index)
        {
            if (index == null)
                throw new ArgumentNullException(Resources.IndexNullArgumentError);

            HtmlDocumentWindow documentWindow = null;

            var url = index as string;
            if (url != null)
            {
                documentWindow = TryGetDocumentWindow(TryCreateUri(url));
                if (documentWindow == null)
                    throw new ArgumentOutOfRangeException();
            }
            else
            {
                // With two windows, index 2 makes the list throw ArgumentOutOfRangeException,
                // which is rethrown as IndexOutOfRangeException; a value Convert.ToInt32 rejects
                // or overflows on becomes ArgumentException. Fractional values are rounded first,
                // e.g. 1.5 selects position 2. The specific catch must stay ahead of the general
                // one.
                try { documentWindow = documentWindows[Convert.ToInt32(index)]; }
                catch (ArgumentOutOfRangeException) { throw new IndexOutOfRangeException(); }
                catch (Exception) { throw new ArgumentException(Resources.InvalidIndexTypeArgumentError); }
            }
            return documentWindow.AutomationFacade;
        }

        private bool Contains(string url)
        {
            return TryGetDocumentWindow(TryCreateUri(url)) != null;
        }

        /// <summary>
        /// Unlike the COM Item, this takes only a position, returns the window itself and lets the
        /// list's ArgumentOutOfRangeException through.
        /// </summary>
        IDsHtmlView IDsHtmlViews.Item(int index)
        {
            return documentWindows[index];
        }

        IDsHtmlView IDsHtmlViews.Open(string url)
        {
            return OpenDocumentWindow(url);
        }

        /// <summary>
        /// Returns whatever the component creates, without the EnsureAlive check that the COM New
        /// performs.
        /// </summary>
        IDsHtmlView IDsHtmlViews.New()
        {
            return HtmlViewComponent.CreateHtmlDocumentWindow();
        }

        /// <summary>
        /// HtmlViewComponent.EnsureAlive is checked before any window is created, unlike on the
        /// IDsHtmlViews path.
        /// </summary>
        private IHvHtmlView Open(string url)
        {
            HtmlViewComponent.EnsureAlive();
            return OpenDocumentWindow(url).AutomationFacade;
        }

        private IHvHtmlView New()
        {
            HtmlViewComponent.EnsureAlive();
            return HtmlViewComponent.CreateHtmlDocumentWindow().AutomationFacade;
        }

        /// <summary>
        /// Holds windows in creation order, which sets the integer positions Item accepts; entries
        /// are added only by CreateDocumentWindow and removed only by the destroying callback.
        /// </summary>
        private readonly List<HtmlDocumentWindow> documentWindows =
            new List<HtmlDocumentWindow>();
    }
}
