namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>An operation of the user interface (a command): whether it makes sense, can run, and running it.</summary>
    public interface IAction
    {
        string Name { get; }
        string Category { get; }
        bool OpMakesSense(string dynEnv);
        bool CanDoOp(string dynEnv);
        object DoOp(string dynEnv);
    }

    /// <summary>Messages of a module (info, warning, error), each by its label and named arguments.</summary>
    public interface IMessageHandling
    {
        void Info(string label, FundamentalTypes.Pair<string, object>[] namedArgs);
    }
}
