/*
 * Lazily creates one message wrapper for this module, tagged with the module numbers and name, and
 * hands it to the exporter for submitting path and file-name error messages.
 */
using torneTec.Common.MessageHandler.MessageWrapper;

namespace torneTec.HostCoreServer.CoreFileExport
{
    internal class MessageMgr
    {
        private static MessageMgr myMessageMgr = null;
        private static MessageWrapper myMessageWrapper = null;

        // CoreServer.CoreFileExport
        // ==> main module number = 211
        // submodule number = 21
        private const int mainModuleNo = 211;
        private const int subModuleNo = 21;
        private const string moduleName = @"CoreFileExport";

        /// <summary>
        /// The constructor stores the new wrapper in the static field, so the wrapper exists
        /// exactly when myMessageMgr is set.
        /// </summary>
        private MessageMgr()
        {
            myMessageWrapper = new MessageWrapper(MessageMgr.mainModuleNo,
                                MessageMgr.subModuleNo, MessageMgr.moduleName);
        }

        /// <summary>
        /// The first access creates the manager and its wrapper. Later accesses return the same
        /// wrapper.
        /// </summary>
        internal static MessageWrapper MessageWrapperInstance
        {
            get
            {
                if (myMessageMgr == null)
                {
                    myMessageMgr = new MessageMgr();
                }
                return MessageMgr.myMessageWrapper;
            }
        }
    }
}
