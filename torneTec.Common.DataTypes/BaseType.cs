namespace torneTec.Common.DataTypes
{
    /// <summary>
    /// Element type of the values a signal carries. Undefined marks a signal that is not configured yet.
    /// </summary>
    public enum BaseType
    {
        Undefined,
        Double
    }
}
