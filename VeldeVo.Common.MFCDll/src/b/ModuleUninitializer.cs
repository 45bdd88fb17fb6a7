/*
 * Keeps a process-wide stack of EventHandler callbacks and runs them when the domain unloads or
 * the process exits. AddHandler pushes under a static lock, and SingletonDomainUnload walks the
 * stack under the same lock, so the handler added last runs first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace b
{
    internal sealed class ModuleUninitializer : Stack
    {
        private static object _lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            // This marks the try/finally as a constrained execution region, so the finally that
            // releases the lock is prepared in advance.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(_lock, ref lockTaken);
                // Preparing the delegate now lets it run later from the unload callback without
                // JIT work at that point.
                RuntimeHelpers.PrepareDelegate(handler);
                base.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            _lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
            : base()
        {
            EventHandler SingletonDomainUnloadHandler;
            SingletonDomainUnloadHandler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += SingletonDomainUnloadHandler;
            AppDomain.CurrentDomain.ProcessExit += SingletonDomainUnloadHandler;
        }

        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(_lock, ref lockTaken);
                // Enumerating leaves the stack intact, so handlers run but are not removed; the
                // first exception a handler throws stops the rest.
                var enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ((EventHandler)enumerator.Current).Invoke(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_lock);
                }
            }
        }
    }
}
