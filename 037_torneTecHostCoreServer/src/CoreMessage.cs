/*
 * Holds one message and a link to its parent context, forming a node of a tree whose inner nodes
 * are CoreMessageContext instances. Submit and GetMessages are virtual so derived nodes can
 * replace them; here Submit does nothing and GetMessages returns an empty list.
 */
using torneTec.Common.MessageHandler;
using System.Collections.Generic;

namespace torneTec.HostCoreServer
{
    /// <summary>
    /// Base of the context tree; the constructors store the given parent and message, which
    /// Parent and Message return.
    /// </summary>
    internal class CoreMessage
    {
        /// <summary>
        /// Stays null when the parent-only constructor is used, so Message then returns null.
        /// </summary>
        private BaseMessage message = null;
        private CoreMessageContext parent;
        internal CoreMessage(CoreMessageContext parent)
        {
            this.parent = parent;
        }

        internal CoreMessage(BaseMessage message, CoreMessageContext parent)
        {
            this.message = message;
            this.parent = parent;
        }

        internal CoreMessageContext Parent
        {
            get
            {
                return parent;
            }
        }

        internal virtual void Submit()
        {
        }

        /// <summary>
        /// A new list is built on every call, so callers can change it without affecting later
        /// calls.
        /// </summary>
        internal virtual IEnumerable<string> GetMessages()
        {
            return new List<string>();
        }

        protected BaseMessage Message
        {
            get 
            {
                return message;
            }
        }
    }
}
