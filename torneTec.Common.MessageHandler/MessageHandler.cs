using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using torneTec.Common.MessageHandlerInterfaces;

namespace torneTec.Common.MessageHandler
{
    /// <summary>Which messages a message handler reports through MessagesSubmitted.</summary>
    public enum MessageHandlerScope
    {
        /// <summary>Only the messages submitted through the handler itself.</summary>
        OwnModule = 0,
        /// <summary>Every message submitted in the process, by any module.</summary>
        AnyAssembly = 1,
    }

    /// <summary>Submits the messages of one module and shows them to the user.</summary>
    public interface IMessageHandler
    {
        /// <summary>
        /// Raised with the messages submitted since the last time, on the synchronization context
        /// of the thread that created the handler (at once where that thread had none).
        /// </summary>
        event Action<IReadOnlyList<IMessage>> MessagesSubmitted;

        /// <summary>Submits the message to every display; the additional parameters and the
        /// exception's text are added to the message's parameters.</summary>
        IMessage SubmitMessage(BaseMessage message, string[] additionalParameters = null, Exception exception = null);

        /// <summary>Submits a message of this module given by its code, severity, format and
        /// parameters, below the parent message (null: none); the exception's text is added.</summary>
        IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, IList<object> parameters, IMessage parentMessage, Exception exception);

        /// <summary>Shows the message (and its sub messages) in a dialog owned by the window.</summary>
        void DisplayMessages(IntPtr ownerWindow, IMessage message, IEnumerable<IMessage> subMessages, string title);
    }

    /// <summary>Creates the message handlers of the modules.</summary>
    public static class MessageHandlerFactory
    {
        public static IMessageHandler CreateMessageHandler(int mainModuleNumber, int subModuleNumber, string moduleName)
        {
            return new MessageHandler(MessageHandlerScope.OwnModule, mainModuleNumber, subModuleNumber, moduleName);
        }

        public static IMessageHandler CreateMessageHandler(MessageHandlerScope scope, int mainModuleNumber, string moduleName)
        {
            return new MessageHandler(scope, mainModuleNumber, 0, moduleName);
        }

        public static IMessageHandler CreateMessageHandler(MessageHandlerType type, AppId appId, string moduleName)
        {
            return CreateMessageHandler((MessageHandlerScope)type, (int)appId, moduleName);
        }
    }

    /// <summary>
    /// Submits through a <see cref="MessageWrapper.MessageWrapper"/>; a handler of scope AnyAssembly
    /// is itself an installed display and so sees every message submitted in the process.
    /// </summary>
    internal sealed class MessageHandler : IMessageHandler, IShowMessage
    {
        private readonly MessageWrapper.MessageWrapper wrapper;
        private readonly MessageHandlerScope scope;
        private readonly SynchronizationContext context;
        private readonly List<IMessage> pending = new List<IMessage>();

        internal MessageHandler(MessageHandlerScope scope, int mainModuleNumber, int subModuleNumber, string moduleName)
        {
            wrapper = new MessageWrapper.MessageWrapper(mainModuleNumber, subModuleNumber, moduleName);
            this.scope = scope;
            context = SynchronizationContext.Current;
            if (scope == MessageHandlerScope.AnyAssembly)
            {
                MessageWrapper.MessageWrapper.InstallDisplay(this);
            }
        }

        public event Action<IReadOnlyList<IMessage>> MessagesSubmitted;

        public IMessage SubmitMessage(BaseMessage message, string[] additionalParameters = null, Exception exception = null)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            foreach (string parameter in additionalParameters ?? new string[0])
            {
                message.AddParameter(parameter);
            }
            if (exception != null)
            {
                message.AddParameter(exception.Message);
            }
            IMessage submitted = wrapper.SubmitMessage(message);
            if (scope != MessageHandlerScope.AnyAssembly)
            {
                Deliver(submitted);
            }
            return submitted;
        }

        public IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, IList<object> parameters, IMessage parentMessage, Exception exception)
        {
            var message = new ChildMessage(severity)
            {
                MainModuleNumber = wrapper.MainModuleNumber,
                SubModuleNumber = wrapper.SubModuleNumber,
                MessageCode = messageCode,
                DialogFormat = dialogFormat,
                Parent = parentMessage,
            };
            foreach (object parameter in parameters ?? new object[0])
            {
                message.AddParameter(parameter);
            }
            return SubmitMessage(message, null, exception);
        }

        public void DisplayMessages(IntPtr ownerWindow, IMessage message, IEnumerable<IMessage> subMessages, string title)
        {
            string text = string.Join(Environment.NewLine, new[] { message }.Concat(subMessages ?? new IMessage[0]).Select(m => m.GetMessageText()));
            MessageBoxIcon icon = message.Severity >= Severity.Error ? MessageBoxIcon.Error
                : message.Severity == Severity.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
            IWin32Window owner = ownerWindow == IntPtr.Zero ? null : new OwnerWindow(ownerWindow);
            MessageBox.Show(owner, text, title, MessageBoxButtons.OK, icon);
        }

        /// <summary>Called by the message wrapper for every message submitted in the process.</summary>
        public void Show(IMessage msg)
        {
            Deliver(msg);
        }

        public void Show(object obj)
        {
            IMessage message = obj as IMessage;
            if (message != null)
            {
                Deliver(message);
            }
        }

        /// <summary>Collects the message; the first one of a batch posts the flush to the context.</summary>
        private void Deliver(IMessage message)
        {
            lock (pending)
            {
                pending.Add(message);
                if (pending.Count > 1)
                {
                    return;
                }
            }
            if (context == null)
            {
                Flush(null);
            }
            else
            {
                context.Post(Flush, null);
            }
        }

        private void Flush(object state)
        {
            IMessage[] batch;
            lock (pending)
            {
                batch = pending.ToArray();
                pending.Clear();
            }
            MessagesSubmitted?.Invoke(batch);
        }

        /// <summary>Stops reporting the messages of other modules.</summary>
        internal void Detach()
        {
            MessageWrapper.MessageWrapper.RemoveDisplay(this);
        }

        private sealed class OwnerWindow : IWin32Window
        {
            internal OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }

        /// <summary>A message given by its code rather than by a message class.</summary>
        private sealed class ChildMessage : BaseMessage
        {
            internal ChildMessage(Severity severity)
                : base(severity)
            {
            }

            internal IMessage Parent { get; set; }
        }
    }
}
