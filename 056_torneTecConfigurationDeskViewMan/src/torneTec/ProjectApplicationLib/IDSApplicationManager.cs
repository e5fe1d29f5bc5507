/*
 * COM interop declaration of an IUnknown-based interface that extends IDSProjectManager2 and adds
 * a method returning the active PA project as an interface.
 */
using torneTec.ProjectExperimentInternalLib5;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ProjectApplicationLib
{
    [ComImport]
    [Guid("62AC0AE6-266B-4148-877E-E8B2C487BAD7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDSApplicationManager : IDSProjectManager2
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IDSPAProject GetActivePAProject();
    }
}
