/// <summary>
/// The second part of Module1: the start-up stages, the exit lists, the global lock object and the
/// module state that the first part reads.
/// </summary>
internal partial class Module1
{
    internal enum __enative_startup_state
    {
        __uninitialized,
        __initializing,
        __initialized,
    }

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int moduleCount;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool initializedNative;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool initializedNativeFromCctor;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool initializedPerProcess;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool entered;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// The last DllMain reason code; uint.MaxValue while no reason is recorded.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe OVR.Allocator* defaultAllocator;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static ulong exitListSize;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate* <void>* onExitBegin;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate* <void>* onExitEnd;

    /// <summary>
    /// The module's start, run by the runtime on the first use of Module1.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    static unsafe Module1()
    {
        CrtImplementationDetails.LanguageSupport support;
        CreateLanguageSupport(&support);
        try
        {
            InitializeModule(&support);
        }
        finally
        {
            DestroyLanguageSupport(&support);
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe void InitializeCore(CrtImplementationDetails.LanguageSupport* support)
    {
        // Each stage sets its failure message before it runs. .NET has one domain per process and
        // runs this once, so no native start-up lock is taken.
        if (System.AppDomain.CurrentDomain.IsDefaultAppDomain())
        {
            // The default domain is entered, so its teardown will be needed.
            entered = true;
            SetManagedHandleMessage((NativeBlock8A*)support, "The C++ module failed to load during native initialization.\n");
            __security_init_cookie();
            initializedNative = true;
            if (__native_startup_state == __enative_startup_state.__uninitialized)
            {
                // This module has no native initializers to run between the two states.
                __native_startup_state = __enative_startup_state.__initializing;
                __native_startup_state = __enative_startup_state.__initialized;
                initializedNativeFromCctor = true;
            }
            SetManagedHandleMessage((NativeBlock8A*)support, "The C++ module failed to load during process initialization.\n");
            _initatexit_m();
            initializedPerProcess = true;
        }
        else if (NeedsInitialization())
        {
            InitializeDefaultAppDomain(support);
        }
        SetManagedHandleMessage((NativeBlock8A*)support, "The C++ module failed to load during appdomain initialization.\n");
        ResetUnloadFlag();
        ResetUnloadGuard();
        ResetInitialized();
        ResetInitState();
        ResetExitState();
        ResetUnloadState();
        ResetStartupState();
        _initatexit_app_domain();
        startupFlag = 1;
        RegisterUnloadEvents(support);
    }

    [System.Security.SecurityCritical]
    internal static unsafe void InitializeDefaultDomain()
    {
        KeepAliveCookie(null);
    }

    [System.Security.SecurityCritical]
    internal static unsafe void UninitializeDefaultDomain()
    {
        if (NeedsUninitialization())
        {
            OnProcessExit(null);
        }
    }

    /// <summary>
    /// This build has both per-process and native start-up stages, so both answer true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasPerProcess()
    {
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasNative()
    {
        return true;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void _exit_callback()
    {
        RunExitList(ref onExitBegin, ref onExitEnd, ref exitListSize);
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }

    [System.Security.SecurityCritical]
    internal static unsafe void RunExitList(ref delegate* <void>* begin, ref delegate* <void>* end, ref ulong size)
    {
        // A list that was never set up, or has already run, has size 0.
        if (size != 0)
        {
            delegate* <void>* first = (delegate* <void>*)DecodePointer(begin);
            delegate* <void>* last = (delegate* <void>*)DecodePointer(end);
            // Entries run from the last placed to the first; each is stored encoded.
            while (--last >= first)
            {
                if (*last != null)
                {
                    ((delegate* <void>)DecodePointer(*last))();
                }
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(first));
            begin = null;
            end = null;
            size = 0;
            // Balances the EnsureStoredValue of the list's _initatexit_ function.
            ReleaseStoredValue();
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe void StoreLockObject(object value)
    {
        if (lockHandle == null)
        {
            lockHandle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(value)).ToPointer();
        }
        else
        {
            System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(lockHandle));
            gcHandle.Target = value;
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static object GetLockObject()
    {
        System.ValueType stored = GetStoredValue();
        return stored != null ? ((System.Runtime.InteropServices.GCHandle)stored).Target : null;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void FreeLockObject()
    {
        System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(lockHandle)).Free();
        lockHandle = null;
    }

    internal static unsafe void DestroyArrayData(OVR.NativeBlock24D* array)
    {
        // The array's first 8 bytes point at its data block.
        FreeMemory((void*)(*(long*)array));
    }
}
