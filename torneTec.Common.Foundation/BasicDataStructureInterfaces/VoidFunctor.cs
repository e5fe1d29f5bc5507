namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>An action of no argument.</summary>
    public delegate void VoidFunctor();

    /// <summary>An action of one argument.</summary>
    public delegate void VoidFunctor<A>(A a);

    /// <summary>An action of two arguments; the handler type of sender/arguments events.</summary>
    public delegate void VoidFunctor<A1, A2>(A1 a1, A2 a2);
}
