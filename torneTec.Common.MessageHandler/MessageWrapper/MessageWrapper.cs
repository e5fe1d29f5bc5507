using System;
using System.Collections.Generic;
using torneTec.Common.MessageHandlerInterfaces;

namespace torneTec.Common.MessageHandler.MessageWrapper
{
    /// <summary>
    /// Submits messages of one module to the message handler: every installed display
    /// (<see cref="IShowMessage"/>) gets each submitted message. Messages submitted while a context is
    /// open are nested under the context's message.
    /// </summary>
    public class MessageWrapper : IDisposable
    {
        private static readonly List<IShowMessage> displays = new List<IShowMessage>();
        [ThreadStatic] private static Stack<MessageContext> openContexts;

        public MessageWrapper()
        {
        }

        public MessageWrapper(int mainModuleNumber, int subModuleNumber, string moduleName)
        {
            Initialize(mainModuleNumber, subModuleNumber, moduleName);
        }

        public int MainModuleNumber { get; private set; }
        public int SubModuleNumber { get; private set; }
        public string ModuleName { get; private set; }

        public void Initialize(int mainModuleNumber, int subModuleNumber, string moduleName)
        {
            MainModuleNumber = mainModuleNumber;
            SubModuleNumber = subModuleNumber;
            ModuleName = moduleName;
        }

        /// <summary>Installs a display that receives every message submitted from now on.</summary>
        public static void InstallDisplay(IShowMessage display)
        {
            lock (displays)
            {
                displays.Add(display);
            }
        }

        public static void RemoveDisplay(IShowMessage display)
        {
            lock (displays)
            {
                displays.Remove(display);
            }
        }

        /// <summary>Submits the message to every installed display; the answer is that of the first
        /// display that can answer (<see cref="IAnswerMessage"/>), else <see cref="DialogResultCode.NONE"/>.</summary>
        public DialogResultCode Submit(BaseMessage message)
        {
            IMessage submitted = SubmitMessage(message);
            IShowMessage[] current;
            lock (displays)
            {
                current = displays.ToArray();
            }
            foreach (IShowMessage display in current)
            {
                IAnswerMessage answering = display as IAnswerMessage;
                if (answering != null)
                {
                    return answering.Answer(submitted);
                }
            }
            return DialogResultCode.NONE;
        }

        /// <summary>Submits the message to every installed display and returns it.</summary>
        internal IMessage SubmitMessage(BaseMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (message.ModuleName == null)
            {
                message.ModuleName = ModuleName;
            }
            if (openContexts != null && openContexts.Count > 0)
            {
                openContexts.Peek().Add(message);
            }
            IShowMessage[] current;
            lock (displays)
            {
                current = displays.ToArray();
            }
            foreach (IShowMessage display in current)
            {
                display.Show(message);
            }
            return message;
        }

        /// <summary>Opens a context: the message is submitted and the messages submitted until the
        /// context is disposed are nested under it.</summary>
        public MessageContext CreateContext(BaseMessage message)
        {
            MessageContext context = new MessageContext(SubmitMessage(message));
            if (openContexts == null)
            {
                openContexts = new Stack<MessageContext>();
            }
            openContexts.Push(context);
            return context;
        }

        internal static void CloseContext(MessageContext context)
        {
            if (openContexts != null && openContexts.Count > 0 && openContexts.Peek() == context)
            {
                openContexts.Pop();
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>An open message context; the messages submitted inside it are its sub messages.</summary>
    public class MessageContext : IDisposable
    {
        private readonly List<IMessage> subMessages = new List<IMessage>();

        internal MessageContext(IMessage contextMessage)
        {
            ContextMessage = contextMessage;
        }

        public IMessage ContextMessage { get; private set; }
        public IList<IMessage> SubMessages { get { return subMessages; } }

        internal void Add(IMessage message)
        {
            subMessages.Add(message);
        }

        public void Dispose()
        {
            MessageWrapper.CloseContext(this);
        }
    }

    /// <summary>An exception that carries a message of the message handler.</summary>
    [Serializable]
    public class MessageException : Exception
    {
        public MessageException(BaseMessage message)
            : base(message.GetMessageText())
        {
            BaseMessage = message;
        }

        /// <summary>The message that this exception carries.</summary>
        public BaseMessage BaseMessage { get; private set; }
    }
}
