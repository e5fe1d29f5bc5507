using System;

namespace torneTec.Common.Help.HelpAbsLayerHelper.Logging
{
    /// <summary>
    /// Logger of the help abstraction layer.
    /// </summary>
    public interface ILogger
    {
        void Log(string message, MessageType messageType);

        void Log(Exception exception, MessageType messageType = MessageType.Error);
    }

    public enum MessageType
    {
        Info,
        Warning,
        Error
    }
}
