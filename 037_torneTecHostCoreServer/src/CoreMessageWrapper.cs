/*
 * Hands out message contexts that all hang from one static root context, built with no parent and
 * no message and shared by every wrapper instance. CreateContext() returns that root itself, so
 * repeated calls yield the same object, while CreateContext(message) builds a new context whose
 * parent is that root.
 */
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageResourceHandler;
using torneTec.HostCoreServer.SystemConfiguration;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
    public class CoreMessageWrapper
    {
        private static ITextResourceContainer resourceContainer;
        /// <summary>
        /// Static, so it is created once when the class is first used, and it is never reassigned
        /// here.
        /// </summary>
        private static CoreMessageContext currentContext = new CoreMessageContext(null);

        /// <summary>
        /// Without a message this is the shared root; with one, a new context for that message
        /// below the root.
        /// </summary>
        public ICoreMessageContext CreateContext()
        {
            return currentContext;
        }

        public ICoreMessageContext CreateContext(BaseMessage message)
        {
            return new CoreMessageContext(message, currentContext);
        }

        public void AddMessage(BaseMessage message)
        {
        }

        public void Submit()
        {
        }

        public void SubmitInContext(BaseMessage message)
        {
        }

        public IEnumerable<string> GetMessages()
        {
            return new List<string>();
        }

        internal static void ContextDisposed(CoreMessageContext context)
        {
        }

        private static void InitResourceContainer()
        {
        }

        internal static string GetMessageText(BaseMessage message)
        {
            // Always yields an empty string, whatever message is passed.
            return string.Empty;
        }
    }
}
