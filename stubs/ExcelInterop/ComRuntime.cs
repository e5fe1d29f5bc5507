// Stand-in for the part of the Windows COM runtime that Excel's callers use and Mono lacks: the ProgID
// registry (Mono's Type.GetTypeFromProgID throws NotImplementedException) and the release of a runtime
// callable wrapper (Mono's Marshal.ReleaseComObject refuses in-process objects).
using System;
using System.Runtime.InteropServices;

namespace ExcelInterop
{
    public static class ComRuntime
    {
        /// <summary>The class registered under the ProgID (<see cref="ProgIdAttribute"/> of the stand-in), or null.</summary>
        public static Type GetTypeFromProgID(string progID)
        {
            foreach (Type type in typeof(ComRuntime).Assembly.GetTypes())
            {
                var attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                if (attribute != null && string.Equals(attribute.Value, progID, StringComparison.OrdinalIgnoreCase))
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>Releases a COM wrapper; an in-process object holds no COM reference (0 left).</summary>
        public static int ReleaseComObject(object o)
        {
            return Marshal.IsComObject(o) ? Marshal.ReleaseComObject(o) : 0;
        }
    }
}
