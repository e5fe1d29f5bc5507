/*
 * Holds one shared stack of cleanup handlers and runs them when the current app domain unloads or
 * the process exits. The static constructor creates the lock and then the single instance, whose
 * constructor subscribes the run method to both events. AddHandler and the run method take the
 * same lock, so a registration cannot change the stack while the handlers are being enumerated.
 */
using System;
using System.Security;
using System.Threading;
using System.Collections;
using System.Reflection.Emit;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : Stack
    {
        internal static ModuleUninitializer _ModuleUninitializer;

        static object @lock;

        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new Object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        ModuleUninitializer()
        {
            EventHandler handler;

            handler = new EventHandler(this.SingletonDomainUnload);

            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // lockTaken is set only if Monitor.Enter really acquires the lock, so the finally
            // block never exits a lock it does not hold.
            Boolean lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);

                // The delegate is prepared for the constrained region here at registration, ahead
                // of its call during unload.
                RuntimeHelpers.PrepareDelegate(handler);

                Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(ModuleUninitializer.@lock);
                }
            }
        }

        [SecurityCritical]
        [PrePrepareMethod]
        void SingletonDomainUnload(Object source,
            EventArgs arguments)
        {
            Boolean lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);

                // Stack enumeration yields the last pushed handler first, so cleanup runs in
                // reverse registration order; nothing is popped, so each raised event runs the
                // full set again.
                foreach (EventHandler currentHandler in this)
                {
                    currentHandler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(ModuleUninitializer.@lock);
                }
            }
        }
    }
}
