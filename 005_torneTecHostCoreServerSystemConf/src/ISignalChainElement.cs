namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes a system configuration component element.
    /// </summary>
    public interface ISignalChainElement
    {
        /// <summary>
        /// Indicates whether it is allowed to delete the element.
        /// </summary>
        bool IsDeletable
        {
            // Check IsDeletable before calling any Delete overload of ISystemConfiguration.
            get;
        }
    }

}
