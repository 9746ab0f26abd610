using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

// The tests share the module's global state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a static method of the tests against a copy of Module1 of its own, loaded into a new
/// context, so that what the method does to the module's global state no other test sees.
/// </summary>
internal sealed class Isolated : System.Runtime.Loader.AssemblyLoadContext
{
    internal static void Run(string method, params object[] arguments)
    {
        Assembly tests = new Isolated().LoadFromAssemblyPath(typeof(Isolated).Assembly.Location);
        tests.GetType(nameof(ModuleTests)).GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic)
            .Invoke(null, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    protected override Assembly Load(AssemblyName name)
    {
        return name.Name == "Module1" ? LoadFromAssemblyPath(typeof(Module1).Assembly.Location) : null;
    }
}

public unsafe class ModuleTests
{
    private const string ProcessFailure = "The C++ module failed to load during process initialization.\n";
    private const string NativeFailure = "The C++ module failed to load during native initialization.\n";
    private static readonly List<int> ran = new List<int>();

    private static void First() => ran.Add(1);
    private static void Second() => ran.Add(2);
    private static void Throwing() => throw new InvalidOperationException("exit entry");

    [Fact]
    public void FirstUseStartsTheModule()
    {
        Assert.Equal(1, Module1.moduleCount);
        Assert.Equal(Module1.__enative_startup_state.__initialized, Module1.__native_startup_state);
        Assert.True(Module1.initializedNative && Module1.initializedNativeFromCctor && Module1.initializedPerProcess);
        Assert.Equal(32UL, Module1.exitListSize);
        Assert.Equal(32UL, Module1.__exit_list_size_app_domain);
        // Both lists are stored encoded: what is stored is not the address that decoding gives.
        Assert.True(Module1.DecodePointer(Module1.onExitBegin) != null && Module1.DecodePointer(Module1.onExitBegin) != Module1.onExitBegin);
        Assert.True(Module1.DecodePointer(Module1.__onexitbegin_app_domain) != null && Module1.__onexitend_app_domain == Module1.__onexitbegin_app_domain);
        Assert.Equal(1, Module1.startupFlag);
        Assert.Contains(new EventHandler(Module1.OnUnloadEvent), CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.handlers);
    }

    [Theory]
    [InlineData("msvcrt", NativeFailure)]
    [InlineData("KERNEL32.dll", ProcessFailure)]
    public void StartFailsWithTheMessageOfItsStage(string library, string message)
    {
        Isolated.Run(nameof(StartWithout), library, message);
    }

    // The named native library resolves to one that lacks the functions the stage calls.
    private static void StartWithout(string library, string message)
    {
        NativeLibrary.SetDllImportResolver(typeof(Module1).Assembly, (name, assembly, path) => name == library ? NativeLibrary.Load("libc.so.6") : IntPtr.Zero);
        TypeInitializationException failure = Assert.Throws<TypeInitializationException>(() => Module1.moduleCount);
        CrtImplementationDetails.ModuleLoadException load = Assert.IsType<CrtImplementationDetails.ModuleLoadException>(failure.InnerException);
        Assert.Equal(message, load.Message);
        Assert.IsType<EntryPointNotFoundException>(load.InnerException);
    }

    [Fact]
    public void FailedLoadReleasesTheGuardAndReportsBothFailures()
    {
        Isolated.Run(nameof(FailedLoad));
    }

    private static void FailedLoad()
    {
        Assert.Equal(1, Module1.moduleCount);
        CrtImplementationDetails.LanguageSupport* support = (CrtImplementationDetails.LanguageSupport*)NativeMemory.AllocZeroed(8);
        Module1.CreateLanguageSupport(support);
        // Registration fails after the count was raised: the guard is released and the stage named.
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer = null;
        CrtImplementationDetails.ModuleLoadException load = Assert.Throws<CrtImplementationDetails.ModuleLoadException>(() => Module1.InitializeModule(support));
        Assert.Equal("The C++ module failed to load during registration for the unload events.\n", load.Message);
        Assert.IsType<NullReferenceException>(load.InnerException);
        Assert.Equal(1, Module1.moduleCount);
        Assert.Equal(0UL, Module1.__exit_list_size_app_domain);

        // The cleanup fails too: an exit entry throws while the guard is released.
        Module1._initatexit_app_domain();
        delegate* <void>* entries = (delegate* <void>*)Module1.DecodePointer(Module1.__onexitbegin_app_domain);
        entries[0] = (delegate* <void>)Module1.EncodePointer((void*)(delegate* <void>)&Throwing);
        Module1.__onexitend_app_domain = (delegate* <void>*)Module1.EncodePointer(entries + 1);
        Exception cause = new Exception("load");
        CrtImplementationDetails.ModuleLoadExceptionHandlerException nested = Assert.Throws<CrtImplementationDetails.ModuleLoadExceptionHandlerException>(() => Module1.ReleaseLoaderGuard(support, cause));
        Assert.Same(cause, nested.InnerException);
        Assert.Equal("exit entry", nested.NestedException.Message);
        entries[0] = null;
        Module1.DestroyLanguageSupport(support);
        NativeMemory.Free(support);
    }

