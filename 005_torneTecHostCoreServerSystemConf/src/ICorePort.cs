namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes the interface for an abstract port.
    /// </summary>
    public interface ICorePort : IPort, ISignalChainElement
    {
        /// <summary>Adds <paramref name="link"/> to this port's link collection</summary>
        /// <param name="link">link to add</param>
        void AddLink(ILink link);

        /// <summary> This method has to be called after link creation </summary>
        /// <param name="link">link, which was created </param>
        void LinkCreated(ILink link);

        /// <summary>Removes <paramref name="link"/> from this port's link collection</summary>
        /// <param name="link">link to be removed</param>
        void RemoveLink(ILink link);

        /// <summary>
        /// Return the id used for referencing this port in a configuration data structure
        /// </summary>
        /// <returns>id of this port</returns>
        /// <remarks>Do not use this function, unless the general indirect mechanism fails. A proper fix will be needed in that case.</remarks>
        string GetId();
    }
}
