namespace torneTec.HostCoreServer.DataAccessService
{
    /// <summary>
    /// A topology entity handled by the data access service: created, deleted and imported or
    /// exported through sessions, adapters and file providers.
    /// </summary>
    public interface IEntityBase
    {
    }
}
