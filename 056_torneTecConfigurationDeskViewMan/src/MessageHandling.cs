/*
 * Provides one shared instance that forwards labelled informational messages to a message-handling
 * service obtained from the factory under the name "View Manager". The instance is created on
 * first access of Instance, and its constructor fills the static service field that all three
 * SubmitMessage overloads then use.
 */
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.ConfigurationDesk.ViewManager
{
    public sealed class MessageHandling
    {
        private static MessageHandling s_MessageHandling = null;
        private static IMessageHandling s_Messages = null;
        private static object s_lockObject = new object();

        private MessageHandling()
        {
            s_Messages = MessageHandlingFactory.GetMessageHandlingInstance("View Manager");
        }

        public static MessageHandling Instance
        {
            get
            {
                if (s_MessageHandling == null)
                {
                    lock (s_lockObject)
                    {
                        s_MessageHandling = new MessageHandling();
                    }
                }

                return s_MessageHandling;
            }
        }

        /// <summary>Submits the message.</summary>
        /// <param name="label">The label.</param>
        public void SubmitMessage(string label)
        {
            // An empty argument array, not null, is passed when there are no named arguments.
            s_Messages.Info(label, new Pair<string, object>[0]);
        }

        public void SubmitMessage(string label, string msg)
        {
            // The message text travels as a single named argument keyed by the component name,
            // then goes through the array overload.
            Pair<string, object> messagePair = new Pair<string, object>(ViewManager.COMPONENTNAME, msg);
            SubmitMessage(label, new Pair<string, object>[] { messagePair });
        }

        public void SubmitMessage(string label, Pair<string, object>[] namedArgs)
        {
            s_Messages.Info(label, namedArgs);
        }
    }
}
