internal partial class Module1
{
    /// <summary>
    /// Progress marker for module initialization. Of the members here, only ResetInitState writes
    /// it, setting it back to NotStarted. FixedAddressValueType gives this static field one fixed
    /// memory location for the life of the app domain, so native code can hold its address.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State InitState;

    /// <summary>
    /// Only ResetInitialized writes this flag here, and it only clears it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isInitialized;

    /// <summary>
    /// Progress marker for startup. ResetStartupState returns it to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State StartupState;

    /// <summary>
    /// Progress marker for exit. ResetExitState returns it to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ExitState;

    /// <summary>
    /// OnUnloadEvent swaps this to 1 with Interlocked.Exchange, so only the first unload event that
    /// finds it at 0 runs the exit work. ResetUnloadGuard sets it back to 0 so the next event can
    /// run again.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int unloadGuard;

    /// <summary>
    /// OnUnloadEvent does nothing while this is 0. ResetUnloadFlag writes 0 here; none of the shown
    /// members sets it to a nonzero value.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int startupFlag;

    /// <summary>
    /// Progress marker for unload. ResetUnloadState returns it to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State UnloadState;

    /// <summary>
    /// Capacity of the app-domain exit table, counted in entries. _initatexit_app_domain sets it to
    /// 32, which is the number of 8-byte pointers that fit in the 256-byte block it allocates.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit table. It holds the value returned by EncodePointer, not a raw
    /// address, so it must go through DecodePointer before it is dereferenced.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate* <void>* __onexitbegin_app_domain;

    /// <summary>
    /// End of the used part of the exit table. It starts equal to the begin pointer, which means
    /// the table is empty.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate* <void>* __onexitend_app_domain;

    /// <summary>
    /// Nesting count for EnterStoredLock and ExitStoredLock. The lock object is freed only when
    /// this count returns to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockDepth;

    /// <summary>
    /// Raw GCHandle value for the stored lock object. GetStoredValue treats null as "no handle" and
    /// otherwise rebuilds the GCHandle from this value.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Windows call that reverses EncodePointer. The exit-table pointers written by the _initatexit
    /// methods hold encoded values and need this call before they can be used.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity, System.Security.SecurityCritical]
    public static extern unsafe void* DecodePointer(void* Ptr);

    /// <summary>
    /// Windows call that encodes a pointer so that it is only usable after DecodePointer. The
    /// _initatexit methods apply it to the exit-table addresses they store.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity, System.Security.SecurityCritical]
    public static extern unsafe void* EncodePointer(void* Ptr);

    /// <summary>
    /// The native bool result is marshalled as a single byte (U1), not the default 4-byte Win32
    /// BOOL. The other LibOVR imports that return bool use the same rule.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern unsafe bool EnumerateDevice(OVR.DeviceHandle* handle, OVR.DeviceEnumerationArgs* args);

    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* __RTDynamicCast(void* inPtr, int vfDelta, void* sourceType, void* targetType, int isReference);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.Profile* GetProfile(OVR.ProfileManager* manager, OVR.ProfileType type);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.DeviceManager* GetDeviceManager();

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseDevice(OVR.DeviceHandle* handle);

    /// <summary>
    /// The C++ runtime's allocating operator new, imported with the cdecl convention. The @ prefix
    /// lets the keyword serve as a method name. The placement overload further down does not
    /// allocate; memory from this one is released through delete.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong size);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.DeviceBase* GetDeviceBase(OVR.DeviceHandle* handle);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.DeviceType GetDeviceType(OVR.DeviceHandle* handle);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern unsafe bool IsDeviceOpen(OVR.DeviceHandle* handle);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern unsafe bool IsDeviceClosed(OVR.DeviceHandle* handle);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.DeviceHandle* MergeDeviceHandles(OVR.DeviceHandle* handle, OVR.DeviceHandle* other);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CloseDeviceHandle(OVR.DeviceHandle* handle);

    /// <summary>
    /// Native release of a reference-counted LibOVR object. The typed ReleaseRefCount overloads
    /// below cast their argument to RefCountImplCore and forward to this call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseRefCount(OVR.RefCountImplCore* obj);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteThread(OVR.Thread* thread);

