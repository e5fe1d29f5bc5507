/*
 * Declares the control calls for a real-time application: a State query plus Start, Stop and
 * Unload.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// It is the only internal declaration in this set, it is not COM-visible, and it names
    /// IPmRealTimeApplicationBase as its base.
    /// </summary>
    [ComVisible(false)]
    [Description("IPmControllableRealTimeApplicationInternal Interface")]
    [BaseInterfaces(new string[] { "IPmRealTimeApplicationBase" })]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmControllableRealTimeApplication", ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IPmControllableRealTimeApplicationInternal
    {
        ApplicationState State { get; }
        void Start();
        void Stop();
        void Unload();
    }
}
