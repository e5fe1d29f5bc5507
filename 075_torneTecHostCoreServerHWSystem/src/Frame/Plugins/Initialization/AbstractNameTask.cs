/*
 * Creates a "Name" value under the "General" properties node, ties it to a fixed 64-byte name
 * region in hardware memory and, when hardware access is set, fills the channel name from that
 * region. Subclasses only choose the layer and start address. The three parameter properties are
 * filled through their ParameterAttribute names, and Execute needs Properties set before it runs.
 */
namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Initialization
{
    using torneTec.HostCoreServer.AssemblyLoad;
    using torneTec.HostCoreServer.HWSystem.DataStorage;
    using torneTec.HostCoreServer.HWSystem.Frame;
    using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

    internal abstract class AbstractNameTask : ITask
    {
        /// <summary>
        /// Byte length of one name region; the whole region is read on each Execute.
        /// </summary>
        private const uint Size = 64;
        private readonly uint address;
        private readonly uint layer = 1;
        private IRapidProHardwareAccess hardwareAccess;
        private IHardwareObject module;
        private INode properties;

        protected AbstractNameTask(uint layer, uint address)
        {
            this.address = address;
            this.layer = layer;
        }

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

        [ParameterAttribute("Properties")]
        public INode Properties
        {
            get
            {
                return this.properties;
            }

            set
            {
                this.properties = value;
            }
        }

        public bool Execute()
        {
            var name = this.Properties.GetNode("General").AddValue("Name", string.Empty, string.Empty, false);
            var dataModelValue = name as IDataModelValue;
            if (dataModelValue != null)
            {
                // The length check is attached only when the added value exposes IDataModelValue;
                // otherwise the name is stored without it.
                dataModelValue.ConsistentValue.AddCheck(new NameByteLengthCheck(dataModelValue.ConsistentValue));
            }

            // Links the value to the same layer and address that the read below uses.
            name.HardwareDescription = new NameMemory(this.layer, this.address);
            var childPosition = new ModulePosition(1, 1, this.layer, 1, 0, 0, string.Empty);
            // Without hardware access the value stays empty and only its hardware description is
            // set.
            if (this.hardwareAccess != null)
            {
                byte[] value = this.hardwareAccess.ReadHardware(childPosition, 0, this.address, Size);
                // The raw 64 bytes are passed on undecoded; SetChannelName turns them into the
                // name.
                DeviceType_44.SetChannelName(this.Properties.GetNode("General"), value);
            }

            // Returns false on every path.
            return false;
        }
    }
}
