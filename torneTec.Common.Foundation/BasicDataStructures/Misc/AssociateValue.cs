namespace torneTec.Common.Foundation.BasicDataStructures.Misc
{
    /// <summary>A value with the value it is associated with.</summary>
    public class AssociateValue<V, A>
    {
        public V Value { get; set; }

        public A Associated { get; set; }
    }
}
