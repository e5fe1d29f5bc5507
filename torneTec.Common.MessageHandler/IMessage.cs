using System.Collections.Generic;

namespace torneTec.Common.MessageHandler
{
    /// <summary>A message as it was submitted: its identity, severity, parameters and text.</summary>
    public interface IMessage
    {
        string ModuleName { get; }
        int MainModuleNumber { get; }
        int SubModuleNumber { get; }
        int MessageCode { get; }
        Severity Severity { get; }
        DialogFormat DialogInfo { get; }
        IList<object> Parameters { get; }
        string GetMessageText();
    }
}
