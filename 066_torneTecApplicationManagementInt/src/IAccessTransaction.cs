namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// A read or write transaction handed out by a <see cref="TransactionAspect"/> and ended through it.
    /// </summary>
    public interface IAccessTransaction
    {
    }
}
