namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Marks an object whose changes are made within transactions.</summary>
    public interface ITransaction
    {
    }
}
