namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Direction of a pin: in, out, both, or a reference pin.</summary>
    public interface IPinDirection
    {
        bool IsIn { get; }

        bool IsOut { get; }

        bool IsReference { get; }
    }
}
