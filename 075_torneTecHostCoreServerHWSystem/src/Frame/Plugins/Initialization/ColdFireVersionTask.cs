/*
 * Adds the microcontroller version read from hardware to the module's existing "Version" property
 * node, but only for modules with DS number 1607. For any other module, Execute does nothing but
 * return false.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization
{
    using torneTec.HostCoreServer.AssemblyLoad;
    using torneTec.HostCoreServer.HWSystem.Frame;
    using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

    internal class ColdFireVersionTask : ITask
    {
        private IRapidProHardwareAccess hardwareAccess;
        private IHardwareObject module;

        public string FullName
        {
            get
            {
                return "Init.Name";
            }
        }

        [ParameterAttribute("HardwareAccess")]
        public IRapidProHardwareAccess HardwareAccess
        {
            get
            {
                return this.hardwareAccess;
            }

            set
            {
                this.hardwareAccess = value;
            }
        }

        [ParameterAttribute("HardwareObject")]
        public IHardwareObject Module
        {
            get
            {
                return this.module;
            }

            set
            {
                this.module = value;
            }
        }

        public bool Execute()
        {
            // Module must be set before Execute; every other DS number skips the whole block.
            if (this.Module.DSNumber == 1607)
            {
                INode versionNode;
                // The cast throws if the module is not an IFrameHardwareObject; a missing
                // "Version" node skips the hardware read entirely.
                if (((IFrameHardwareObject)this.Module).Properties.TryGetNode("Version", out versionNode))
                {
                    versionNode.AddValue("MicroControllerVersion", this.HardwareAccess.ReadColdFireVersion());
                }
            }

            // Returns false on every path.
            return false;
        }
    }
}
