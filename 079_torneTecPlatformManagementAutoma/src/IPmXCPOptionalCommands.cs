namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Collections;  // for IEnumerator
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;


    /// <summary>
    /// This interface provides access to all XCP Optional Commands.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPOptionalCommands
    {
        /// <summary>
        /// This method provides an enumerator which allows to iterate over the XCP optional commands.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPOptionalCommandsInternal))]
        IEnumerator GetEnumerator();

        /// <summary>
        /// This method indicates whether a given XCP optional command exists.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPOptionalCommandsInternal))]
        bool Contains(string Command);

        /// <summary>
        /// This method provides an indexed access to the XCP optional commands.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPOptionalCommandsInternal))]
        IPmXCPOptionalCommand Item(object Index);

        /// <summary>
        /// This method provides the number of available XCP optional commands.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPOptionalCommandsInternal))]
        int Count { [Description("")] get; }
    }
}
