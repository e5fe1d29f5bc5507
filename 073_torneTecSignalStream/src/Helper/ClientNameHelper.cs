/*
 * Treats a client name as valid exactly when it is neither null nor empty.
 */
namespace torneTec.SignalStream.Helper
{
    internal static class ClientNameHelper
    {
        public static bool IsValidClientName(ref string name)
        {
            return !string.IsNullOrEmpty(name);
        }
    }

}
