namespace torneTec.ProjectExperimentControls.Interfaces
{
    using torneTec.Common.Types.Utilities;
    using torneTec.ProjectExperimentInternalLib5;

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void IconSourceChangedEventHandler();

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void SelectedEventHandler();

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void CheckedEventHandler();

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void ExpandedEventHandler();

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void ExtendedFlagsEventHandler();

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void ActiveStateChangedEventHandler();

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void FlagsEventHandler();
}
