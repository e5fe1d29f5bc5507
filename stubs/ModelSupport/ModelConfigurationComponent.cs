// Stand-in for the model topology component of the system configuration (torneTec.HostCoreServer.ModelSupport), which 053
// creates by type name for a "BDH" application. The model interfaces it reads from a model are not in this code base: it
// holds the model elements (element classes) given to it and the model port blocks made of them
// (see stubs/SystemConfigurationComponents).
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfigurationComponents;

namespace torneTec.HostCoreServer.ModelSupport
{
    /// <summary>The model topology: model port blocks (BlockType Model) of the model elements given to it.</summary>
    public class ModelConfigurationComponent : ConfigurationComponent
    {
        public ModelConfigurationComponent(ISystemConfiguration systemConfiguration)
            : base(systemConfiguration, ComponentType.ModelTopology, "Model Topology", BlockType.Model)
        {
        }
    }
}
