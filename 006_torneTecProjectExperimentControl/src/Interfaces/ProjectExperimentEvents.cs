namespace torneTec.ProjectExperimentControls.Interfaces
{
    /// <summary>
    /// Model interface of an experiment. Based on navigator root item
    /// </summary>
    public interface IExperiment : INavigatorRootItem
    {
    }

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void ModifiedFlagChangedEventHandler();

    /// <summary>
    /// Event delegate: the provider has loaded a project (null: none).
    /// </summary>
    public delegate void ProjectLoadedDelegate(IProject project);
}
