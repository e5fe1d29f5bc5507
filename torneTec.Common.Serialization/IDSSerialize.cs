namespace torneTec.Common.Serialization
{
    /// <summary>The stream a component writes its project or experiment information into.</summary>
    public interface IDSSerialize
    {
    }
}
