using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Runs automation calls on the STA thread that created the invoker, through that thread's
    /// synchronization context. Calls made on that thread, or on an invoker created on a thread
    /// without a context, run directly.
    /// </summary>
    public class STAInvoker
    {
        public delegate void STACallWrapperVoid();
        public delegate void STACallWrapperVoid<T>(T arg);
        public delegate void STACallWrapperVoid<T1, T2>(T1 arg1, T2 arg2);
        public delegate TResult STACallWrapper<TResult>();
        public delegate TResult STACallWrapper<TResult, T>(T arg);

        private readonly Thread staThread;
        private readonly SynchronizationContext context;

        public STAInvoker()
        {
            staThread = Thread.CurrentThread;
            context = SynchronizationContext.Current;
        }

        /// <summary>True when the caller is on another thread than the STA thread.</summary>
        public bool InvokeRequired
        {
            get { return context != null && Thread.CurrentThread != staThread; }
        }

        public void Call(STACallWrapperVoid method)
        {
            Send(() => { method(); return true; });
        }

        public void Call<T>(STACallWrapperVoid<T> method, T arg)
        {
            Send(() => { method(arg); return true; });
        }

        public void Call<T1, T2>(STACallWrapperVoid<T1, T2> method, T1 arg1, T2 arg2)
        {
            Send(() => { method(arg1, arg2); return true; });
        }

        public TResult Call<TResult>(STACallWrapper<TResult> method)
        {
            return Send(() => method());
        }

        public TResult Call<TResult, T>(STACallWrapper<TResult, T> method, T arg)
        {
            return Send(() => method(arg));
        }

        /// <summary>Runs the call on the STA thread and hands its result or exception back to the caller.</summary>
        private TResult Send<TResult>(Func<TResult> call)
        {
            TResult result = default(TResult);
            ExceptionDispatchInfo error = null;
            context.Send(state =>
            {
                try
                {
                    result = call();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            }, null);
            if (error != null)
            {
                error.Throw();
            }
            return result;
        }
    }

    /// <summary>Marks the calls made inside its scope as calls from automation (scripts).</summary>
    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic] private static bool isSet;
        private readonly bool previous;

        public AutomationFlag(bool value)
        {
            previous = isSet;
            isSet = value;
        }

        /// <summary>True while a call from automation runs on this thread.</summary>
        public static bool IsSet
        {
            get { return isSet; }
        }

        public void Dispose()
        {
            isSet = previous;
        }
    }
}
