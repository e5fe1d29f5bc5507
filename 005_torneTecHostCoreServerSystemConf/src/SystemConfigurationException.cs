namespace torneTec.HostCoreServer.SystemConfiguration
{
  using System;
  using System.Runtime.Serialization;

  ///<summary>
  /// exceptions inside system configuration. 
  ///</summary>
  [Serializable]
  public class SystemConfigurationException : Exception
  {
    ///<param name="message">the message</param>
    public SystemConfigurationException(string message)
      : base(message)
    {
    }

    ///<param name="message">the message</param>
    ///<param name="innerException">inner exception</param>
    public SystemConfigurationException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    /// <summary>
    /// Binary serialization calls this constructor when it rebuilds the exception, as a
    /// Serializable exception requires.
    /// </summary>
    protected SystemConfigurationException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// constructor
    /// </summary>
    public SystemConfigurationException():base()
    {}
  }
}
