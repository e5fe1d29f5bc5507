using torneTec.Common.MessageHandler;

namespace torneTec.Common.MessageHandlerInterfaces
{
    /// <summary>A display of messages (log viewer, console, message box).</summary>
    public interface IShowMessage
    {
        void Show(IMessage msg);
        void Show(object obj);
    }

    /// <summary>A display that lets the user answer a message with a button.</summary>
    public interface IAnswerMessage
    {
        torneTec.Common.MessageHandler.DialogResultCode Answer(IMessage msg);
    }
}

namespace torneTec.Common.MessageHandler.ComAdapter
{
    /// <summary>The display of messages as COM clients see it.</summary>
    public interface IShowMessage : torneTec.Common.MessageHandlerInterfaces.IShowMessage
    {
    }

    /// <summary>A message as COM clients see it.</summary>
    public interface IComMessage : IMessage
    {
    }
}
