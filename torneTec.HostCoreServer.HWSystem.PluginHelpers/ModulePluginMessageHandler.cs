/*
 * Reference-counts one shared message handler, so each GetInstance must be matched by a
 * ReleaseInstance. After the last release, the next GetInstance creates a new handler.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>The message handler of the module plugins (module 213/1, "Plugin"), shared while anyone holds it.</summary>
    public static class ModulePluginMessageHandler
    {
        private static readonly object Sync = new object();
        private static IMessageHandler instance;
        private static int holders;

        public static IMessageHandler GetInstance()
        {
            lock (Sync)
            {
                holders++;
                return instance ?? (instance = MessageHandlerFactory.CreateMessageHandler(213, 1, "Plugin"));
            }
        }

        public static void ReleaseInstance()
        {
            lock (Sync)
            {
                // Releases with no holders are ignored, so the count never goes negative.
                if (holders > 0 && --holders == 0)
                {
                    instance = null;
                }
            }
        }
    }
}
