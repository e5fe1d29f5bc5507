/*
 * Exposes one HTML document window to COM automation. Each interface member first asks the
 * STAInvoker whether a hand-off is required; if so, it passes in a delegate that re-enters the
 * same member. Otherwise it runs its private counterpart inside an AutomationFlag(true) scope. The
 * private members reach the window only through View, which throws once Detach has cleared the
 * reference.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.Common.Automation.Html;
using torneTec.Common.HtmlViewComponent;

namespace torneTec.HtmlViewComponent
{
    /// <summary>
    /// Represents an HTML view
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public class HtmlView : IHvHtmlView
    {
        /// <summary>
        /// Set by the owning window and cleared by Detach when that window is destroyed; COM
        /// clients may still hold this facade afterwards.
        /// </summary>
        IDsHtmlView view;
        private STAInvoker m_STAInvoker = new STAInvoker();

        internal HtmlView(IDsHtmlView view)
        {
            this.view = view;
        }

        internal void Detach()
        {
            view = null;
        }

        #region IHvHtmlView Members

        private string Url
        {
            get { return View.Url; }
            set { View.Url = value; }
        }

        /// <summary>
        /// Gets/sets URL of the HTML view
        /// </summary>
        /// <value>URL of the HTML view</value>
        string IHvHtmlView.Url
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate calls the interface member again, not the private property, so
                    // the hand-off check and flag scope also apply on the invoker's side.
                    STAInvoker.STACallWrapper<string> invocationDelegate = () => ((IHvHtmlView)this).Url;
                    return m_STAInvoker.Call(invocationDelegate);
                }
                // The flag is created before the call and disposed after it, including when View
                // throws.
                using (new AutomationFlag(true)) return Url;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> invocationDelegate = url => ((IHvHtmlView)this).Url = url;
                    m_STAInvoker.Call(invocationDelegate, value);
                    return;
                }
                using (new AutomationFlag(true)) Url = value;
            }
        }

        /// <summary>
        /// Every private member reads the window through here, so after Detach any call fails with
        /// the disconnected COMException instead of a NullReferenceException.
        /// </summary>
        private IDsHtmlView View
        {
            get
            {
                AutomationUtilities.EnsureAlive(view);
                return view;
            }
        }

        private void Refresh()
        {
            View.Refresh();
        }

        void IHvHtmlView.Refresh()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid invocationDelegate = () => ((IHvHtmlView)this).Refresh();
                m_STAInvoker.Call(invocationDelegate);
                return;
            }
            using (new AutomationFlag(true)) Refresh();
        }

        private void Activate()
        {
            View.Activate();
        }

        void IHvHtmlView.Activate()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid invocationDelegate = () => ((IHvHtmlView)this).Activate();
                m_STAInvoker.Call(invocationDelegate);
                return;
            }
            using (new AutomationFlag(true)) Activate();
        }

        private void Close()
        {
            View.Close();
        }

        void IHvHtmlView.Close()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid invocationDelegate = () => ((IHvHtmlView)this).Close();
                m_STAInvoker.Call(invocationDelegate);
                return;
            }
            using (new AutomationFlag(true)) Close();
        }

        #endregion
    }
}