    /// <summary>
    /// C runtime free routine, imported with the cdecl convention.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeMemory(void* ptr);

    /// <summary>
    /// Native copy of a C++ exception_ptr. CopyExceptionPtr forwards to it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* destination, void* source);

    /// <summary>
    /// C++ runtime operator delete. DestroyDeviceHandle calls it when bit 0 of its flags is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* ptr);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern unsafe bool GetDeviceInfo(OVR.DeviceHandle* handle, OVR.DeviceInfo* info);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.MessageHandler* GetMessageHandler(OVR.MessageHandler* handler);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseMessageHandler(OVR.MessageHandler* handler);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AddMessageHandlerRef(OVR.MessageHandler* handler);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern unsafe bool IsMessageHandlerActive(OVR.MessageHandler* handler);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.Log* GetLog();

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetLogAllocator(OVR.Log* log, OVR.Allocator* allocator);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReleaseSensorFusion(OVR.SensorFusion* fusion);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.ColorScale* GetSensorFrame(OVR.SensorFusion* fusion, OVR.ColorScale* result, float delta);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.Lock* GetMessageHandlerLock(OVR.MessageHandler* handler);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ResetSensorFusion(OVR.SensorFusion* fusion);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern unsafe bool IsSensorAttached(OVR.SensorFusion* fusion, OVR.SensorDevice* sensor);

