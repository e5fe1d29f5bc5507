using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.Common.MessageHandler
{
    /// <summary>
    /// Base of every message class: a message is identified by its module numbers and code, carries
    /// a severity, a dialog format and the parameters of its text.
    /// </summary>
    [Serializable]
    public abstract class BaseMessage : IMessage
    {
        private static readonly string[] SeverityNames = { "Success", "Info", "Warning", "Error", "Fatal", "All", "LicenseError", "Question" };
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
        public DialogFormat DialogInfo { get { return DialogFormat; } }
        public IList<object> Parameters { get { return parameters; } }

        public void AddParameter(object parameter)
        {
            parameters.Add(parameter);
        }

        /// <summary>The message text: its identity, class name and parameters.</summary>
        public virtual string GetMessageText()
        {
            // by the level's first name: Severity has alias names, which ToString may pick
            int level = (int)Severity;
            string severity = level >= 0 && level < SeverityNames.Length ? SeverityNames[level] : Severity.ToString();
            string text = string.Format("{0} {1}/{2}/{3} {4}", severity, MainModuleNumber, SubModuleNumber, MessageCode, GetType().Name);
            return parameters.Count == 0 ? text : text + ": " + string.Join(", ", parameters.Select(p => Convert.ToString(p)));
        }

        /// <summary>The text of a format string (a message text resource) with the parameters filled in;
        /// where no text resource holds the message (null), the text above.</summary>
        public string GetMessageText(string formatString)
        {
            return formatString == null ? GetMessageText() : string.Format(formatString, parameters.ToArray());
        }

        public override string ToString()
        {
            return (ModuleName != null ? "[" + ModuleName + "] " : "") + GetMessageText();
        }
    }
}
