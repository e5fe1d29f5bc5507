using System;
using System.Runtime.InteropServices;

#nullable disable
/// <summary>State of the native C runtime's startup, as the CRT keeps it.</summary>
internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

/// <summary>The native EXCEPTION_POINTERS record handed to __FrameUnwindFilter.</summary>
internal unsafe struct _EXCEPTION_POINTERS
{
    public void* ExceptionRecord;
    public void* ContextRecord;
}

/// <summary>The module's load state: its first 8 bytes hold a GCHandle to the current load-failure message.</summary>
internal struct LanguageSupport
{
    private long exceptionMessageHandle;
}

/// <summary>Marks this module for GetThisModuleHandle.</summary>
internal static class ThisModule
{
}

/// <summary>
/// The other half of the module's runtime plumbing: its state fields and the steps that Initialize,
/// DomainUnload, NativeExitCallback and the lock helpers call. This module has no native part and no
/// per-process part of its own, so only the per-domain exit list and the unload registration do work.
/// </summary>
internal unsafe partial class Module1
{
    internal enum Progress { NotStarted, Started, Finished }

    /// <summary>No native DllMain runs for this module: the reason is "none" (neither detach 0 nor attach 1).</summary>
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    /// <summary>Per-process part initialized; native part initialized; native CRT started here; module state flag.</summary>
    internal static bool perProcessInitialized, defaultDomainNativeInitialized, nativeCrtStartedHere, moduleStateFlag;
    /// <summary>Number of domains in which the module is initialized.</summary>
    internal static int initializedDomainCount;
    /// <summary>The process exit list (begin, end, size), kept encoded like the domain list.</summary>
    internal static delegate*<void>* __onexitbegin_m, __onexitend_m;
    internal static ulong __exit_list_size;

    /// <summary>Whether the module has a per-process part (managed globals shared by all domains): none here.</summary>
    internal static bool HasPerProcess() => false;

    /// <summary>Whether the module has a native part to start: none here.</summary>
    internal static bool HasNative() => false;

    /// <summary>Makes sure the default domain is up by a call into it.</summary>
    internal static void CallIntoDefaultDomain() => Module1.DoNothing(null);

    /// <summary>Initializes the module in the current domain.</summary>
    internal static void InitializeInDomain(LanguageSupport* t)
    {
        Module1.vtableInitProgress = Progress.Finished;
        Module1.InitializeDefaultAppDomain(t);
        Module1.nativeInitProgress = Progress.Finished;
        Module1.processInitProgress = Progress.Finished;
        Module1.appDomainInitProgress = Progress.Started;
        Module1._initatexit_app_domain();
        Module1.appDomainInitProgress = Progress.Finished;
        Module1.initializedInDomain = 1;
        Module1.InitializeUninitializer(t);
    }

    /// <summary>Process-wide teardown once the last domain has left.</summary>
    internal static void UninitializeProcess() => Module1.NativeExitCallback(null);

    internal static void AllocLockHandle(object value) => Module1.lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();

    internal static object GetLockObject() => Module1.lockHandle != null ? GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle)).Target : null;

    internal static void FreeLockHandle()
    {
        if (Module1.lockHandle != null)
            GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle)).Free();
        Module1.lockHandle = null;
    }

    internal static void _exit_callback() => Module1.RunExitList(ref Module1.__onexitbegin_m, ref Module1.__onexitend_m, ref Module1.__exit_list_size);

    internal static void _app_exit_callback() => Module1.RunExitList(ref Module1.__onexitbegin_app_domain, ref Module1.__onexitend_app_domain, ref Module1.__exit_list_size_app_domain);

    /// <summary>Calls the registered exit functions, last registered first, then frees the list.</summary>
    private static void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end, ref ulong size)
    {
        if (size == 0)
            return;
        delegate*<void>* first = (delegate*<void>*)Module1.DecodePointer(begin);
        delegate*<void>* last = (delegate*<void>*)Module1.DecodePointer(end);
        while (--last >= first)
        {
            if (*last != null)
                ((delegate*<void>)Module1.DecodePointer(*last))();
        }
        Marshal.FreeHGlobal(new IntPtr(first));
        begin = end = null;
        size = 0;
        Module1.TerminateLock();
    }
}
