/*
 * Tests that the native helpers on Module1 turn raw message structs into managed wrapper objects,
 * index and free native arrays, release device handles and reference counts, take a recursive
 * native lock, and answer process state from a stored reason code. Each test builds the native
 * layout by hand, in stack or NativeMemory blocks, and checks the results through pointers.
 * AllocatedBytes reads glibc's malloc statistics, so a test can tell whether a 1 MiB block was
 * freed. DllMainReasonRules changes a shared static and puts it back at the end.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class NativeTests
{
    /// <summary>
    /// Mirrors glibc's mallinfo2 result: ten size_t fields in declaration order, so the struct can
    /// be returned by value from the native call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct MallocInfo
    {
        internal nuint Arena, Ordblks, Smblks, Hblks, Hblkhd, Usmblks, Fsmblks, Uordblks, Fordblks, Keepcost;
    }

    [DllImport("libc", EntryPoint = "mallinfo2")]
    private static extern MallocInfo MallocStatistics();

    // Freeing a block this large lowers the bytes that malloc has handed out by far more than
    // what other threads allocate meanwhile.
    private const int Large = 1 << 20;

    private static long AllocatedBytes()
    {
        MallocInfo info = MallocStatistics();
        // Adds the bytes in use by heap chunks to the bytes held in mmapped blocks, so a freed
        // block counts whichever way malloc served it.
        return (long)(info.Uordblks + info.Hblkhd);
    }

    private static OVR.Color Color(byte r, byte g, byte b, byte a) => new OVR.Color { R = r, G = g, B = b, A = a };

    [Fact]
    public void CreateMessageCopiesEachMessageType()
    {
        OVR.MessageBodyFrame frame = default;
        frame.Base.Type = (int)OVR.MessageType.BodyFrame;
        frame.Acceleration = new System.Numerics.Vector3(1, 2, 3);
        frame.RotationRate = new System.Numerics.Vector3(4, 5, 6);
        frame.MagneticField = new System.Numerics.Vector3(7, 8, 9);
        frame.Temperature = 10;
        frame.TimeDelta = 11;
        // CreateMessage reads the type through the Message pointer and picks the wrapper class
        // from it.
        RiftDotNet.x64.MessageBodyFrame body = Assert.IsType<RiftDotNet.x64.MessageBodyFrame>(Module1.CreateMessage(null, (OVR.Message*)&frame));
        // Clearing the native field after the call proves the wrapper keeps its own copy, because
        // the assert still expects (1, 2, 3).
        frame.Acceleration = default;
        Assert.Equal((OVR.MessageType.BodyFrame, new System.Numerics.Vector3(1, 2, 3), new System.Numerics.Vector3(4, 5, 6), new System.Numerics.Vector3(7, 8, 9), 10f, 11f),
            (body.Type, body.Acceleration, body.RotationRate, body.MagneticField, body.Temperature, body.TimeDelta));

        OVR.MessageDeviceStatus status = default;
        status.Handle.Record = (void*)0x1234;
        // Both device event types map to the same wrapper class, and each keeps its own type
        // value.
        foreach (OVR.MessageType type in new[] { OVR.MessageType.DeviceAdded, OVR.MessageType.DeviceRemoved })
        {
            status.Base.Type = (int)type;
            RiftDotNet.x64.MessageDeviceStatus device = Assert.IsType<RiftDotNet.x64.MessageDeviceStatus>(Module1.CreateMessage(null, (OVR.Message*)&status));
            Assert.Equal(type, device.Type);
            Assert.True(device.Handle.Record == (void*)0x1234);
        }

        OVR.Color* colors = stackalloc OVR.Color[] { Color(1, 2, 3, 4), Color(5, 6, 7, 8), Color(9, 10, 11, 12) };
        OVR.MessageLatencyTestSamples samples = default;
        samples.Base.Type = (int)OVR.MessageType.LatencyTestSamples;
        // Size 3 sets how many colors are copied into the managed Samples array.
        samples.Samples = new OVR.NativeBlock24B { Data = colors, Size = 3, Capacity = 3 };
        RiftDotNet.x64.MessageLatencyTestSamples copied = Assert.IsType<RiftDotNet.x64.MessageLatencyTestSamples>(Module1.CreateMessage(null, (OVR.Message*)&samples));
        Assert.Equal(new[] { colors[0], colors[1], colors[2] }, copied.Samples);

        OVR.MessageLatencyTestColorDetected detected = default;
        detected.Base.Type = (int)OVR.MessageType.LatencyTestColorDetected;
        detected.Elapsed = 0.25;
        detected.DetectedValue = colors[0];
        detected.TargetValue = colors[1];
        RiftDotNet.x64.MessageLatencyTestColorDetected color = Assert.IsType<RiftDotNet.x64.MessageLatencyTestColorDetected>(Module1.CreateMessage(null, (OVR.Message*)&detected));
        Assert.Equal((OVR.MessageType.LatencyTestColorDetected, 0.25, colors[0], colors[1]), (color.Type, color.Elapsed, color.DetectedValue, color.TargetValue));

        OVR.MessageLatencyTestStarted started = default;
        started.Base.Type = (int)OVR.MessageType.LatencyTestStarted;
        started.TargetValue = colors[2];
        RiftDotNet.x64.MessageLatencyTestStarted start = Assert.IsType<RiftDotNet.x64.MessageLatencyTestStarted>(Module1.CreateMessage(null, (OVR.Message*)&started));
        Assert.Equal((OVR.MessageType.LatencyTestStarted, colors[2]), (start.Type, start.TargetValue));

        // The button message carries nothing beyond its type, so a bare Message is enough.
        OVR.Message button = new OVR.Message { Type = (int)OVR.MessageType.LatencyTestButton };
        Assert.Equal(OVR.MessageType.LatencyTestButton, Assert.IsType<RiftDotNet.x64.MessageLatencyTestButton>(Module1.CreateMessage(null, &button)).Type);
    }

    [Fact]
    public void CreateMessageGivesNullForNoneAndThrowsForUnknown()
    {
        OVR.Message* message = stackalloc OVR.Message[1];
        *message = default;
        // The default struct has type 0, which gives null instead of a wrapper.
        Assert.Null(Module1.CreateMessage(null, message));
        message->Type = 0x200;
        // 0x200 appears in the exception message in decimal, as 512.
        Assert.Equal("Unknown message type: 512", Assert.Throws<ArgumentException>(() => Module1.CreateMessage(null, message)).Message);
    }

    [Fact]
    public void NativeArrays()
    {
        // The 1 MiB block makes its release visible in AllocatedBytes, and Capacity Large / 4 fits
        // that block if each Color takes 4 bytes.
        OVR.NativeBlock24B array = new OVR.NativeBlock24B { Data = (OVR.Color*)NativeMemory.Alloc(Large), Size = 3, Capacity = Large / 4 };
        array.Data[2] = Color(9, 8, 7, 6);
        // Index 2 must land at byte offset 8, which is 2 × 4 bytes.
        Assert.True(Module1.GetColorAt(&array, 2) == (OVR.Color*)((byte*)array.Data + 8));
        Assert.Equal(Color(9, 8, 7, 6), *Module1.GetColorAt(&array, 2));

        OVR.ArrayDefaultPolicy policy;
        Module1.SetArrayDefaultCapacity(&policy, 16);
        // The length reported is the capacity that was just set.
        Assert.Equal(16UL, Module1.GetArrayDefaultLength(&policy));

        long allocated = AllocatedBytes();
        Module1.DestroyColorArray(&array);
        // Only freeing Data can lower the allocated bytes by more than half a megabyte.
        Assert.True(allocated - AllocatedBytes() > Large / 2);
    }

    [Fact]
    public void DeviceHandlesCloseAndFreeOnlyWithBitZero()
    {
        // The int at index 2, byte offset 8, works as the count that each release lowers.
        int* record = (int*)NativeMemory.AllocZeroed(16);
        record[2] = 3;
        OVR.DeviceHandle* handle = (OVR.DeviceHandle*)NativeMemory.Alloc(Large);
        handle->Record = record;
        long allocated = AllocatedBytes();
        // With flag 0 the call returns the handle, clears Record and lowers the count from 3 to 2.
        // The small drop in allocated bytes shows the 1 MiB handle block is kept.
        Assert.True(Module1.DestroyDeviceHandle((OVR.NativeBlock16B*)handle, 0) == handle);
        Assert.True(handle->Record == null);
        Assert.Equal(2, record[2]);
        Assert.True(allocated - AllocatedBytes() < Large / 2);
        // A cleared handle is left alone.
        Module1.CloseDeviceHandle((OVR.NativeBlock16B*)handle);
        Assert.Equal(2, record[2]);

        // Lowers the same count directly, from 2 to 1.
        Module1.ReleaseRefCountImpl((OVR.RefCountImpl*)record);
        Assert.Equal(1, record[2]);
        handle->Record = record;
        // With flag 1 the handle block itself is freed. The baseline from before the first destroy
        // still applies, because that call freed nothing large.
        Module1.DestroyDeviceHandle((OVR.NativeBlock16B*)handle, 1);
        Assert.True(allocated - AllocatedBytes() > Large / 2);
    }

    [Fact]
    public void NativeLockMakesAnotherThreadWait()
    {
        // 40 zeroed bytes serve as the lock's storage.
        OVR.Lock* nativeLock = (OVR.Lock*)NativeMemory.AllocZeroed(40);
        OVR.Lock.Locker locker;
        Module1.EnterLocker(&locker, nativeLock);
        // The same thread enters again without blocking, so the lock is recursive.
        Module1.EnterLockCritical(nativeLock);
        bool entered = false;
        System.Threading.Thread other = new System.Threading.Thread(() =>
        {
            Module1.EnterLockCritical(nativeLock);
            entered = true;
            Module1.LeaveLockCritical(nativeLock);
        });
        other.Start();
        // The 200 ms timeout running out shows the other thread is still waiting.
        Assert.False(other.Join(200));
        // The owner entered twice, so it must leave twice before the other thread gets in.
        Module1.LeaveLockCritical(nativeLock);
        Assert.False(other.Join(200));
        // Leaving through the locker removes the last entry, so the waiting thread can get in.
        Module1.LeaveLockerCritical(&locker);
        // A finished Join also makes the thread's write to entered visible here.
        Assert.True(other.Join(5000));
        Assert.True(entered);
        NativeMemory.Free(nativeLock);
    }

    [Theory]
    [InlineData(1u, true, true, false, false)]
    [InlineData(0u, true, false, true, false)]
    [InlineData(2u, true, false, false, true)]
    [InlineData(uint.MaxValue, false, false, false, true)]
    public void DllMainReasonRules(uint reason, bool attaching, bool attached, bool detached, bool unloading)
    {
        // The reason is shared static state, so it is saved here and restored after the assert.
        uint recorded = Module1.__native_dllmain_reason;
        Module1.__native_dllmain_reason = reason;
        // Reason 1 gives attaching and attached; 0 gives attaching and detached; 2 gives attaching
        // and unloading; uint.MaxValue gives only unloading.
        Assert.Equal((attaching, attached, detached, unloading), (Module1.IsProcessAttaching(), Module1.IsProcessAttached(), Module1.IsProcessDetached(), Module1.IsUnloading()));
        Module1.__native_dllmain_reason = recorded;
    }

    [Fact]
    public void ResolveMethodPointerCallsTheMethodOfTheToken()
    {
        // The method is non-public and static, so both binding flags are needed to find it and
        // read its metadata token.
        int token = typeof(Module1).GetMethod(nameof(Module1.GetArrayDefaultCapacity), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).MetadataToken;
        // The token is passed as the pointer value, and a callable function pointer comes back.
        delegate* <OVR.ArrayDefaultPolicy*, ulong> method = (delegate* <OVR.ArrayDefaultPolicy*, ulong>)Module1.ResolveMethodPointer((delegate* <void*>)token);
        // It returns 4 even with a null policy, so it never reads the policy.
        Assert.Equal(4UL, method(null));
    }

    [Fact]
    public void RuntimeHelpersCopyThroughTheRuntime()
    {
        long* source = stackalloc long[] { 11, 22 };
        long* target = stackalloc long[2];
        // Both 8-byte words are copied, and the target pointer is returned.
        Assert.True(Module1.CopyExceptionPtr((std.exception_ptr*)target, (std.exception_ptr*)source) == target);
        Assert.Equal((11, 22), (target[0], target[1]));

        long* iterator = stackalloc long[] { 1, 2 };
        long parent = 33;
        // A null parent leaves both words unchanged.
        Module1.CopyIteratorBase((std._Iterator_base12*)iterator, null);
        Assert.Equal((1, 2), (iterator[0], iterator[1]));
        // With a parent, the first word takes the value stored at the parent (33) and the second
        // stays 2.
        Module1.CopyIteratorBase((std._Iterator_base12*)iterator, (std._Container_base12*)&parent);
        Assert.Equal((33, 2), (iterator[0], iterator[1]));
        // Given a place, @new returns that same pointer unchanged.
        Assert.True(Module1.@new(16, iterator) == iterator);
    }
}
