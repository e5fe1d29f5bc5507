using System;

namespace torneTec.SignalStream.Stream.Exceptions
{
    /// <summary>
    /// Exception: Used when the blockInfos-array supplied along with mixed signals is not valid (does not start at 1 or not complete, e.g. 1 +4 +1 +1)
    /// </summary>
    public class InvalidBlockInfosException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidBlockInfosException() 
        {
        }

        /// <summary>
        /// Constructor with custom message
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public InvalidBlockInfosException(string msg)
            : base(msg)
        {
        }

        /// <summary>
        /// Additional Exception argument
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        /// <param name="innerException">The inner exception</param>
        public InvalidBlockInfosException(string msg, Exception innerException)
            : base (msg, innerException)
        {
        }
    }
}
