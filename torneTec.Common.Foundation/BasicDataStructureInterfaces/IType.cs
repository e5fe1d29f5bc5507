namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>The type of the values a property holds: tells which values it takes.</summary>
    public interface IType
    {
        /// <summary>Converts v in place to a value of this type; false if it cannot be one.</summary>
        bool FromArbitraryValue(ref object v);

        bool IsValue(object v);

        event VoidFunctor<object, ITypeChangedEventArgs> Changed;
    }
}
