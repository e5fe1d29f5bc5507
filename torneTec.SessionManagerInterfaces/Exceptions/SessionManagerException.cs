/*
 * Exception type of the session manager; both constructors pass the message, and optionally the
 * causing exception, to Exception.
 */
using System;

namespace torneTec.SessionManagerInterfaces.Exceptions
{
    [Serializable]
    public class SessionManagerException : Exception
    {
        public SessionManagerException(string message)
            : base(message)
        {
        }

        public SessionManagerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
