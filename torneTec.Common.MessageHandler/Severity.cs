namespace torneTec.Common.MessageHandler
{
    /// <summary>
    /// Severity of a message. The parts spell the same level in several ways; each spelling is an
    /// alias of one level.
    /// </summary>
    public enum Severity
    {
        Success = 0,
        success = Success,
        Info = 1,
        info = Info,
        INFO = Info,
        Information = Info,
        IDS_ERROR_INFORMATION = Info,
        Warning = 2,
        warning = Warning,
        WARNING = Warning,
        Error = 3,
        error = Error,
        ERROR = Error,
        ERR = Error,
        IDS_ERROR_ERROR = Error,
        Fatal = 4,
        Failure = Fatal,
        All = 5,
        LicenseError = 6,
        Question = 7,
        QUESTION = Question,
    }
}
