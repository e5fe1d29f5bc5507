/*
 * Inner node of the message tree: being a CoreMessage itself, it can sit below another context
 * through the parent given to its constructors. Built with only a parent, it carries no message,
 * as the shared root in CoreMessageWrapper does.
 */
using System;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer.SystemConfiguration;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
    internal class CoreMessageContext : CoreMessage, ICoreMessageContext, IDisposable
    {
        private List<CoreMessage> subMessages = new List<CoreMessage>();
        
        internal CoreMessageContext(CoreMessageContext parent)
            : base(parent)
        {
        }

        internal CoreMessageContext(BaseMessage message, CoreMessageContext parent)
            : base(message, parent)
        {
        }

        internal void AddSubMessage(CoreMessage message)
        {
        }

        internal override void Submit()
        {
        }

        private void SubmitSubMessages()
        {
        }

        /// <summary>
        /// Returns a new empty list on each call, like the base implementation.
        /// </summary>
        internal override IEnumerable<string> GetMessages()
        {
            return new List<string>();
        }

        public void Dispose()
        {
        }
    }
}
