namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Marks an object that can give additional information about itself.</summary>
    public interface IAdditionalInformation
    {
        object AdditionalInformation(string key);
        void SetAdditionalInformation(string key, object value);
    }
}
