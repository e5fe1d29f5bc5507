using System;

namespace torneTec.SessionManager
{
    /// <summary>Kind of outcome of a call to the licence runtime or the licence gateway.</summary>
    public enum CallResultType
    {
        Ok,
        Success = Ok,
        Error,
        ClientError,
        CodeMeterError,
        InterfaceError,
        ResponseFormatError,
    }

    /// <summary>The outcome of a call: its kind, a message and the exception that caused it, if any.</summary>
    public class CallResult
    {
        public static CallResult Ok { get { return new CallResult(CallResultType.Ok); } }

        public CallResult()
            : this(CallResultType.Ok)
        {
        }

        public CallResult(CallResultType type)
            : this(type, null)
        {
        }

        public CallResult(CallResultType type, string message)
            : this(type, message, null)
        {
        }

        public CallResult(CallResultType type, string message, Exception exception)
        {
            Type = type;
            Message = message;
            Exception = exception;
        }

        public CallResultType Type { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; private set; }

        /// <summary>
        /// The text shown for a result: firstPartOfMessage, followed by the result's message unless
        /// onlyDisplayFirstPartOfMessage is set (or the result has no message).
        /// </summary>
        public static string GenerateMessageString(CallResult callResult, string firstPartOfMessage, bool onlyDisplayFirstPartOfMessage)
        {
            if (onlyDisplayFirstPartOfMessage || callResult == null || string.IsNullOrEmpty(callResult.Message))
            {
                return firstPartOfMessage ?? string.Empty;
            }

            return string.IsNullOrEmpty(firstPartOfMessage) ? callResult.Message : firstPartOfMessage + Environment.NewLine + callResult.Message;
        }
    }
}
