/*
 * Gives COM clients the single HTML view collection passed in at construction. Views returns it
 * using the same invoker hand-off and AutomationFlag(true) scope as the other automation classes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.Common.Automation.Html;

namespace torneTec.HtmlViewComponent
{
    /// <summary>
    /// Manages HTML views
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public class HtmlViewManagement : IHvHtmlViewManagement
    {
        readonly IHvHtmlViews views;
        private STAInvoker m_STAInvoker = new STAInvoker();

        internal HtmlViewManagement(IHvHtmlViews views)
        {
            this.views = views;
        }

        IHvHtmlViews Views
        {
            get { return views; }
        }

        IHvHtmlViews IHvHtmlViewManagement.Views
        {
            get
            {
                // When a hand-off is needed, the delegate re-reads Views through the interface, so
                // the collection comes back as the result of the invoker's call.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IHvHtmlViews> invocationDelegate = () => ((IHvHtmlViewManagement)this).Views;
                    return m_STAInvoker.Call(invocationDelegate);
                }
                using (new AutomationFlag(true)) return Views;
            }
        }
    }
}
