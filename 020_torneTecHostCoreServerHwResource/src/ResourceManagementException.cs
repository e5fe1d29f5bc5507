namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This is the base class for all resource management exceptions.
    /// </summary>
    [Serializable]
    public class ResourceManagementException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the ResourceManagementException class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ResourceManagementException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ResourceManagementException class providing
        /// inner exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">Inner exception.</param>
        public ResourceManagementException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ResourceManagementException class.
        /// </summary>
        public ResourceManagementException()
        {
        }

        /// <summary>
        /// Sets the exception serialization info.
        /// </summary>
        /// <param name="info">Serialization Info.</param>
        /// <param name="context">Streaming Context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the base data is stored, as this class adds no fields of its own.
            base.GetObjectData(info, context);
        }
    }
}
