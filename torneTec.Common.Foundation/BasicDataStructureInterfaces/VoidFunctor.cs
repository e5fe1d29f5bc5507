namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>An action of two arguments; the handler type of sender/arguments events.</summary>
    public delegate void VoidFunctor<A1, A2>(A1 a1, A2 a2);
}
