using System;
using System.Threading;
using System.Diagnostics;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Provides thread helper methods for calling events and delegates
    /// </summary>
    public class DelegateCaller
    {
        /// <summary>
        /// Delegate type which is used to run an anonymous method in a separate thread
        /// </summary>
        public delegate void AnonymousDelegate();
        /// <summary>
        /// Runs an <see cref="AnonymousDelegate"/> in a separate thread.
        /// </summary>
        /// <param name="anonymousDelegate">The anonymous delegate to run in a separate thread</param>
        /// <remarks>The delegate will be called asynchronously using .net's ThreadPool</remarks>
        public static void AsyncInvoke(AnonymousDelegate anonymousDelegate)
        {
            // The delegate itself is passed as the async state so the callback can call EndInvoke
            // on the same instance.
            AsyncCallback callback = ClearAnonymousDelegate;
            // Delegate BeginInvoke runs on the thread pool; it needs .NET Framework and is not
            // supported on .NET Core.
            anonymousDelegate.BeginInvoke(callback, anonymousDelegate);
        }

        /// <summary>
        /// Runs an exception safe delegate in a separate thread.
        /// </summary>
        /// <param name="d">The delegate to call</param>
        /// <param name="h">The exception handler to execute on error, or null to show a simple string output in the debug console</param>
        /// <param name="args">The arguments for the delegate to call.</param>
        /// <remarks>The delegate will be called asynchronously using .net's ThreadPool</remarks>
        public static void AsyncInvoke(Delegate d, ExceptionHandler h, params object[] args)
        {
            WrappedDelegate function = WrappedCall;
            AsyncCallback callback = ClearWrappedDelegate;
            function.BeginInvoke(d, h, args, callback, function);
        }

        /// <summary>
        /// Delegate Type for exception handling
        /// </summary>
        /// <param name="ex">The occured exception</param>
        public delegate void ExceptionHandler(Exception ex);

        private delegate void WrappedDelegate(Delegate d, ExceptionHandler h, object[] args);

        private static void WrappedCall(Delegate d, ExceptionHandler h, object[] args)
        {
            try
            {
                d.DynamicInvoke(args);
            }
            catch (Exception ex)
            {
                if (h != null)
                {
                    // DynamicInvoke wraps the target's exception in a TargetInvocationException,
                    // so the inner exception, when present, is what the handler gets.
                    h.DynamicInvoke(new object[]{ex.InnerException ?? ex});
                }
                else
                {
                    string errorMsg = string.Format("[FeatureClientWrapper] Error while dynamic invocation: {0}", ex.ToString());
                    Debug.WriteLine(errorMsg);
                }
            }
        }

        /// <summary>
        /// EndInvoke must be called to finish the async call and release its resources before the
        /// wait handle is closed.
        /// </summary>
        private static void ClearAnonymousDelegate(IAsyncResult result)
        {
            AnonymousDelegate anonymousDelegate = result.AsyncState as AnonymousDelegate;
            if (anonymousDelegate != null)
            {
                try
                {
                    anonymousDelegate.EndInvoke(result);
                }
                catch (Exception ex)
                {
                    string errorMsg = string.Format("[FeatureClientWrapper] Error while anonymous invocation: {0}", ex.ToString());
                    Debug.WriteLine(errorMsg);
                }
                finally
                {
                    result.AsyncWaitHandle.Close();
                }
            }
        }

        private static void ClearWrappedDelegate(IAsyncResult result)
        {
            WrappedDelegate function = result.AsyncState as WrappedDelegate;
            if (function != null)
            {
                function.EndInvoke(result);
                result.AsyncWaitHandle.Close();
            }
        }
    }
}
