using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;
using System.Collections;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Represents a collection of pool buffers used for microcontroller to microcontroller communication in XCP on FlexRay.
    /// This interface provides methods to iterate over, add, remove, and access pool buffers.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayPoolBuffers", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayPoolBuffersInternal
    {
        /// <summary>
        /// Returns an enumerator over all configured pool buffers.
        /// </summary>
        [Description("")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Provides access to the number of pool buffers configured within a FlexRay cycle.
        /// </summary>
        [Description("")]
        int Count { [Description("")] get; }

        /// <summary>
        /// Adds a new pool buffer and returns it
        /// </summary>
        [Description("")]
        IPmXCPonFlexRayPoolBuffer Add();

        /// <summary>
        /// Removes a pool buffer specified by its index
        /// </summary>
        [Description("")]
        void Remove(object Index);

        /// <summary>
        /// Provides access to a pool buffer specified by its index
        /// </summary>
        [Description("")]
        IPmXCPonFlexRayPoolBuffer Item(object Index);

        /// <summary>
        /// Provides access to a pool buffer specified by its BufferIdentifier
        /// </summary>
        [Description("")]
        IPmXCPonFlexRayPoolBuffer ItemByBufferIdentifier(object Index);
    }
}
