/*
 * Gives the channel requests a function block needs and the block that owns a request;
 * RequirementsChanged is raised through the standard EventHandler pattern with
 * HwRequirementsEventArgs.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.FunctionDefinition;

namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    public interface IHwRequirements
    {
        ICollection<IChannelRequest> GetHwRequirements(IBlock functionBlock);
        IBlock GetOwningBlock(IChannelRequest request);
        event EventHandler<HwRequirementsEventArgs> RequirementsChanged;
    }
}
