using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem.Messages
{
    /// <summary>Severity of a HW-system message.</summary>
    public enum Severity
    {
        Info = 0,
        Warning = 1,
        Error = 2,
        /// <summary>An alive (informational) diagnosis message of a module.</summary>
        Alive = 3,
    }

    /// <summary>How a HW-system message is shown: its error code and description, plus additional text or a solution.</summary>
    public enum DialogFormat
    {
        ErrorCodeDescription = 0,
        ErrorCodeDescriptionAdditional = 1,
        ErrorCodeDescriptionSolution = 2,
    }

    /// <summary>
    /// Base of the HW-system messages: identified by module numbers and code, with a severity, a
    /// dialog format and the parameters of its text.
    /// </summary>
    [Serializable]
    public abstract class BaseMessage
    {
        private readonly List<object> parameters = new List<object>();

        protected BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public Severity Severity { get; set; }
        public DialogFormat DialogFormat { get; set; }
        public IList<object> Parameters { get { return parameters; } }

        public void AddParameter(object parameter)
        {
            parameters.Add(parameter);
        }
    }

    /// <summary>Takes the HW-system messages.</summary>
    public interface IMessageManager
    {
        void Submit(BaseMessage message);
    }

    /// <summary>
    /// Holds the message manager of the HW system; by default it submits every message to the
    /// common message handler of the message's module.
    /// </summary>
    public static class MessageFactory
    {
        private static IMessageManager messageManager = new DefaultMessageManager();

        public static IMessageManager MessageManager
        {
            get { return messageManager; }
            set { messageManager = value; }
        }

        private sealed class DefaultMessageManager : IMessageManager
        {
            public void Submit(BaseMessage message)
            {
                torneTec.Common.MessageHandler.MessageHandlerFactory
                    .CreateMessageHandler(message.MainModuleNumber, message.SubModuleNumber, message.ModuleName)
                    .SubmitMessage(DefaultBaseMessage.Convert(message));
            }
        }
    }

    /// <summary>A HW-system message as a message of the common message handler.</summary>
    [Serializable]
    public class DefaultBaseMessage : torneTec.Common.MessageHandler.BaseMessage
    {
        private DefaultBaseMessage(torneTec.Common.MessageHandler.Severity severity)
            : base(severity)
        {
        }

        public static DefaultBaseMessage Convert(BaseMessage message)
        {
            var converted = new DefaultBaseMessage(message.Severity == torneTec.HostCoreServer.HWSystem.Messages.Severity.Error ? torneTec.Common.MessageHandler.Severity.Error
                : message.Severity == torneTec.HostCoreServer.HWSystem.Messages.Severity.Warning ? torneTec.Common.MessageHandler.Severity.Warning
                : torneTec.Common.MessageHandler.Severity.Info);
            converted.ModuleName = message.ModuleName;
            converted.MainModuleNumber = message.MainModuleNumber;
            converted.SubModuleNumber = message.SubModuleNumber;
            converted.MessageCode = message.MessageCode;
            converted.DialogFormat = torneTec.Common.MessageHandler.DialogFormat.OK;
            foreach (object parameter in message.Parameters)
            {
                converted.AddParameter(parameter);
            }
            return converted;
        }
    }
}
