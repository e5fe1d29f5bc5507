namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// Mode of the access to the topology using an <see cref = "IDataAccessSession"/> instance.
    /// </summary>
    public enum SessionMode
    {
        /// <summary>
        /// Changes applied by other sessions on the associated topology are visbile to readers using a session instance operating in this mode immediately while a write lock is active. Uncomitted changes are not visible.
        /// </summary>
        VolatileRead,
        /// <summary>
        /// Changes applied by other sessions on the associated topology are visbile to readers using a session instance operating in this mode immediately while a write lock is active. Uncomitted changes are not visible.
        /// </summary>
        ConsistentRead,
        /// <summary>
        /// Changes applied by other sessions on the associated topology are not visbile to readers using a session instance operating in this mode while the write lock is active. Uncomitted changes are visible.
        /// </summary>
        Write
    }
}
