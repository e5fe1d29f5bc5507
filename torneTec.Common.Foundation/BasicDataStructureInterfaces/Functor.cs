namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>A function of no argument.</summary>
    public delegate R Functor<R>();

    /// <summary>A function of one argument.</summary>
    public delegate R Functor<A, R>(A a);

    /// <summary>A function of two arguments.</summary>
    public delegate R Functor<A1, A2, R>(A1 a1, A2 a2);

    /// <summary>A function of three arguments.</summary>
    public delegate R Functor<A1, A2, A3, R>(A1 a1, A2 a2, A3 a3);
}
