/*
 * Tracks this module's load and unload state, and passes a native caller the DLL path that
 * BamLocationInfoProvider finds. Initialize raises initializedDomainCount, and Cleanup or
 * DomainUnload lower it again; only the call that brings it to zero runs UninitializeProcess. A
 * LanguageSupport block holds a GC handle whose target is the current failure message. Each setup
 * step stores its message before it runs, so a load error names the step that failed. A
 * reference-counted lock object and two encoded exit-callback lists make up the rest of the shared
 * state.
 */
using CrtImplementationDetails;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

#nullable disable
internal unsafe partial class Module1
{
    /// <summary>
    /// Each of these statics is marked FixedAddressValueType, so its storage keeps one address for
    /// its lifetime instead of being moved by the garbage collector.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainUnloadHandled;
    [FixedAddressValueType]
    internal static Progress vtableInitProgress;
    [FixedAddressValueType]
    internal static Progress nativeInitProgress;
    [FixedAddressValueType]
    internal static int initializedInDomain;
    [FixedAddressValueType]
    internal static bool isNativeInitialized;
    [FixedAddressValueType]
    internal static Progress processInitProgress;
    [FixedAddressValueType]
    internal static Progress appDomainInitProgress;
    /// <summary>
    /// Encoded end of the per-domain exit list; it starts equal to __onexitbegin_app_domain, which
    /// means the list is empty.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw value of the GCHandle that refers to the lock object, or null when no lock exists;
    /// GetLockHandle turns it back into a GCHandle.
    /// </summary>
    [FixedAddressValueType]
    internal static void* lockHandle;
    /// <summary>
    /// Number of AddLockRef calls not yet matched by a ReleaseLockRef call.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;
    /// <summary>
    /// Capacity of the per-domain exit list in entries, not bytes: 32 entries of 8-byte pointers
    /// fill the 256 bytes that _initatexit_app_domain allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// A pointer stored through EncodePointer must be passed through DecodePointer before it is
    /// dereferenced.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern void* EncodePointer(void* _Ptr);

