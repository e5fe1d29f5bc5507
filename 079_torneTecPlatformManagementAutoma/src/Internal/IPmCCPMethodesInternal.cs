/*
 * Declares two parameterless CCP actions: one for data page freezing and one that prepares the ECU
 * for quick start.
 */
using System.ComponentModel;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    public interface IPmCCPMethodesInternal
    {
        [Description("")]
        void ActivateDataPageFreezing();
        [Description("")]
        void PrepareECUForQuickStart();
    }
}
