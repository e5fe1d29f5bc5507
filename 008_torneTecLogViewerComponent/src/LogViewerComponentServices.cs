/*
 * COM-visible service that forwards message viewer calls to the current LogViewerComponent
 * instance. Each member checks the static Instance, so calls before construction or after
 * Disconnect do nothing, report the viewer as closed, or return null.
 */
using torneTec.Common.LogViewerComponent;
using torneTec.XDeskFrameLib2;
using System.Runtime.InteropServices;

namespace torneTec.LogViewerComponent
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LogViewerComponentServices : IDsLogViewerComponent
    {
        /// <summary>
        /// Internal, so only this assembly can create it; the component does so when registering
        /// the service.
        /// </summary>
        internal LogViewerComponentServices()
        {
        }

        public void ActivateMessageViewer()
        {
            LogViewerComponent.Instance?.ActivateMessageViewer();
        }

        public void ClearMessageViewer()
        {
            LogViewerComponent.Instance?.ClearBrowserMessages();
        }

        public bool IsMessageViewerClosed
        {
            get
            {
                return LogViewerComponent.Instance?.IsMessageViewerClosed ?? true;
            }
            set
            {
                if (LogViewerComponent.Instance != null) {
                    LogViewerComponent.Instance.IsMessageViewerClosed = value;
                }
            }
        }

        public object AutomationObject
        {
            get
            {
                return (LogViewerComponent.Instance as IXFLogViewerAccess)?.ToolAutomation;
            }
        }
    }
}
