/*
 * Base class for RapidPro monitoring tasks. It computes memory offsets for signals and selects
 * which of a module's signals are being monitored. Subclasses implement Execute and FullName and
 * call GetSignals, which stores the module position in the module field. The Calculate helpers
 * then read that field to turn a slot address and a pin number into an offset. The channel,
 * hardware access, hardware object and monitoring node arrive through the Parameter properties.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.AssemblyLoad;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Frame.Plugins.Monitoring
{
    abstract class AbstractMonitoringTask : ITask
    {
        /// <summary>
        /// Size of one analog signal value. With eight signals per slot, each slot takes 16 units
        /// from ASV onward.
        /// </summary>
        protected const int SIZE_ASV = 2;
        private const int ANALOG_VALUE_MASK = 0x1A0; // address 416 (DAQENABLE)
        private const int ANALOG_VALUE_MASK_SIZE = 0x1; // 0x1 = 1
        private const int ASV = 0xB8;
        private const int DSV = 0x138;
        private const int ANALOG_SIGNAL_COUNT = 8;
        /// <summary>
        /// Assigned in GetSignals. The offset helpers read it, so it must be set, for example by a
        /// GetSignals call, before they run.
        /// </summary>
        protected HostCoreServer.HWSystem.RapidProPlugin.RapidProPosition module;
        private uint channelNo;
        private HostCoreServer.HWSystem.RapidProPlugin.IRapidProHardwareAccess handle;
        private IHWModule hwObject;
        private IWorkingNode monitoring;

        public abstract string FullName
        {
            get;
        }

        [Parameter("Channel", Required = false)]
        public uint Channel
        {
            get { return this.channelNo; }
            set { this.channelNo = value; }
        }

        /// <summary>
        /// Gets or sets the hardware access.
        /// </summary>
        [Parameter("HardwareAccess")]
        public IRapidProHardwareAccess HardwareAccess
        {
            get { return handle; }
            set { handle = value; }
        }

        /// <summary>
        /// Gets or sets the hardware object.
        /// </summary>
        [Parameter("HardwareObject")]
        public IHWModule HardwareObject
        {
            get { return hwObject; }
            set { hwObject = value; }
        }

        [Parameter("Monitoring")]
        public IWorkingNode MonitoringNode
        {
            get { return monitoring; }
            set { monitoring = value; }
        }

        public abstract bool Execute();

        /// <summary>
        /// Digital values take one unit per slot address: address 3 gives 0x138 + 2 = 314.
        /// </summary>
        protected uint CalculateDigitalModuleOffset(SignalPosition position)
        {
            return (uint)(DSV + ((module.Address[position.Slot]) - 1));
        }

        /// <summary>
        /// Uses the module's first address: Address[0] = 2 gives 0x1A0 + 1 = 417.
        /// </summary>
        protected uint CalculateEnablePosition()
        {
            return (uint)(ANALOG_VALUE_MASK + (module.Address[0] - 1));
        }

        /// <summary>
        /// Start of the slot's analog block: Address[slot] = 3 gives 184 + 2 * 8 * 2 = 216.
        /// </summary>
        protected uint CalculateModuleOffset(SignalPosition position)
        {
            return (uint)(ASV + ((module.Address[position.Slot] - 1) * ANALOG_SIGNAL_COUNT * SIZE_ASV));
        }

        /// <summary>
        /// Offset of the pin inside its slot block, added to CalculateModuleOffset. Pin 4 gives 3 *
        /// 2 = 6, so in the example above the value is at 216 + 6 = 222.
        /// </summary>
        protected static uint CalculateSignalOffset(SignalPosition position)
        {
            return (uint)(position.SlotPinNumber - 1) * SIZE_ASV;
        }

        /// <summary>
        /// Maps each signal of the configured channel whose type matches to its monitored data set.
        /// Ports are numbered by counting every signal on the channel, of any type, in
        /// hwObject.Signals order. For channel signals analog, digital, analog and type analog,
        /// ports 1 and 3 are looked up. The method returns null when nothing matches. Null entries
        /// are skipped, and a repeated SignalPosition makes Dictionary.Add throw.
        /// </summary>
        protected Dictionary<SignalPosition, DataModelSetWrapper> GetSignals(string type)
        {
            MonitoringDataModelWrapper monitoringNode = new MonitoringDataModelWrapper(this.monitoring, "Signal Monitoring");
            module = (RapidProPosition)this.HardwareObject.ModulePosition;
            var signals = hwObject.Signals;
            Dictionary<SignalPosition, DataModelSetWrapper> monitoredMultipleSignals = null;

            int index = 0;
            foreach (var signal in signals)
            {
                if (signal.ChannelNo == channelNo)
                {
                    index++;
                    string posStr = "Port " + index;
                    if (monitoringNode.MonitoredSignals.ContainsKey(posStr) && signal.Type == type)
                    {
                        if (monitoredMultipleSignals == null)
                        {
                            monitoredMultipleSignals = new Dictionary<SignalPosition, DataModelSetWrapper>();
                        }

                        if (monitoringNode.MonitoredSignals[posStr] != null)
                        {
                            monitoredMultipleSignals.Add(signal.SignalPosition, monitoringNode.MonitoredSignals[posStr]);
                        }
                    }
                }
            }

            return monitoredMultipleSignals;
        }
    }
}
