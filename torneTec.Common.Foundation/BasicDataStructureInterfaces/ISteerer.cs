namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Access right management and reporting object handed to sessions, imports and exports.</summary>
    public interface ISteerer
    {
    }
}
