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
        /// One shared root context for the whole process, created with no parent.
        /// </summary>
        private static CoreMessageContext currentContext = new CoreMessageContext(null);

        /// <summary>
        /// Both overloads return the same shared root; the message argument is ignored.
        /// </summary>
        public ICoreMessageContext CreateContext()
        {
            return currentContext;
        }

        public ICoreMessageContext CreateContext(BaseMessage message)
        {
            return currentContext;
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

        /// <summary>
        /// Always an empty list here.
        /// </summary>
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
            // Returns an empty string here; MessageTranslator holds the working lookup.
            return string.Empty;
        }
    }
}