    [System.Runtime.InteropServices.DllImport("LibOVR")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe OVR.SensorFusion* AttachSensorDevice(OVR.SensorFusion* fusion, OVR.SensorDevice* sensor);

    /// <summary>
    /// Windows critical-section release. The Lock helpers below pass OVR.Lock pointers straight
    /// into it, so a Lock must begin with its critical section.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

    [System.Runtime.InteropServices.DllImport("msvcrt")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int code);

    [System.Runtime.InteropServices.DllImport("msvcrt")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint milliseconds);

    /// <summary>
    /// Runs the C runtime's exit processing. OnProcessExit calls it only when native startup was
    /// done from the static constructor.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Forwards the copy to the native runtime, then returns target. Returning the target lets the
    /// call chain the way a C++ assignment operator does (the method carries SpecialName).
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.exception_ptr* CopyExceptionPtr(std.exception_ptr* target, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(target, _Rhs);
        return target;
    }

    internal static unsafe void CopyIteratorBase(std._Iterator_base12* iterator, std._Container_base12* _Parent)
    {
        // A null parent leaves the iterator unchanged. Otherwise the first 8 bytes of the parent
        // are copied into the first 8 bytes of the iterator.
        if (_Parent != null)
        {
            *(long*)iterator = *(long*)_Parent;
        }
    }

    /// <summary>
    /// Returns target without reading source, so neither block is changed by this call.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ExceptionRef* AssignExceptionRef(std.ExceptionRef* target, std.ExceptionRef* source)
    {
        return target;
    }

    /// <summary>
    /// This overload and the two that follow reinterpret their argument as RefCountImplCore and
    /// release it natively. The cast requires each of these types to begin with the reference-count
    /// core.
    /// </summary>
    internal static unsafe void ReleaseRefCount(OVR.CursorPosition* obj)
    {
        ReleaseRefCount((OVR.RefCountImplCore*)obj);
    }

    internal static unsafe void ReleaseRefCount(OVR.ViewerCursor* obj)
    {
        ReleaseRefCount((OVR.RefCountImplCore*)obj);
    }

    internal static unsafe void ReleaseRefCountImpl(OVR.RefCountImpl* obj)
    {
        ReleaseRefCount((OVR.RefCountImplCore*)obj);
    }

    /// <summary>
    /// Closes the handle, and when bit 0 of flags is set also frees the block itself. For example,
    /// flags 1 closes and deletes, while flags 0 only closes. The pointer is returned either way,
    /// but after a delete it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyDeviceHandle(OVR.NativeBlock16B* handle, uint flags)
    {
        CloseDeviceHandle((OVR.DeviceHandle*)handle);
        if ((flags & 0x00000001) != 0)
        {
            delete(handle);
        }
        return handle;
    }

    /// <summary>
    /// This overload and the ones for NativeBlock16C and NativeBlock16B read a 16-byte block as a
    /// DeviceHandle and close it natively.
    /// </summary>
    internal static unsafe void CloseDeviceHandle(OVR.NativeBlock16D* handle)
    {
        CloseDeviceHandle((OVR.DeviceHandle*)handle);
    }

    internal static unsafe void CloseDeviceHandle(OVR.NativeBlock16C* handle)
    {
        CloseDeviceHandle((OVR.DeviceHandle*)handle);
    }

    /// <summary>
    /// The first 8 bytes of the block hold a GCHandle stored as an integer. The handle is rebuilt
    /// from that value and its target cast to MessageHandlerImpl. A null target returns null. A
    /// zeroed block makes GCHandle.FromIntPtr throw InvalidOperationException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe RiftDotNet.x64.MessageHandlerImpl GetManagedMessageHandler(NativeBlock8B* handle)
    {
        System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)handle));
        return (RiftDotNet.x64.MessageHandlerImpl)(gcHandle.Target);
    }

    /// <summary>
    /// Returns its argument unchanged. The NativeInt4C overload below does the same.
    /// </summary>
    internal static unsafe OVR.NativeInt4D* Identity(OVR.NativeInt4D* value)
    {
        return value;
    }

    internal static unsafe OVR.NativeInt4C* Identity(OVR.NativeInt4C* value)
    {
        return value;
    }

    internal static unsafe void CloseDeviceHandle(OVR.NativeBlock16B* handle)
    {
        CloseDeviceHandle((OVR.DeviceHandle*)handle);
    }

    /// <summary>
    /// Returns the shared defaultAllocator pointer as it is; this call allocates nothing.
    /// </summary>
    internal static unsafe OVR.Allocator* GetDefaultAllocator()
    {
        return defaultAllocator;
    }

    /// <summary>
    /// Turns a native message into the managed wrapper chosen by its type tag. The wrapper is built
    /// from the same pointer, so the native message must stay alive while the wrapper reads it. The
    /// handler argument is not read.
    /// </summary>
    internal static unsafe RiftDotNet.IMessage CreateMessage(RiftDotNet.x64.MessageHandler* handler, OVR.Message* message)
    {
        // Every native message begins with its type tag, read before any cast to a specific
        // message layout.
        int type = message->Type;
        switch (type)
        {
            case (int)OVR.MessageType.LatencyTestSamples:
                return new RiftDotNet.x64.MessageLatencyTestSamples((OVR.MessageLatencyTestSamples*)message);
            // A None message yields null rather than an exception, so callers must check for null.
            case (int)OVR.MessageType.None:
                return null;
            // Added and removed events share the MessageDeviceStatus layout, so both tags map to
            // one wrapper.
            case (int)OVR.MessageType.DeviceAdded:
            case (int)OVR.MessageType.DeviceRemoved:
                return new RiftDotNet.x64.MessageDeviceStatus((OVR.MessageDeviceStatus*)message);
            case (int)OVR.MessageType.BodyFrame:
                return new RiftDotNet.x64.MessageBodyFrame((OVR.MessageBodyFrame*)message);
            case (int)OVR.MessageType.LatencyTestColorDetected:
                return new RiftDotNet.x64.MessageLatencyTestColorDetected((OVR.MessageLatencyTestColorDetected*)message);
            case (int)OVR.MessageType.LatencyTestStarted:
                return new RiftDotNet.x64.MessageLatencyTestStarted((OVR.MessageLatencyTestStarted*)message);
            case (int)OVR.MessageType.LatencyTestButton:
                return new RiftDotNet.x64.MessageLatencyTestButton((OVR.MessageLatencyTestButton*)message);
            default:
                // Any tag not listed above throws an exception whose message includes the tag's
                // numeric value.
                throw new System.ArgumentException(string.Format("Unknown message type: {0}", type));
        }
    }

    /// <summary>
    /// The first 8 bytes of the array block hold the address of its data, and each Color takes 4
    /// bytes. With data at 0x1000 and index 3, the result is 0x100C. The index is not checked
    /// against a length here, so the caller must keep it in range.
    /// </summary>
    internal static unsafe OVR.Color* GetColorAt(OVR.NativeBlock24B* array, ulong index)
    {
        return (OVR.Color*)((long)(index*4)+*(long*)array);
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and writes its integer form into the first 8
    /// bytes of the block. SetManagedHandleTarget fills in the target later. Each call must be
    /// matched by FreeManagedHandle, or the handle stays allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe NativeBlock8B* AllocManagedHandle(NativeBlock8B* handle)
    {
        *(long*)handle = (long)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        return handle;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeManagedHandle(NativeBlock8B* handle)
    {
        // After freeing, the block is zeroed, so a second free on the same block reaches
        // FromIntPtr with zero and throws instead of freeing a stale handle.
        System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)handle));
        gcHandle.Free();
        *(long*)handle = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe NativeBlock8B* SetManagedHandleTarget(NativeBlock8B* handle, RiftDotNet.x64.MessageHandlerImpl t)
    {
        // Only the target changes. The handle value stored in the block stays the same, so any
        // copies of that value still refer to the new target.
        System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)handle));
        gcHandle.Target = t;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe RiftDotNet.x64.MessageHandlerImpl GetManagedHandleTarget(NativeBlock8B* handle)
    {
        // Same lookup as GetManagedMessageHandler: the stored handle is rebuilt and its target
        // cast to MessageHandlerImpl.
        System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)handle));
        return (RiftDotNet.x64.MessageHandlerImpl)(gcHandle.Target);
    }

    /// <summary>
    /// Color needs no teardown, so disposing one, or an array of them (DisposeColorArray), does
    /// nothing.
    /// </summary>
    internal static unsafe void DisposeColor(OVR.Color* p)
    {
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool AlwaysTrue()
    {
        return true;
    }

    /// <summary>
    /// Placement form of new: it returns ptr without allocating, and the size n is not read. The
    /// matching two-argument delete further down is likewise empty.
    /// </summary>
    internal static unsafe void* @new(ulong n, void* ptr)
    {
        return ptr;
    }

    /// <summary>
    /// Returns the constant 4 and does not read the policy. GetArrayDefaultLength, by contrast,
    /// reads the value that SetArrayDefaultCapacity stores.
    /// </summary>
    internal static unsafe ulong GetArrayDefaultCapacity(OVR.ArrayDefaultPolicy* policy)
    {
        return 4;
    }

    /// <summary>
    /// Writes capacity into the first 8 bytes of the policy. GetArrayDefaultLength reads it back
    /// from there.
    /// </summary>
    internal static unsafe void SetArrayDefaultCapacity(OVR.ArrayDefaultPolicy* policy, ulong capacity)
    {
        *(long*)policy = (long)capacity;
    }

    /// <summary>
    /// Returns 0 whatever the policy holds, and IsArrayDefaultEmpty below returns false whatever it
    /// holds.
    /// </summary>
    internal static unsafe ulong GetArrayDefaultSize(OVR.ArrayDefaultPolicy* policy)
    {
        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsArrayDefaultEmpty(OVR.ArrayDefaultPolicy* policy)
    {
        return false;
    }

    internal static unsafe ulong GetArrayDefaultLength(OVR.ArrayDefaultPolicy* policy)
    {
        return (ulong)(*(long*)policy);
    }

    /// <summary>
    /// Assignment zeroes the target's stored value and does not read other. After it,
    /// GetArrayDefaultLength on the target returns 0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe OVR.ArrayDefaultPolicy* AssignArrayDefaultPolicy(OVR.ArrayDefaultPolicy* policy, OVR.ArrayDefaultPolicy* other)
    {
        *(long*)policy = 0;
        return policy;
    }

    internal static unsafe void DisposeColorArray(OVR.Color* p, ulong count)
    {
    }

    /// <summary>
    /// All three array destroy helpers pass their block to DestroyArrayData through the
    /// NativeBlock24D view. This relies on the three 24-byte layouts matching at the start.
    /// </summary>
    internal static unsafe void DestroyArrayHandle(OVR.NativeBlock24C* array)
    {
        DestroyArrayData((OVR.NativeBlock24D*)array);
    }

    internal static unsafe void DestroyColorArray(OVR.NativeBlock24B* array)
    {
        DestroyArrayData((OVR.NativeBlock24D*)array);
    }

    internal static unsafe void DestroyArrayRef(OVR.NativeBlock24A* array)
    {
        DestroyArrayData((OVR.NativeBlock24D*)array);
    }

    /// <summary>
    /// The body is empty, so log messages routed here produce no output.
    /// </summary>
    internal static unsafe void LogMessage(RiftDotNet.x64.Log4Net* logger, OVR.LogMessageType messageType, sbyte* fmt, sbyte* argList)
    {
    }

    internal static unsafe void DestroyDefaultAllocator(OVR.DefaultAllocator* allocator)
    {
    }

    internal static unsafe void DestroyAllocator(OVR.Allocator* allocator)
    {
    }

    internal static unsafe void delete(void* ptr, void* place)
    {
    }

    /// <summary>
    /// The Lock pointer is passed directly as the critical section. Leave must be called on the
    /// same thread that entered, because a critical section is owned by one thread.
    /// </summary>
    internal static unsafe void LeaveLockCritical(OVR.Lock* lockObject)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)lockObject);
    }

    internal static unsafe void LeaveLockerCritical(OVR.Lock.Locker* locker)
    {
        // The locker's first 8 bytes hold the Lock pointer that EnterLocker saved, so this leaves
        // the same lock that was entered.
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)(*(long*)locker));
    }

    internal static unsafe void EnterLockCritical(OVR.Lock* lockObject)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)lockObject);
    }

    /// <summary>
    /// Saves plock in the locker before entering, so that LeaveLockerCritical can find the lock
    /// again. The call blocks until the critical section is acquired. Pair each call with
    /// LeaveLockerCritical on the same thread.
    /// </summary>
    internal static unsafe OVR.Lock.Locker* EnterLocker(OVR.Lock.Locker* locker, OVR.Lock* plock)
    {
        *(long*)locker = (long)plock;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)plock);
        return locker;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessAttaching()
    {
        // uint.MaxValue acts as the "no reason recorded" value. Any other recorded reason counts
        // as attaching.
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessAttached()
    {
        // 1 is the Windows DLL_PROCESS_ATTACH reason code.
        return __native_dllmain_reason == 1;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessDetached()
    {
        // 0 is the Windows DLL_PROCESS_DETACH reason code.
        return __native_dllmain_reason == 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsUnloading()
    {
        // True when no reason is recorded, or when the reason is neither attach nor detach. Reason
        // 2 gives true; reasons 0 and 1 give false; uint.MaxValue gives true.
        return !IsProcessAttaching() || (!IsProcessAttached() && !IsProcessDetached());
    }

    internal static void ThrowNestedLoadFailure(System.Exception innerException, System.Exception nestedException)
    {
        // nestedException is null when the cleanup failure was not a System.Exception.
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadFailure(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadFailure(string errorMessage, System.Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    internal static void AddUninitializeHandler(System.EventHandler handler)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// The cookie argument is not read, and the method always returns 0.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        // && binds tighter than ||, so two conditions are tested. Either the per-process part
        // exists and is not initialized, or the native part exists, is not initialized and its
        // startup state is still __uninitialized. For example, a native part stuck in any other
        // startup state does not count as needing initialization.
        return HasPerProcess() && !initializedPerProcess || (HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        // Reports the entered flag as it is; that flag is not set by any member shown here.
        return entered;
    }

    internal static void ResetUnloadFlag()
    {
        // This clears startupFlag, after which OnUnloadEvent does nothing. ResetUnloadGuard clears
        // unloadGuard instead, which lets the next unload event run.
        startupFlag = 0;
    }

    internal static void ResetUnloadGuard()
    {
        unloadGuard = 0;
    }

    internal static void ResetInitialized()
    {
        isInitialized = false;
    }

    internal static void ResetInitState()
    {
        InitState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetExitState()
    {
        ExitState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetUnloadState()
    {
        UnloadState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetStartupState()
    {
        StartupState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* support)
    {
        // The failure message is set before the work starts. If InitializeDefaultDomain throws,
        // InitializeModule's handler then reports this stage's message.
        SetManagedHandleMessage((NativeBlock8A*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* support)
    {
        SetManagedHandleMessage((NativeBlock8A*)support, "The C++ module failed to load during registration for the unload events.\n");
        // Registers OnUnloadEvent for the uninitializer's unload notifications. The message set
        // just before covers a failure during this registration.
        AddUninitializeHandler(OnUnloadEvent);
    }

    [System.Security.SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [System.Security.SecurityCritical]
    internal static unsafe int OnProcessExit(void* cookie)
    {
        // Exit callbacks run first, then the per-process flag is cleared. _cexit runs, and the
        // native startup state is reset, only if native startup came from the static constructor.
        // The native flag is cleared in every case. The cookie is not read, and the result is
        // always 0.
        _exit_callback();
        initializedPerProcess = false;
        if (initializedNativeFromCctor)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            initializedNativeFromCctor = false;
        }
        initializedNative = false;
        return 0;
    }

    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnUnloadEvent(System.Object source, System.EventArgs arguments)
    {
        // Both conditions must hold: startupFlag is nonzero and this caller is the one that
        // swapped unloadGuard from 0 to 1. Any further event is ignored until ResetUnloadGuard
        // runs.
        if (startupFlag != 0 && System.Threading.Interlocked.Exchange(ref unloadGuard, 1) == 0)
        {
            // Interlocked.Decrement is atomic, so exactly one module sees the count reach 0. For
            // example, with moduleCount at 2 the count drops to 1: the exit callback still runs,
            // but the default domain stays initialized.
            bool isLast = System.Threading.Interlocked.Decrement(ref moduleCount) == 0;
            RunAppExitCallback();
            if (isLast)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undoes InitializeModule's increment of moduleCount after a failed load. If the cleanup
    /// itself throws, the failure is rethrown as a nested load exception that carries the original
    /// error as well.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough, System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void ReleaseLoaderGuard(CrtImplementationDetails.LanguageSupport* support, System.Exception innerException)
    {
        try
        {
            bool isLast = System.Threading.Interlocked.Decrement(ref moduleCount) == 0;
            RunAppExitCallback();
            if (isLast)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (System.Exception exception)
        {
            ThrowNestedLoadFailure(innerException, exception);
        }
        catch
        {
            ThrowNestedLoadFailure(innerException, null);
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* CreateLanguageSupport(CrtImplementationDetails.LanguageSupport* support)
    {
        // Allocates the GCHandle in the support block that holds the current failure message.
        // DestroyLanguageSupport frees it.
        AllocManagedHandle((NativeBlock8A*)support);
        return support;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* support)
    {
        FreeManagedHandle((NativeBlock8A*)support);
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough, System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void InitializeModule(CrtImplementationDetails.LanguageSupport* support)
    {
        // Tells the handlers whether moduleCount was already raised and so must be lowered again.
        bool incremented = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetManagedHandleMessage((NativeBlock8A*)support, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in the finally block of an empty try inside a constrained region,
            // where a thread abort cannot interrupt it. This keeps the count and the incremented
            // flag in step.
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref moduleCount);
                incremented = true;
            }
            // If InitializeCore throws, control goes to the handlers below. They read back the
            // failure message from whichever stage last set it.
            InitializeCore(support);
        }
        catch (System.Exception exception)
        {
            if (incremented)
            {
                ReleaseLoaderGuard(support, exception);
            }
            // Control never returns from here: either ReleaseLoaderGuard throws a nested failure,
            // or this call throws a module load exception carrying the stage message.
            ThrowModuleLoadFailure(GetManagedHandleMessage((NativeBlock8A*)support), exception);
        }
        catch
        {
            if (incremented)
            {
                ReleaseLoaderGuard(support, null);
            }
            ThrowModuleLoadFailure(GetManagedHandleMessage((NativeBlock8A*)support), null);
        }
    }

    /// <summary>
    /// Same handle scheme as the NativeBlock8B overload, but the target here is the failure message.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe NativeBlock8A* AllocManagedHandle(NativeBlock8A* handle)
    {
        *(long*)handle = (long)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        return handle;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeManagedHandle(NativeBlock8A* handle)
    {
        // Zeroing the block after Free turns a second free into a thrown exception rather than a
        // release of a stale handle.
        System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)handle));
        gcHandle.Free();
        *(long*)handle = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe NativeBlock8A* SetManagedHandleMessage(NativeBlock8A* handle, string t)
    {
        // Each stage overwrites the message, so a failure reports the most recent stage that set
        // one.
        System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)handle));
        gcHandle.Target = t;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe string GetManagedHandleMessage(NativeBlock8A* handle)
    {
        System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)handle));
        // Returns null if no message has been set, since the handle starts with a null target.
        return (string)(gcHandle.Target);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe System.ValueType GetStoredValue()
    {
        // A null lockHandle yields null. Otherwise the GCHandle is rebuilt from the raw value and
        // returned boxed.
        return lockHandle != null ? (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(lockHandle)) : null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void SetStoredValue(object value)
    {
        // lockHandle is cleared before StoreLockObject stores the new object.
        lockHandle = null;
        StoreLockObject(value);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasStoredValue()
    {
        // Whether a lock object exists is decided by GetLockObject, not by reading lockHandle.
        return GetLockObject() != null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterStoredLock()
    {
        // The first call creates a fresh lock object and sets the depth to 0, and the increment
        // below then makes it 1. Three nested calls leave lockDepth at 3.
        if (!HasStoredValue())
        {
            SetStoredValue(new System.Object());
            lockDepth = 0;
        }
        lockDepth = lockDepth+1;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitStoredLock()
    {
        // Calls must balance EnterStoredLock: only the call that brings lockDepth to exactly 0
        // frees the lock object. For example, from a depth of 3 it is the third call.
        lockDepth = lockDepth-1;
        if (lockDepth == 0)
        {
            FreeLockObject();
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterStoredMonitor()
    {
        // Monitor.Enter throws ArgumentNullException on a null object. TryEnterStoredMonitor
        // checks for the object first.
        System.Threading.Monitor.Enter(GetLockObject());
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitStoredMonitor()
    {
        System.Threading.Monitor.Exit(GetLockObject());
    }

    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static bool TryEnterStoredMonitor()
    {
        // The result is true only when the monitor was actually entered, so the caller should exit
        // it only on true.
        bool entered = false;
        if (HasStoredValue())
        {
            EnterStoredMonitor();
            entered = true;
        }
        return entered;
    }

    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static bool TryExitStoredMonitor()
    {
        // The result is true only when a lock object existed and its monitor was exited.
        bool exited = false;
        if (HasStoredValue())
        {
            ExitStoredMonitor();
            exited = true;
        }
        return exited;
    }

    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static bool EnsureStoredValue()
    {
        // The depth always goes up here, even when the result is false, so every call needs a
        // matching ReleaseStoredValue.
        EnterStoredLock();
        return HasStoredValue();
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseStoredValue()
    {
        ExitStoredLock();
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        // The 256-byte table holds 32 pointers of 8 bytes each. The end pointer starts equal to
        // the begin pointer, meaning no entries yet. The result is 1 when the table was set up and
        // 0 when no lock object exists. AllocHGlobal throws OutOfMemoryException if the allocation
        // fails.
        if (EnsureStoredValue())
        {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            onExitBegin = (delegate* <void>*)EncodePointer(memory.ToPointer());
            onExitEnd = onExitBegin;
            exitListSize = 32;
            result = 1;
        }
        return result;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        // Sets up the app-domain exit table the same way as _initatexit_m. It returns 1 even when
        // EnsureStoredValue reports no lock object and the table is not set up.
        if (EnsureStoredValue())
        {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate* <void>*)EncodePointer(memory.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle()
    {
        // Handle of the module that defines ThisModule; ResolveMethodPointer resolves method
        // tokens against it.
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate* <void*> ResolveMethodPointer(delegate* <void*> methodToken)
    {
        System.RuntimeMethodHandle methodHandle;
        System.ModuleHandle module = GetThisModuleHandle();
        // The argument holds a metadata method token, not an address. It is cut to its low 32
        // bits, resolved within this module, and the resolved method's native entry point is
        // returned.
        methodHandle = module.ResolveMethodHandle((int)methodToken);
        System.IntPtr pointer = methodHandle.GetFunctionPointer();
        return (delegate* <void*>)pointer.ToPointer();
    }
}
