/*
 * Defines the exceptions used when a module fails to load. The base type only forwards to
 * Exception's constructors and carries the Nested text. The handler variant also keeps a second,
 * nested exception raised after the primary one. It stores that exception in the serialization
 * data and reads it back on deserialization. Its ToString prints the type, message, primary and
 * nested exceptions in one bracketed report.
 */
using System;
using System.Security;
using System.Reflection.Emit;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace CrtImplementationDetails
{
    [Serializable()]
    internal class ModuleLoadException : Exception
    {
        /// <summary>
        /// Nested exception indicator string used by the exception handler to indicate
        /// that a new exception has occurred while loading a module.
        /// </summary>
        public const string Nested = 
"A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        protected ModuleLoadException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }

        public ModuleLoadException(String message, Exception innerException) :
            base(message, innerException)
        {
        }

        public ModuleLoadException(String message) :
            base(message)
        {
        }

    }

    [Serializable()]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders are {0} runtime type, {1} message, {2} primary (inner) exception text and
        /// {3} nested exception text; the start and end markers print even when a section is empty.
        /// </summary>
        private const string formatString =
"\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private Exception m_nestedException;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // This key must match the one written in GetObjectData, or a round-trip through
            // serialization fails to find the nested exception.
            const string nestedExceptionKey = "NestedException";

            Type exceptionType = typeof(Exception);
            this.NestedException = (Exception)info.GetValue(nestedExceptionKey, exceptionType);
        }

        public ModuleLoadExceptionHandlerException(String message,
            Exception innerException,
            Exception nestedException) :
            base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        public Exception NestedException
        {
            get { return this.m_nestedException; }
            set { this.m_nestedException = value; }
        }

        public override String ToString()
        {
            String inner;
            String nested;

            // A missing inner or nested exception becomes an empty string, so its marked section
            // still appears with no body instead of the text "null".
            if (this.InnerException != null)
            {
                inner = this.InnerException.ToString();
            }
            else
            {
                inner = String.Empty;
            }

            if (this.NestedException != null)
            {
                nested = this.NestedException.ToString();
            }
            else
            {
                nested = String.Empty;
            }
            return String.Format(ModuleLoadExceptionHandlerException.formatString,
                this.GetType(), // {0}
                this.Message ?? String.Empty, // {1}
                inner ?? String.Empty,  // {2}
                nested ?? String.Empty); // {3}
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data (message, inner exception) is written first, then the nested exception
            // is added under the shared key that the deserializing constructor reads.
            base.GetObjectData(info, context);
            const string nestedExceptionKey = "NestedException";

            Type exceptionType = typeof(Exception);
            info.AddValue(nestedExceptionKey, this.NestedException, exceptionType);
        }
    }
}
