/*
 * Declares one read-write switch for packet counter validation. Unlike its neighbors, it carries
 * no interface declaration attribute, so no public name is given here.
 */
using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    public interface IPmXCPCounterSettingsInternal
    {
        bool PacketCounterValidation
        {
            [Description("")]
            get;
            set;
        }
    }
}
