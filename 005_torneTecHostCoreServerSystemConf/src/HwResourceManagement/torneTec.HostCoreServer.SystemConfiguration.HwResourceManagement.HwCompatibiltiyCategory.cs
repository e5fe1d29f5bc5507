namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    /// <summary>
    /// Result category of a compatibility check between a hardware channel and a channel request.
    /// </summary>
    public enum HwCompatibiltiyCategory
    {
        None,
        Ok,
        Conflict,
        Incompatible,
        MissingResource,
        /// <summary>
        /// Has no counterpart in HwMappingState; compare IChannelRequest.IsObsolete.
        /// </summary>
        RequestIsObsolete,
        // The names the configuration desk's editing layer (054) uses.
        Perfect = Ok,
        SupportedByAssignmentProvider,
        // The names the configuration desk's property layer (022) reads.
        Okay = Ok,
        Unknown = None
    }
}
