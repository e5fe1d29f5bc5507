using System;
using System.Collections.Generic;
using torneTec.Common.Configuration;

namespace torneTec.Common.MessageHandler
{
    /// <summary>A control that lists messages, with a filter panel, copy and stored settings.</summary>
    public interface IMessageBrowser
    {
        bool ShowFilterPanel { get; set; }
        bool ShowMessageCount { get; set; }
        void ReadSettings(IReadSettings settings, string section);
        void WriteSettings(IWriteSettings settings, string section);
        /// <summary>Only messages for which the filter gives true are shown.</summary>
        void SetMessageFilter(Func<IMessage, bool> filter);
        void ClearMessageFilter();
        void AddMessages(IEnumerable<IMessage> messages);
        void ClearMessages();
        void CopyMessages();
        bool CanCopyMessages();
        /// <summary>Opens the help of the browser; false when it has none of its own.</summary>
        bool OpenHelp();
    }

    /// <summary>The view of the program's log: the messages of the sessions while it observes them.</summary>
    public interface ILogFileView : IDisposable
    {
        bool ShowFilterPanel { get; set; }
        bool ObserveSessions { get; set; }
        void ReadSettings(IReadSettings settings, string section);
        void WriteSettings(IWriteSettings settings, string section);
        void CopyMessages();
        bool CanCopyMessages();
        bool OpenHelp();
    }
}
