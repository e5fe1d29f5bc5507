using System;
using System.Runtime.InteropServices;

namespace torneTec.Common.PlatformNavigator
{
    /// <summary>
    /// Callback interface through which the platform navigator notifies a third party application of events.
    /// </summary>
    [Guid ("8F11AB75-CAFE-4dbf-84DC-3F61D1D675C6")]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible (true)]
    public interface IPNCallBack : IPNPropertyPages
    {
        /// <summary>
        /// OnEvent handler for the PlatformNavigator
        /// </summary>
        /// <param name="eventType"> Integer value.</param>
        /// <param name="eventArgs1">Event Argument as Object struture.</param>
        /// <param name="eventArgs2">Event Argument as Object struture.</param>
        /// <param name="eventArgs3">Event Argument as Object struture.</param>
        void OnEvent (long eventType,
                      [MarshalAs (UnmanagedType.Struct)] Object eventArgs1,
                      [MarshalAs (UnmanagedType.Struct)] Object eventArgs2,
                      [MarshalAs (UnmanagedType.Struct)] Object eventArgs3);
    }

    /// <summary>
    /// Provides a method to refresh the properties of a device node.
    /// </summary>
    [Guid ("3AE243A0-C377-4ec7-A305-77DB349C2EC8")]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible (true)]
    public interface IPNPropertyPages
    {
        /// <summary>
        /// Marshalled as IUnknown, so the node must be passed as a COM object; the base of
        /// IPNCallBack, so every callback implementer also supplies this method.
        /// </summary>
        void RefreshProperties ([MarshalAs (UnmanagedType.IUnknown)] Object deviceNode, string nodeType);
    }
}
