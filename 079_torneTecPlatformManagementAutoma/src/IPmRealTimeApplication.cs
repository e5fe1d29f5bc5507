namespace torneTec.PlatformManagement.Automation
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Collections; // for IEnumerator
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides some general information about the real-time application of the
    /// platform.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmRealTimeApplication
    {
        /// <summary>
        /// This property provides the path to the real-time application.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationBase))]
        string FullPath { get; }

        /// <summary>
        /// This property provides the name of the real-time application.
        /// </summary>
        [MethodOrigin(typeof(IPmRealTimeApplicationBase))]
        string Name { get; }

        /// <summary>
        /// This property provides the build date and time of the real-time application.
        /// </summary>
        /// <remarks>
        /// This string is similar to the one that is displayed in ControlDesk's variable browser
        /// under "Model properties > Build date".
        /// </remarks>
        [MethodOrigin(typeof(IPmRealTimeApplicationBase))]
        System.DateTime BuildDateTime { get; }

    }
}
