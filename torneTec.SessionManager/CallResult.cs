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

        public CallResultType Type { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }
    }
}
