namespace CrtImplementationDetails
{
    internal static class Progress
    {
        internal enum State
        {
            NotStarted,
            Started,
            Finished,
        }
    }

    /// <summary>
    /// The start-up's support block: its first 8 bytes hold the handle of the current failure
    /// message (see CreateLanguageSupport and SetManagedHandleMessage).
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport { }

    /// <summary>
    /// Identifies this module: its type's Module is the one metadata tokens are resolved against.
    /// </summary>
    internal class ThisModule { }

    internal class ModuleLoadException : System.Exception
    {
        internal ModuleLoadException(string message) : base(message)
        {
        }

        internal ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Thrown when the cleanup after a failed load fails too: InnerException is the load failure,
    /// NestedException the cleanup's.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal System.Exception NestedException { get; }
    }

    /// <summary>
    /// Keeps the modules' unload handlers and calls them, last added first, when the domain unloads
    /// or the process exits.
    /// </summary>
    internal class ModuleUninitializer
    {
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        internal readonly System.Collections.Generic.List<System.EventHandler> handlers = new System.Collections.Generic.List<System.EventHandler>();

        private ModuleUninitializer()
        {
            System.AppDomain.CurrentDomain.DomainUnload += SingletonDomainUnload;
            System.AppDomain.CurrentDomain.ProcessExit += SingletonDomainUnload;
        }

        internal void AddHandler(System.EventHandler handler)
        {
            lock (handlers)
            {
                handlers.Add(handler);
            }
        }

        private void SingletonDomainUnload(System.Object source, System.EventArgs arguments)
        {
            lock (handlers)
            {
                for (int i = handlers.Count - 1; i >= 0; i--)
                {
                    handlers[i](source, arguments);
                }
            }
        }
    }
}
