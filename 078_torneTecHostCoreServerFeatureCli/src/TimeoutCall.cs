using System;
using System.Threading;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>Provides a static mehtod to call a method with timeout defined. If the function is "running dull" and doesn't return, this class is able to hold the calling thread until the timeout is reached and then continues.
    /// </summary>
    /// <typeparam name="T">The type of the value returned by the called method.</typeparam>
    public static class TimeoutCall<T>
    {
        /// <summary>
        /// The method gets the argument array exactly as Invoke received it.
        /// </summary>
        public delegate T Method(params object[] args);

        public class Result
        {
            private bool _timeout;
            public bool Timeout
            {
                get { return _timeout; }
            }
            private object _returnValue;
            public object ReturnValue
            {
                get { return _returnValue; }
            }

            public Result(bool timeout, object returnValue)
            {
                _timeout = timeout;
                _returnValue = returnValue;
            }
        }

        /// <summary>Calls a method with timeout.</summary>
        /// <seealso cref="Result"/>
        /// <param name="timeout">Specifies the amount of time to wait.</param>
        /// <param name="method">Specifies the method to call.</param>
        /// <param name="args">Specifies parameters of the method to be invoked.</param>
        /// <returns>The result telling whether the timeout occured and, if not, the returned value.</returns>
        public static Result Invoke(TimeSpan timeout, Method method, params object[] args)
        {
            // The cast truncates fractional milliseconds; for example 1.9 ms becomes 1 ms.
            return Invoke((int)timeout.TotalMilliseconds, method, args);
        }

        public static Result Invoke(int millisecondsTimeout, Method method, params object[] args)
        {
            Visitor visitor = new Visitor(method, args);
            // A dedicated thread is used rather than the pool, so that it can be aborted on
            // timeout.
            Thread callThread = new Thread(visitor.Execute);
            callThread.Start();

            // Join returns false only when the thread is still running after the given number of
            // milliseconds.
            if (!callThread.Join(millisecondsTimeout))
            {
                // Thread.Abort is only available on .NET Framework; the abandoned call yields a
                // null return value.
                callThread.Abort();
                return new Result(true, null);
            }
            else
            {
                return new Result(false, visitor.ReturnValue);
            }
        }

        /// <summary>This class runs the called method and keeps its return value.</summary>
        private class Visitor
        {
            private object[] _arguments;
            private object _returnValue;
            private Method _method;

            /// <summary>Initialized the class.</summary>
            /// <param name="method">Specifies the method to call.</param>
            /// <param name="args">Specifies parameters of the method to be invoked.</param>
            public Visitor(Method method, params object[] args)
            {
                _method = method;
                _arguments = args;
            }

            /// <summary>Returns the val returned by the method called. By default, in case of an error, this value is "null".</summary>   
            public object ReturnValue
            {
                get { return _returnValue; }
            }

            /// <summary>Starts the calling thread. This is the only way to execute this class.</summary>
            public void Execute()
            {
                // An exception thrown here happens on the worker thread and is not passed back to
                // the caller of Invoke.
                try
                {
                    _returnValue = _method(_arguments);
                }
                catch (Exception)
                {
                    _returnValue = null;
                }
            }
        }
    }
}
