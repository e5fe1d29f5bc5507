namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Method to dynamically update range of parameters.
    /// </summary>
    /// <param name="parameter">parameter to update</param>
    /// <param name="workingParameter">working parameter belonging to target parameter</param>
    /// <param name="newRange">the range to set</param>
    /// <param name="dependencies">all dependencies</param>
    public delegate void RangeUpdateMethod(IConsistentValue parameter,
        IWorkingValue workingParameter, IRange newRange, object[] dependencies);
}
