/*
 * Holds string constants naming ProjectExperiment features, so callers share one spelling of each
 * name.
 */
namespace torneTec.ProjectExperimentControls.ViewModel.NavigatorTree
{
  internal class FeatureStrings
  {
    /// <summary>
    /// Consts are copied into calling code at compile time, so changing a value needs those callers
    /// rebuilt.
    /// </summary>
    public const string FeatureLoadOnly = "ProjectExperiment.LoadOnly";
    public const string FeatureNoExperiments = "ProjectExperiment.NoExperiments";
    public const string FeatureRemoveElement = "ProjectExperiment.RemoveElement";
    public const string FeatureResortFolders = "ProjectExperiment.ResortFolders";
    public const string FeatureCreate = "ProjectExperiment.Create";
  }
}
