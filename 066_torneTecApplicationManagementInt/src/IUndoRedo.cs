namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// Parameters of an undo or redo operation of a <see cref="TransactionAspect"/>.
    /// </summary>
    public interface IUndoRedo
    {
    }
}
