namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The <c>Map</c> interface is used to expose current map parameters.
    /// If a plugin method is registered to fill pack and/or tidy modifiers and/or external ranges
    /// the appropriate methods are called.
    /// </summary>
    public interface IConsistentMapEntry : IConsistentValue
    {
        /// <summary>Gets the name of the target entry for easier access.</summary>
        string Channel { get; }

        /// <summary>Gets the type of the target boolean.</summary>
        string Style { get; }

        /// <summary>Gets a value indicating whether boolean parameters are provided.</summary>
        bool AutoGenerate { get; }
    }
}
