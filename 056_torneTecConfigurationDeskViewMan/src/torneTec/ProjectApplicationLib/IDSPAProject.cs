/*
 * COM interop declaration of an IUnknown-based interface that extends IDSProject2 and adds a
 * method returning the active application as an interface.
 */
using torneTec.ProjectExperimentInternalLib5;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ProjectApplicationLib
{
    [ComImport]
    [Guid("5349CD2F-FA1E-4233-ADAA-5028A8BC83D7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDSPAProject : IDSProject2
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IDSApplication GetActiveApplication();
    }
}
