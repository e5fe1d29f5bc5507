using System;
using System.Diagnostics;
using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;

namespace torneTec.Common.Foundation.BasicDataStructures
{
    /// <summary>
    /// Gives each module its message handling. Every message goes to the trace and to whoever listens
    /// to MessageSubmitted (the message handler of the program), with the module's name.
    /// </summary>
    public static class MessageHandlingFactory
    {
        /// <summary>Raised with the module, the label and the named arguments of every message.</summary>
        public static event Action<string, string, Pair<string, object>[]> MessageSubmitted;

        public static IMessageHandling GetMessageHandlingInstance(string module)
        {
            return new MessageHandling(module);
        }

        private sealed class MessageHandling : IMessageHandling
        {
            private readonly string module;

            internal MessageHandling(string module)
            {
                this.module = module;
            }

            public void Info(string label, Pair<string, object>[] namedArgs)
            {
                Trace.WriteLine(module + ": " + label + string.Concat((namedArgs ?? new Pair<string, object>[0]).Select(p => " " + p.First + "=" + p.Second)));
                MessageSubmitted?.Invoke(module, label, namedArgs);
            }
        }
    }
}
