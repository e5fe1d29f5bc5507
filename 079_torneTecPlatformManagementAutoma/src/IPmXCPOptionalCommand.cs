namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to XCP Optional Command data.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPOptionalCommand
    {
        /// <summary>
        /// This property provides the name of the XCP optional command.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPOptionalCommandInternal))]
        string Name { [Description("")] get; }

        /// <summary>
        /// This property can be used to check whether an XCP optional command is currently enabled or not.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPOptionalCommandInternal))]
        bool Enabled { [Description("")] get; set; }
    }
}
