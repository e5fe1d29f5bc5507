/*
 * Lists resource type names, rates a resource type against a function block type or a block, and
 * assigns a resource type to a block.
 */
using System.Collections.Generic;
using torneTec.HostCoreServer.FunctionDefinition;

namespace torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement
{
    public interface IResourceTypeManager
    {
        ICollection<string> GetAllResourceTypes();

        TypeCompatibility GetTypeCompatibility(string resourceType, ITreeItem functionBlockType);

        /// <summary>
        /// This overload also hands back the number of required channels through its out parameter.
        /// </summary>
        TypeCompatibility GetTypeKompatibility(string resourceType, IBlock functionBlock, out int requiredChannels);

        void AssignResourceType(string resourceType, IBlock functionBlock);
    }
}
