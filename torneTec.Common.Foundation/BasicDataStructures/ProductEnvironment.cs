using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures
{
    /// <summary>The product's environment: its version and named information set by its start (options).</summary>
    public static class ProductEnvironment
    {
        private static readonly Dictionary<string, object> information = new Dictionary<string, object>();

        public static string ProductVersion { get; private set; }

        /// <summary>The information of the name, or null when none is set.</summary>
        public static object GetGenericInformation(string name)
        {
            lock (information)
            {
                object value;
                return information.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>Sets what the environment tells.</summary>
        public static class Setter
        {
            public static void SetProductVersion(string version)
            {
                ProductVersion = version;
            }

            public static void SetGenericInformation(string name, object value)
            {
                lock (information)
                {
                    information[name] = value;
                }
            }
        }
    }
}