    [DllImport("ucrtbase.dll", EntryPoint = "strcpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int strcpy_s(sbyte* p0, ulong p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    [DllImport("ucrtbase.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("ucrtbase.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// Copies the path as an ANSI string into the caller's buffer, which must hold at least 260
    /// bytes; when no path is found, the buffer is left untouched and false is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetBamApiDllFullName(sbyte* szBamApiDllFullName)
    {
        bool flag = false;
        string bamLocationPath = null;
        if (torneTec.BusAccess.LocationInfo.BamLocationInfoProvider.GetBamLocation(out bamLocationPath))
        {
            // The managed string becomes a null-terminated ANSI copy on the unmanaged heap, which
            // is freed as soon as strcpy_s has copied it.
            IntPtr hglobalAnsi = Marshal.StringToHGlobalAnsi(bamLocationPath);
            sbyte* ansiPath = (sbyte*) ((IntPtr) hglobalAnsi).ToPointer();
            Module1.strcpy_s(szBamApiDllFullName, 260UL, ansiPath);
            Marshal.FreeHGlobal(hglobalAnsi);
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// The load exception carries both the original failure and the one raised while cleaning up
    /// after it.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage) => throw new ModuleLoadException(errorMessage);

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) => throw new ModuleLoadException(errorMessage, innerException);

    internal static void RegisterModuleUninitializer(EventHandler handler) => ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

    /// <summary>
    /// Reason values 0 and 1 give false; any other value of __scrt_native_dllmain_reason gives
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        switch ((int) Module1.__scrt_native_dllmain_reason)
        {
            case 0:
            case 1:
                return false;
            default:
                return true;
        }
    }

    [SecuritySafeCritical]
    internal static unsafe int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Returns true while setup remains to be done in one of two cases. Either per-process setup
    /// exists but has not run, or native setup exists, has not run for the default domain, and its
    /// startup state is still uninitialized.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitialized() => Module1.HasPerProcess() && !Module1.perProcessInitialized || Module1.HasNative() && !Module1.defaultDomainNativeInitialized && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetModuleStateFlag() => Module1.moduleStateFlag;

    internal static void ResetInitializedInDomain() => Module1.initializedInDomain = 0;

    internal static void ResetDomainUnloadHandled() => Module1.domainUnloadHandled = 0;

    internal static void ResetNativeInitialized() => Module1.isNativeInitialized = false;

    internal static void ResetProcessInitProgress() => Module1.processInitProgress = Progress.NotStarted;

    internal static void ResetVtableInitProgress() => Module1.vtableInitProgress = Progress.NotStarted;

    internal static void ResetAppDomainInitProgress() => Module1.appDomainInitProgress = Progress.NotStarted;

    internal static void ResetNativeInitProgress() => Module1.nativeInitProgress = Progress.NotStarted;

    /// <summary>
    /// The message is stored first so that, if entering the default domain throws,
    /// GetExceptionMessage describes this step.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* t)
    {
        Module1.SetExceptionMessage(t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.CallIntoDefaultDomain();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(LanguageSupport* t)
    {
        Module1.SetExceptionMessage(t, "The C++ module failed to load during registration for the unload events.\n");
        Module1.RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallback() => Module1._app_exit_callback();

    /// <summary>
    /// Runs the exit callback and clears the per-process flag. The native runtime is shut down with
    /// _cexit only when nativeCrtStartedHere is set, and its startup state is then reset to
    /// uninitialized; the method always returns 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        Module1._exit_callback();
        Module1.perProcessInitialized = false;
        if (Module1.nativeCrtStartedHere)
        {
            Module1._cexit();
            Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            Module1.nativeCrtStartedHere = false;
        }
        Module1.defaultDomainNativeInitialized = false;
        return 0;
    }

    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void DomainUnload(object sender, EventArgs e)
    {
        // An initializedInDomain of zero means this domain has nothing to undo; the Exchange lets
        // only the first call go on, because every later call reads back 1.
        if (Module1.initializedInDomain == 0 || Interlocked.Exchange(ref Module1.domainUnloadHandled, 1) != 0)
            return;
        // The decrement result is read before the app-exit callbacks run, so only the last domain
        // to leave does the process-wide teardown in UninitializeProcess.
        int num = Interlocked.Decrement(ref Module1.initializedDomainCount) == 0 ? 1 : 0;
        // Example: with two initialized domains, the first unload takes the count from 2 to 1 and
        // only runs the app exit callback; the second takes it to 0 and also calls
        // UninitializeProcess.
        Module1.InvokeAppExitCallback();
        if (num == 0)
            return;
        Module1.UninitializeProcess();
    }

    /// <summary>
    /// Undoes one Initialize after a failure, in the same way as DomainUnload; any exception raised
    /// here is rethrown together with the original failure through ThrowNestedModuleLoadException.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Cleanup(LanguageSupport* t, Exception innerException)
    {
        try
        {
            int num = Interlocked.Decrement(ref Module1.initializedDomainCount) == 0 ? 1 : 0;
            Module1.InvokeAppExitCallback();
            if (num == 0)
                return;
            Module1.UninitializeProcess();
        }
        catch (Exception nestedException)
        {
            Module1.ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            Module1.ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the GC handle that holds the failure message; DestroyLanguageSupport must be
    /// called afterwards to free it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe LanguageSupport* CreateLanguageSupport(LanguageSupport* t)
    {
        Module1.AllocHandle(t);
        return t;
    }

    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(LanguageSupport* t) => Module1.FreeHandle(t);

    /// <summary>
    /// Raises initializedDomainCount and runs InitializeInDomain. On any failure it undoes the
    /// count through Cleanup and rethrows as ModuleLoadException, carrying the message last stored
    /// in t.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Initialize(LanguageSupport* t)
    {
        bool countRaised = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            Module1.SetExceptionMessage(t, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // Doing the increment and setting the flag together inside the finally block of a
            // constrained region keeps them from being separated partway.
            try
            {
            }
            finally
            {
                // The handlers call Cleanup only when there is an increment to undo.
                Interlocked.Increment(ref Module1.initializedDomainCount);
                countRaised = true;
            }
            Module1.InitializeInDomain(t);
        }
        catch (Exception ex)
        {
            if (countRaised)
                Module1.Cleanup(t, ex);
            // GetExceptionMessage returns whichever message the last step stored, so the error
            // names the step that was running.
            Module1.ThrowModuleLoadException(Module1.GetExceptionMessage(t), ex);
        }
        catch
        {
            if (countRaised)
                Module1.Cleanup(t, null);
            Module1.ThrowModuleLoadException(Module1.GetExceptionMessage(t), null);
        }
    }

    /// <summary>
    /// The first 8 bytes of a LanguageSupport hold a GCHandle as a 64-bit integer; its target is
    /// the message string, which is null until SetExceptionMessage runs.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetExceptionMessage(LanguageSupport* t)
    {
        GCHandle gcHandle = (GCHandle) new IntPtr(*(long*) t);
        return (string) gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe LanguageSupport* SetExceptionMessage(LanguageSupport* t, string exceptionMessage)
    {
        GCHandle gcHandle = (GCHandle) new IntPtr(*(long*) t);
        gcHandle.Target = exceptionMessage;
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(LanguageSupport* t)
    {
        // After the handle is freed, the slot is zeroed, so t must not go to the other handle
        // methods until AllocHandle runs again.
        GCHandle gcHandle = (GCHandle) new IntPtr(*(long*) t);
        gcHandle.Free();
        *(long*) t = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe LanguageSupport* AllocHandle(LanguageSupport* t)
    {
        // GCHandle.Alloc(null) creates a normal handle whose target is filled in later by
        // SetExceptionMessage.
        IntPtr handlePtr = (IntPtr) GCHandle.Alloc(null);
        *(long*) t = (long) handlePtr;
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLockHandle()
    {
        // Returns the handle boxed, or null when no lock handle is stored.
        return Module1.lockHandle != null ? (ValueType) GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle)) : (ValueType) null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value)
    {
        // The old handle value is cleared before AllocLockHandle stores the new lock object.
        Module1.lockHandle = (void*) 0L;
        Module1.AllocLockHandle(value);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLock() => Module1.GetLockObject() != null;

    /// <summary>
    /// The first reference creates the lock object and resets the count. For example, two
    /// AddLockRef calls give a count of 2, and two ReleaseLockRef calls bring it back to 0 and free
    /// the lock handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockRef()
    {
        if (!Module1.HasLock())
        {
            Module1.SetLockObject(new object());
            Module1.lockRefCount = 0;
        }
        ++Module1.lockRefCount;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {
        // When the last reference goes, FreeLockHandle releases the lock object; calls to Add and Release must
        // be balanced.
        --Module1.lockRefCount;
        if (Module1.lockRefCount != 0)
            return;
        Module1.FreeLockHandle();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock() => Monitor.Enter(Module1.GetLockObject());

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock() => Monitor.Exit(Module1.GetLockObject());

    /// <summary>
    /// Returns false without touching Monitor when no lock exists, so the caller knows to skip the
    /// matching exit.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool flag = false;
        if (Module1.HasLock())
        {
            Module1.EnterLock();
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool flag = false;
        if (Module1.HasLock())
        {
            Module1.ExitLock();
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        Module1.AddLockRef();
        return Module1.HasLock();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void TerminateLock() => Module1.ReleaseLockRef();

    /// <summary>
    /// Sets up the module exit list: 256 unmanaged bytes stored through EncodePointer, with begin
    /// equal to end so the list starts empty, and a capacity of 32 entries. It returns 1 only when
    /// the lock is available; otherwise nothing is allocated and 0 is returned.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int num = 0;
        if (Module1.InitializeLock() == flag)
        {
            Module1.__onexitbegin_m = (delegate*<void>*) Module1.EncodePointer((void*) Marshal.AllocHGlobal(256).ToPointer());
            Module1.__onexitend_m = Module1.__onexitbegin_m;
            Module1.__exit_list_size = 32UL;
            num = 1;
        }
        return num;
    }

    /// <summary>
    /// Does the same setup for the per-domain list, but returns 1 even when InitializeLock fails
    /// and nothing is allocated.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (Module1.InitializeLock())
        {
            Module1.__onexitbegin_app_domain = (delegate*<void>*) Module1.EncodePointer((void*) Marshal.AllocHGlobal(256).ToPointer());
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32UL;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle() => typeof (ThisModule).Module.ModuleHandle;

    /// <summary>
    /// The value passed in is not called; it is read as a 32-bit metadata method token, resolved
    /// against this module's handle, and the method's native entry point is returned.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
        IntPtr functionPointer = moduleHandle.ResolveMethodHandle((int) (IntPtr) (void*) methodToken).GetFunctionPointer();
        return (delegate*<void*>) functionPointer.ToPointer();
    }
}