    [Fact]
    public void UnloadTearsTheModuleDownOnce()
    {
        Isolated.Run(nameof(Unload));
    }

    private static void Unload()
    {
        Assert.Equal(1, Module1.moduleCount);
        Module1.OnUnloadEvent(null, EventArgs.Empty);
        Assert.Equal(0, Module1.moduleCount);
        Assert.True(Module1.__onexitbegin_app_domain == null && Module1.onExitBegin == null);
        Assert.Equal(0UL, Module1.__exit_list_size_app_domain + Module1.exitListSize);
        Assert.False(Module1.initializedPerProcess || Module1.initializedNative || Module1.initializedNativeFromCctor);
        Assert.Equal(Module1.__enative_startup_state.__uninitialized, Module1.__native_startup_state);
        Assert.True(Module1.lockHandle == null);
        // A second event does nothing, and neither does one before start-up sets its flag.
        Module1.OnUnloadEvent(null, EventArgs.Empty);
        Assert.Equal(0, Module1.moduleCount);
        Module1.ResetUnloadGuard();
        Module1.ResetUnloadFlag();
        Module1.OnUnloadEvent(null, EventArgs.Empty);
        Assert.Equal(0, Module1.moduleCount);
    }

    [Fact]
    public void ExitListRunsLastToFirstThenEmpties()
    {
        Isolated.Run(nameof(ExitList));
    }

    private static void ExitList()
    {
        int depth = Module1.lockDepth;
        delegate* <void>* entries = (delegate* <void>*)Module1.DecodePointer(Module1.__onexitbegin_app_domain);
        entries[0] = (delegate* <void>)Module1.EncodePointer((void*)(delegate* <void>)&First);
        entries[1] = null;
        entries[2] = (delegate* <void>)Module1.EncodePointer((void*)(delegate* <void>)&Second);
        Module1.__onexitend_app_domain = (delegate* <void>*)Module1.EncodePointer(entries + 3);
        Module1._app_exit_callback();
        Assert.Equal(new[] { 2, 1 }, ran);
        Assert.True(Module1.__onexitbegin_app_domain == null && Module1.__onexitend_app_domain == null);
        Assert.Equal(depth - 1, Module1.lockDepth);
        Module1._app_exit_callback();
        Assert.Equal(new[] { 2, 1 }, ran);
        Assert.Equal(depth - 1, Module1.lockDepth);
    }

    [Fact]
    public void GlobalLockCountsLevels()
    {
        Isolated.Run(nameof(GlobalLock));
    }

    private static void GlobalLock()
    {
        // The teardown releases both levels that start-up took, which frees the lock object.
        Module1.OnUnloadEvent(null, EventArgs.Empty);
        Assert.Null(Module1.GetLockObject());
        Assert.False(Module1.TryEnterStoredMonitor());
        Assert.False(Module1.TryExitStoredMonitor());
        Assert.True(Module1.EnsureStoredValue());
        Assert.True(Module1.EnsureStoredValue());
        object lockObject = Module1.GetLockObject();
        Assert.Equal(2, Module1.lockDepth);
        Assert.True(Module1.TryEnterStoredMonitor());
        Assert.True(System.Threading.Monitor.IsEntered(lockObject));
        Assert.True(Module1.TryExitStoredMonitor());
        Assert.False(System.Threading.Monitor.IsEntered(lockObject));
        Module1.ReleaseStoredValue();
        Assert.Same(lockObject, Module1.GetLockObject());
        Module1.ReleaseStoredValue();
        Assert.Null(Module1.GetLockObject());
    }

    [Fact]
    public void ManagedHandlesInNativeBlocks()
    {
        NativeBlock8B* block = (NativeBlock8B*)NativeMemory.Alloc(8);
        RiftDotNet.x64.MessageHandlerImpl handler = new RiftDotNet.x64.MessageHandlerImpl();
        Module1.SetManagedHandleTarget(Module1.AllocManagedHandle(block), handler);
        Assert.Same(handler, Module1.GetManagedHandleTarget(block));
        Assert.Same(handler, Module1.GetManagedMessageHandler(block));
        Module1.FreeManagedHandle(block);
        Assert.Throws<InvalidOperationException>(() => Module1.GetManagedMessageHandler(block));

        NativeBlock8A* message = Module1.AllocManagedHandle((NativeBlock8A*)block);
        Module1.SetManagedHandleMessage(message, "failed");
        Assert.Equal("failed", Module1.GetManagedHandleMessage(message));
        Module1.FreeManagedHandle(message);
        Assert.Throws<InvalidOperationException>(() => Module1.GetManagedHandleMessage(message));
        NativeMemory.Free(block);
    }
}
