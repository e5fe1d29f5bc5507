namespace torneTec.HostCoreServer.SystemConfiguration
{
   
    /// <summary>List of severities for a <see cref="ICoreMessageContainer" /></summary>
    public enum CoreMessageStatus
    {
        /// <summary>No problems found</summary>
        Ok=0,
        /// <summary>The spelling 037 uses for <see cref="Ok"/>.</summary>
        OK=Ok,
        /// <summary>Something is not perfect, but the user can act to fix it.</summary>
        Warning=1,
        /// <summary>Something went wrong, the user has to act to fix it soon.</summary>
        Error=2,
        /// <summary>No message status is set.</summary>
        None=-1
    }
}
