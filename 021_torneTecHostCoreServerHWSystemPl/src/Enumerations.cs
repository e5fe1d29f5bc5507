using System;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// The type defines the different labels used by the plugin.
    /// HWT is a specific label defined by this plugin (the channel and the port labels in core value generation).
    /// </summary>
    public enum PluginStringLabel
    {
        /// <summary>
        /// HWT is the label used for channel and port text. Name and Desc are the usual display
        /// strings.
        /// </summary>
        HWT,
        Name,
        Desc
    }

    /// <summary>
    /// The port sense.
    /// </summary>
    public enum PluginSignalSense
    {
        /// <summary>
        /// Direction and kind of the port signal.
        /// </summary>
        DigIn,
        DigOut,
        Analog
    }

    /// <summary>
    /// Parameter access
    /// </summary>
    public enum ParameterAccessibility
    {
        /// <summary>
        /// ReadOnly
        /// </summary>
        Readable       = 0,
        /// <summary>
        /// Read/Write-Access
        /// </summary>
        ReadWritable   = 1
    }

    /// <summary>
    /// Type of file
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// File for configuration
        /// </summary>
        Configuration = 0,
        /// <summary>
        /// File holds inputs and outputs of the module
        /// </summary>
        InOutCircuit    = 1
    }

    /// <summary>
    /// The owner of a parameter.
    /// Could be channel or module.
    /// </summary>
    public enum ParameterOwner
    {
        /// <summary>
        /// This is a module parameter.
        /// </summary>
        Module,
        /// <summary>
        /// This is a channel parameter.
        /// </summary>    
        Channels
    }

    /// <summary>
    /// Called with the new range and the dependency values so that a parameter's range can be
    /// recomputed when the values it depends on change.
    /// </summary>
    public delegate void RangeUpdateMethod(IConsistentValue parameter, IWorkingValue workingParameter, IRange newRange, object[] dependencies);
}
