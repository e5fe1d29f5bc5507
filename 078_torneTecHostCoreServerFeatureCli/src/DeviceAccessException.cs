using System;
using System.Text;
using System.Runtime.Serialization;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Class encapsulating an device access exception.
    /// </summary>
    [Serializable]
    public class DeviceAccessException : System.IO.IOException
    {
        /// <summary>
        /// The error code and module name travel through serialization under the keys "ErrorCode"
        /// and "ModuleName", so those keys must stay in step with GetObjectData.
        /// </summary>
        private Int32 errorCode;

        /// <summary>
        /// Gets or sets the error codde of this exception.
        /// </summary>
        public Int32 ErrorCode
        {
            get
            {
                return errorCode;
            }
            set
            {
                errorCode = value;
            }
        }

        private String moduleName;

        /// <summary>
        /// Gets or sets the name of the model application this exception was risen.
        /// </summary>
        public String ModuleName
        {
            get
            {
                return moduleName;
            }
            set
            {
                moduleName = value;
            }
        }

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DeviceAccessException()
            : base()
        {
            errorCode = 0;
            moduleName = String.Empty;
        }

        /// <summary>
        /// Constructor with error message.
        /// </summary>
        /// <param name="message">The error message to be used with this exception.</param>
        public DeviceAccessException(String message)
            : base(message)
        {
            errorCode= 0;
            moduleName = String.Empty;
        }

        /// <summary>
        /// Constructor for re-throwing exceptions to the CLI side.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        protected DeviceAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The value is read back with the key that GetObjectData wrote.
            errorCode = info.GetInt32("ErrorCode");
            moduleName = info.GetString("ModuleName");
        }

        /// <summary>
        /// Constructor with message and inner exception.
        /// </summary>
        /// <param name="message">The error message to be used with this exception.</param>
        /// <param name="innerException">The inner exception to use determining this exception.</param>
        public DeviceAccessException(String message, System.Exception innerException)
            : base(message, innerException)
        {
            errorCode = 0;
            moduleName = String.Empty;
        }

        /// <summary>
        /// Constructor taking an error message and an HRESULT.
        /// </summary>
        /// <param name="message">The error message to be used with this exception.</param>
        /// <param name="hresult">The HRESULT for determining the errro type.</param>
        public DeviceAccessException(String message, Int32 hresult)
            : base(message,hresult)
        {
            // The hresult goes to the base HResult, not to ErrorCode, which stays 0.
            errorCode = 0;
            moduleName = String.Empty;
        }

        /// <summary>
        /// Constructor with error code.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public DeviceAccessException(Int32 errorCode)
            : base(String.Format("Internal error code: {0}.", errorCode))
        {
            this.errorCode = errorCode;
            moduleName = String.Empty;
        }

        /// <summary>
        /// Constructor with error code and message.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">The error message to be used with this exception.</param>
        public DeviceAccessException(Int32 errorCode, String message)
            : base(message)
        {
            this.errorCode = errorCode;
            moduleName = String.Empty;
        }

        /// <summary>
        /// Constructor with error code, message and module name.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">The error message to be used with this exception.</param>
        /// <param name="moduleName">Name of the model application this exception was risen.</param>
        public DeviceAccessException(Int32 errorCode, String message, String moduleName)
            : base(message)
        {
            this.errorCode = errorCode;
            this.moduleName = moduleName;
        }

        #endregion Constructors

        /// <summary>
        /// Sets all values to the SerializationInfo structure.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ErrorCode", errorCode);
            info.AddValue("ModuleName", moduleName);
            // The fields are added before the base data, and this class reads them back by key.
            base.GetObjectData(info, context);
        }
    }
}
