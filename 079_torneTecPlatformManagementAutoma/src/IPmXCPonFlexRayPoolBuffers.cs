/*
 * Exposes the pool buffers as a COM collection that scripts can enumerate, grow, shrink and index.
 * Index arguments are typed as object so callers can pass whatever VARIANT the implementation
 * accepts, and Add returns a buffer object for further configuration.
 */
namespace torneTec.PlatformManagement.Automation
{
    using Common.Types.InterfaceGenerator;
    using System;
    using System.Collections;
    using System.ComponentModel;

    using System.Runtime.InteropServices;

    using Internal;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRayPoolBuffers
    {
        /// <summary>
        /// A public GetEnumerator returning IEnumerator is exported by .NET COM interop as the
        /// standard enumeration member, which is what lets script For Each loops walk the
        /// collection.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBuffersInternal))]
        System.Collections.IEnumerator GetEnumerator();
        [Description("")]
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBuffersInternal))]
        IPmXCPonFlexRayPoolBuffer Add();
        /// <summary>
        /// Remove, Item and ItemByBufferIdentifier all take an untyped Index. Which key kinds are
        /// accepted, and what happens on an unknown key, is left to the implementation.
        /// </summary>
        [Description("")]
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBuffersInternal))]
        void Remove(object Index);
        [Description("")]
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBuffersInternal))]
        IPmXCPonFlexRayPoolBuffer Item(object Index);
        [Description("")]
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBuffersInternal))]
        IPmXCPonFlexRayPoolBuffer ItemByBufferIdentifier(object Index);
        [Description("")]
        [MethodOrigin(typeof(IPmXCPonFlexRayPoolBuffersInternal))]
        int Count
        {
            [Description("")]
            get;
        }
    }
}
