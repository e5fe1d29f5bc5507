/*
 * Throws a COMException carrying the RPC-disconnected HRESULT when an automation object is dead or
 * null, so a COM client gets an error instead of a null dereference.
 */
using System.Runtime.InteropServices;

using torneTec.Common.ManagedResources;

namespace torneTec.HtmlViewComponent
{
    static class AutomationUtilities
    {
        private const int RpcErrDisconnected = unchecked((int)0x80010108);

        internal static void EnsureAlive(bool isAlive)
        {
            if (!isAlive)
                throw new COMException(Resource.Invalidobject, RpcErrDisconnected);
        }

        public static void EnsureAlive<T>(T objectRef) where T : class
        {
            EnsureAlive(objectRef != null);
        }
    }
}
