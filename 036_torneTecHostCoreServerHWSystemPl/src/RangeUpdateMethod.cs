namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Delegate type that updates the range of a parameter.
  /// </summary>
  /// <param name="parameter">Current consistent value.</param>
  /// <param name="workingParameter">Belonging working value.</param>
  /// <param name="newRange">New range of the parameter.</param>
  /// <param name="dependencies">Objects the range depends on.</param>
  public delegate void RangeUpdateMethod(IConsistentValue parameter, IWorkingValue workingParameter, IRange newRange, object[] dependencies);
}
