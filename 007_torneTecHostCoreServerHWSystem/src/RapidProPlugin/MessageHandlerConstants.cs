/*
 * Plugin message identifiers; 0xd3 equals 211, the main module number every Plugin message sets.
 */
using System;
namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    public static class MessageHandlerConstants
    {
        public const int MainModuleNo = 0xd3;
        public const String ModuleString = "RapidProPlugin";
        public const int SubModuleNo = 11;
    }
}
