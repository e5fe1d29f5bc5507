using System;

namespace torneTec.SignalStream.Exceptions
{
    /// <summary>
    /// Exception: Used when the sample size specified when adding samples to a signal class object isn't matching with the provided value array(ReadOnlySpan&lt;PROVIDEDTYPE&gt;)
    /// </summary>
    public class InconsistentNumberOfSamplesException : Exception
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public InconsistentNumberOfSamplesException()
        {
        }

        /// <summary>
        /// Exception with custom information attached.
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public InconsistentNumberOfSamplesException(string msg)
            : base(msg)
        {
        }

        /// <inheritdoc/>
        public InconsistentNumberOfSamplesException(string message, Exception innerException)
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Used when the signal-cluster doesn't accept the signal-cluster name.
    /// </summary>
    public class InvalidSignalClusterNameException : Exception
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public InvalidSignalClusterNameException()
        {
        }

        /// <summary>
        /// Exception with custom information attached.
        /// </summary>
        /// <param name="msg">information to be added along with the exception</param>
        public InvalidSignalClusterNameException(string msg)
            : base(msg)
        { 
        }

        /// <inheritdoc/>
        public InvalidSignalClusterNameException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Exception: Used when the signal stream doesn't accept the signal stream name.
    /// </summary>
    public class InvalidSignalStreamNameException : Exception
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public InvalidSignalStreamNameException() 
        {
        }

        /// <summary>
        /// Exception with custom information attached.
        /// </summary>
        /// <param name="msg">information to be added along with the exception.</param>
        public InvalidSignalStreamNameException(string msg) 
            : base(msg) 
        {
        }
        
        /// <inheritdoc/>
        public InvalidSignalStreamNameException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Used when the any function of a signal stream or signal cluster is called, and the time axis is missing.
    /// </summary>
    public class MissingTimeAxisException : Exception
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MissingTimeAxisException() 
        {
        }
        
        /// <summary>
        /// Exception with custom information attached.
        /// </summary>
        /// <param name="msg">information to be added along with the exception</param>
        public MissingTimeAxisException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public MissingTimeAxisException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Used when an operation was called on an non-existant signal stream object.
    /// </summary>
    public class StreamNotFoundException : Exception
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public StreamNotFoundException() 
        {
        }
        
        /// <summary>
        /// Exception with custom information attached.
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public StreamNotFoundException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public StreamNotFoundException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Attempt to geneate a signal stream or signal cluste with a none valid identifier.
    /// </summary>
    public class InvalidObjectIdentifierException : Exception
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public InvalidObjectIdentifierException() 
        {
        }

        /// <summary>
        /// Exception with custom information attached.
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public InvalidObjectIdentifierException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public InvalidObjectIdentifierException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Platform with specified name does not exists.
    /// </summary>
    public class NoSuchPlatformException : Exception 
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public NoSuchPlatformException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public NoSuchPlatformException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public NoSuchPlatformException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Signal cluster with specified name does not exists.
    /// </summary>
    public class NoSuchSignalClusterException : Exception 
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public NoSuchSignalClusterException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public NoSuchSignalClusterException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public NoSuchSignalClusterException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Attempt to create a second signal cluster with the same name in one same platform.
    /// </summary>
    public class SignalClusterAlreadyExistsException : Exception 
    { 
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SignalClusterAlreadyExistsException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public SignalClusterAlreadyExistsException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public SignalClusterAlreadyExistsException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Attempt to access the Read-Method of a signal class object, which is not designated to be a reader object.
    /// </summary>
    public class CallProhibitedException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CallProhibitedException() 
        {
        }
        
        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public CallProhibitedException(string msg)
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public CallProhibitedException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Specified client name for the registration of a SignalStreamAPI client in a signal stream is already registered in the signal stream.
    /// </summary>
    public class ClientAlreadyRegisteredException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ClientAlreadyRegisteredException() 
        {
        }

        /// <summary>
        /// Constucor with informal message
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public ClientAlreadyRegisteredException(string msg)
            : base(msg) 
        {
        }
        
        /// <inheritdoc/>
        public ClientAlreadyRegisteredException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Specified client name is not valid (empty or null).
    /// </summary>
    public class InvalidClientNameException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidClientNameException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public InvalidClientNameException(string msg)
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public InvalidClientNameException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Invalid configuration argument: Allowed: 1 or 2
    /// </summary>
    public class InvalidConfigurationArgumentException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidConfigurationArgumentException() 
        {
        }

        /// <summary>
        /// Constructor with informal string.
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public InvalidConfigurationArgumentException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public InvalidConfigurationArgumentException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: The SampleRange isn't valid, e.g. when the being index lies behind the end index.
    /// </summary>
    public class InvalidSampleRangeException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidSampleRangeException() 
        {
        }

        /// <summary>
        /// Constructor with informal string.
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public InvalidSampleRangeException(string msg)
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public InvalidSampleRangeException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Invalid time interval parameter provided.
    /// </summary>
    public class InvalidTimeIntervalException : Exception 
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidTimeIntervalException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public InvalidTimeIntervalException(string msg)
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public InvalidTimeIntervalException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Method cannot used with methods of the other read-write-mode group
    /// </summary>
    public class MethodNotUsableException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MethodNotUsableException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public MethodNotUsableException(string msg)
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public MethodNotUsableException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Tryed to use a method which requires cluster-members while none has been created/registered in the specific signal-cluster.
    /// </summary>
    public class NoClusterMemberException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public NoClusterMemberException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public NoClusterMemberException(string msg)
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public NoClusterMemberException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: No client with specified name is registered in this signal stream.
    /// </summary>
    public class NoSuchClientException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public NoSuchClientException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public NoSuchClientException(string msg) 
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public NoSuchClientException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Exception: Specified dimension name not exists or specified dimension identifier is out of range
    /// </summary>
    public class NoSuchDimensionException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public NoSuchDimensionException() 
        {
        }

        /// <summary>
        /// Constructor with informal string
        /// </summary>
        /// <param name="msg">Information to be added along with the exception</param>
        public NoSuchDimensionException(string msg)
            : base(msg) 
        {
        }

        /// <inheritdoc/>
        public NoSuchDimensionException(string message, Exception innerException) 
            : base(message, innerException) 
        {
        }
    }
}
