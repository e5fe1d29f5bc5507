using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.Configuration;

namespace torneTec.Common.MessageHandler
{
    /// <summary>
    /// The messages of a message browser or log view: the filter set by the owner and the text of
    /// the filter panel decide which are shown; the panel's state is kept in the settings.
    /// </summary>
    public class MessageList
    {
        private const string ShowFilterPanelKey = "ShowFilterPanel";
        private const string FilterTextKey = "FilterText";

        private readonly List<IMessage> messages = new List<IMessage>();
        private Func<IMessage, bool> filter;
        private string filterText = string.Empty;
        private MessageHandler observer;

        /// <summary>Raised when the shown messages change.</summary>
        public event EventHandler Changed;

        public bool ShowFilterPanel { get; set; }

        /// <summary>Only messages whose text holds this text are shown (any case).</summary>
        public string FilterText
        {
            get { return filterText; }
            set
            {
                filterText = value ?? string.Empty;
                OnChanged();
            }
        }

        public IList<IMessage> VisibleMessages
        {
            get
            {
                return messages.Where(m => (filter == null || filter(m))
                    && (filterText.Length == 0 || FormatMessage(m).IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            }
        }

        public void SetMessageFilter(Func<IMessage, bool> messageFilter)
        {
            filter = messageFilter;
            OnChanged();
        }

        public void ClearMessageFilter()
        {
            SetMessageFilter(null);
        }

        public void AddMessages(IEnumerable<IMessage> newMessages)
        {
            messages.AddRange(newMessages);
            OnChanged();
        }

        public void ClearMessages()
        {
            messages.Clear();
            OnChanged();
        }

        /// <summary>While true, every message submitted in the process is added.</summary>
        public bool ObserveSessions
        {
            get { return observer != null; }
            set
            {
                if (value && observer == null)
                {
                    observer = (MessageHandler)MessageHandlerFactory.CreateMessageHandler(MessageHandlerScope.AnyAssembly, 0, "LogFileView");
                    observer.MessagesSubmitted += AddMessages;
                }
                else if (!value && observer != null)
                {
                    observer.MessagesSubmitted -= AddMessages;
                    observer.Detach();
                    observer = null;
                }
            }
        }

        public void ReadSettings(IReadSettings settings, string section)
        {
            ShowFilterPanel = bool.Parse(settings.ReadString(section, ShowFilterPanelKey, ShowFilterPanel.ToString()));
            FilterText = settings.ReadString(section, FilterTextKey, FilterText);
        }

        public void WriteSettings(IWriteSettings settings, string section)
        {
            settings.WriteString(section, ShowFilterPanelKey, ShowFilterPanel.ToString());
            settings.WriteString(section, FilterTextKey, FilterText);
        }

        /// <summary>One line of a message: severity, module and text.</summary>
        public static string FormatMessage(IMessage message)
        {
            return message.Severity + "\t" + message.ModuleName + "\t" + message.GetMessageText();
        }

        /// <summary>The text that copying the messages puts on the clipboard.</summary>
        public static string GetText(IEnumerable<IMessage> selected)
        {
            return string.Join(Environment.NewLine, selected.Select(FormatMessage));
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
