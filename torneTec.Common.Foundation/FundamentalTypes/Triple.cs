namespace torneTec.Common.Foundation.FundamentalTypes
{
    /// <summary>Three values that can be changed one by one.</summary>
    public class Triple<A, B, C>
    {
        public Triple(A first, B second, C third)
        {
            First = first;
            Second = second;
            Third = third;
        }

        public A First { get; set; }

        public B Second { get; set; }

        public C Third { get; set; }
    }
}
