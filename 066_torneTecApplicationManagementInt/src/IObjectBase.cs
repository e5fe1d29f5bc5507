namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// Base of every object of the CfgDeskSolution framework: solutions, aspects, accessors and the
    /// objects they hand out.
    /// </summary>
    public interface IObjectBase
    {
    }
}
