namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>The type of an object to create, handed to object creators.</summary>
    public interface IObjectType
    {
    }
}
