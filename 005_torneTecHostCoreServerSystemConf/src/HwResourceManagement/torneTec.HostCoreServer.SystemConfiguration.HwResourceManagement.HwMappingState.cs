namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    /// <summary>
    /// State of the mapping for one channel request; NotAssigned is the default value 0.
    /// </summary>
    public enum HwMappingState
    {
        NotAssigned,
        Ok,
        Conflict,
        Incompatible,
        MissingResource,
        // The name the configuration desk's property layer (022) reads.
        Mapped = Ok
    }
}
