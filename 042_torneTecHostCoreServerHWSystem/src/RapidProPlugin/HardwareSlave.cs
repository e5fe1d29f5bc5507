/*
 * Adapts a RapidPro device handle to the host's hardware access interfaces, routing reads and
 * writes through a DeviceType_44 plugin built from the topology and that handle. The constructor
 * wires the handle's diagnosis, processor-state and removal events and the plugin's configuration
 * and progress events to this class's own events. It then registers DataEvent with the topology's
 * data event broker, so modified NameMemory values are written to the device as name bytes. When
 * the device is removed, the handle is swapped under syncRoot for the shared DummyDeviceHandle,
 * after which hardware access reports as denied. Read and write requests become single-entry maps
 * keyed by the module or object, gated by the DenyHardwareAccess flag.
 */
using System.Collections.Generic;

using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;
    using System;

    [HardwareAccess("RapidPro")]
    public class HardwareSlave : IHardwareAccess, IDeviceAccess, IRapidProHardwareAccess
    {
        /// <summary>
        /// Set through DenyHardwareAccess; when true, each of the Internal read and write methods
        /// returns without contacting the plugin. It is separate from HardwareAccessDenied, which
        /// looks only at the handle's Available.
        /// </summary>
        private bool denyHardwareAccess;
        private IDeviceHandle handle;
        private readonly DeviceType_44 plugin;
        /// <summary>
        /// Guards the handle swap in handle_OnRemoveDevice and the Available read in
        /// HardwareAccessDenied, so the two do not interleave.
        /// </summary>
        private readonly object syncRoot = new object(); //NOSONAR
        private ITopology topology;

        public HardwareSlave(ITopology topology, IDeviceHandle handle)
        {
            this.handle = handle;

            this.topology = topology;

            ((IDeviceHandleEvents)this.handle).OnDiagnosisMessage += this.handle_OnDiagnosisMessage;
            ((IDeviceHandleEvents)this.handle).OnProcessorStateChange += this.handle_OnProcessorStateChange;
            ((IDeviceHandleEvents)this.handle).OnRemoveDevice += this.handle_OnRemoveDevice;
            // The plugin is built with the handle passed in here; Handle's setter changes only
            // this class's field, and removal reaches the plugin through DeviceRemoved.
            this.plugin = new DeviceType_44(topology, this.handle);
            this.plugin.ConfigurationChanged += this.plugin_ConfigurationChanged;
            this.plugin.Progress += this.plugin_Progress;

            // Registration comes last, after the plugin exists, because DataEvent writes through
            // the plugin as soon as the broker reports a change.
            this.RegisterDataEvents();
        }

        public event EventHandler<ModulePositionsEventArgs> ConfigurationChanged;

        public event EventHandler Disconnected;

        public event EventHandler<HardwareBusyEventArgs> HardwareBusy;

        public event EventHandler<RapidProDiagnosisEventArgs> OnDiagnosisMessage;

        public event EventHandler OnProcessorStateChange;
        public event EventHandler OnRemoveDevice;

        public IDeviceHandle Handle
        {
            get
            {
                return this.handle;
            }

            // Only replaces the field; the event handlers stay attached to the previous handle and
            // none are attached to the new one.
            set
            {
                this.handle = value;
            }
        }

        public bool HardwareAccessDenied
        {
            get
            {
                // Read under syncRoot so the check cannot run while handle_OnRemoveDevice is
                // replacing the handle; after removal the dummy handle makes this true.
                lock (this.syncRoot)
                {
                    return !this.Handle.Available;
                }
            }
        }

        public DeviceType_44 Plugin
        {
            get
            {
                return this.plugin;
            }
        }

        public void AcknowlegeModule(RapidProPosition position)
        {
            this.plugin.AcknowlegdeData(position);
        }

        /// <summary>
        /// Pairs with EndUpdate: BeginUpdate calls the plugin's DelayRouting and EndUpdate calls
        /// its ApplyDelayedRouting.
        /// </summary>
        public void BeginUpdate()
        {
            this.plugin.DelayRouting();
        }

        public void CollectDiagnosis()
        {
            this.Handle.CollectDiagnosticMessages();
        }

        public void DataEvent(ValuesModifiedEventArgs args)
        {
            // Uses the handle's availability rather than DenyHardwareAccess, so this broker
            // callback still writes while that flag is set.
            if (this.HardwareAccessDenied)
            {
                return;
            }

            // The try covers the whole loop, so the first value whose conversion or write throws
            // ends the loop silently and the later values in args are not written.
            try
            {
                foreach (IValue value in args)
                {
                    // Only values described by NameMemory are handled; every other value is
                    // skipped.
                    if (value.HardwareDescription is NameMemory)
                    {
                        var mem = (NameMemory)value.HardwareDescription;
                        // Convert.ToString turns a null value into an empty string before the
                        // plugin converts it to bytes.
                        byte[] data = DeviceType_44.ConvertNameToByteArray(Convert.ToString(value.Value));
                        // The position is built from the memory's Layer and Slot with its other
                        // fields fixed, and Slot and Address are passed again as the slot index
                        // and address of the write.
                        this.plugin.WriteHardware(new ModulePosition(1, 1, mem.Layer, 1, mem.Slot, 0, ""), mem.Slot, mem.Address, data);
                    }
                }
            }
            catch
            {
            }
        }

        public void EndUpdate()
        {
            this.plugin.ApplyDelayedRouting();
        }

        public string ReadColdFireVersion()
        {
            return this.handle.ReadColdFireFirmwareVersion();
        }

        public void ReadFromHardware(IHWObjectConfiguration b, IHardwareDescription memory)
        {
            // Module configurations go to the IModuleConfiguration overload so the plugin receives
            // a map typed by that interface; overloads are picked by static type, so without this
            // cast every call would take the IHWObjectConfiguration path.
            IModuleConfiguration configuration = b as IModuleConfiguration;
            if (configuration != null)
            {
                // A description that is not a RapidProMemory reaches the plugin as a null memory
                // entry, because of the as cast.
                this.InternalReadFromHardware(configuration, memory as RapidProMemory);
                return;
            }

            this.InternalReadFromHardware(b, memory as RapidProMemory);
        }

        public void ReadFromHardware(IHardwareObject position, IHardwareDescription memory)
        {
            this.InternalReadFromHardware(position, memory as RapidProMemory);
        }

        public byte[] ReadHardware(ModulePosition pos, uint slotIndex, uint address, uint size)
        {
            return this.plugin.ReadHardware(pos, slotIndex, address, size);
        }

        public ProcessorState ReadProcessorMode()
        {
            // Only the low byte of the handle's mode is kept; for example, a raw value of 0x1203
            // becomes 0x03 before the cast to ProcessorState.
            return (ProcessorState)(Handle.ReadProcessorMode() & (int)0xFF);
        }

        public void ResetAllModules()
        {
            this.Handle.ResetAllModules();
        }

        public void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues)
        {
            this.Handle.ResetModuleWithDiagnosis(diagnosisMessageValues);
        }

        public void WriteDiagnosis(IModuleConfiguration module)
        {
            this.plugin.WriteDiagnosis(module);
        }

        public void WriteHardware(ModulePosition pos, uint slotIndex, uint address, byte[] data)
        {
            this.plugin.WriteHardware(pos, slotIndex, address, data);
        }

        /// <summary>
        /// Unlike ReadFromHardware, this does not test for IModuleConfiguration, so every
        /// configuration goes through the IHWObjectConfiguration path.
        /// </summary>
        public void WriteToHardware(IHWObjectConfiguration b, IHardwareDescription memory)
        {
            this.InternalWriteToHardware(b, memory as RapidProMemory);
        }

        public void WriteToHardware(IHardwareObject position, IHardwareDescription memory)
        {
            this.InternalWriteToHardware(position, memory as RapidProMemory);
        }

        internal bool DenyHardwareAccess
        {
            get
            {
                return this.denyHardwareAccess;
            }

            set
            {
                this.denyHardwareAccess = value;
            }
        }

        internal void InternalReadFromHardware(IModuleConfiguration b, RapidProMemory blocksToRead)
        {
            // CanWriteToHardware gates reads as well as writes; when DenyHardwareAccess is true
            // this returns without reading.
            if (this.CanWriteToHardware() == false)
            {
                return;
            }

            // The module must be part of the device (There was a configuration change which did not go through
            // because of an error. For locking reasons the module is not valid any more. (disposed)
            var moduleMap = new Dictionary<IModuleConfiguration, RapidProMemory> { { b, blocksToRead } };
            // PS_ALL is passed as the processor state for every read and write this class issues
            // to the plugin.
            this.Plugin.ReadFromHardware(moduleMap, ProcessorState.PS_ALL);
        }

        internal void InternalReadFromHardware(IHWObjectConfiguration b, RapidProMemory blocksToRead)
        {
            if (this.CanWriteToHardware() == false)
            {
                return;
            }

            // The module must be part of the device (There was a configuration change which did not go through
            // because of an error. For locking reasons the module is not valid any more. (disposed)
            var moduleMap = new Dictionary<IHWObjectConfiguration, RapidProMemory> { { b, blocksToRead } };
            this.Plugin.ReadFromHardware(moduleMap, ProcessorState.PS_ALL);
        }

        internal void InternalReadFromHardware(IHardwareObject position, RapidProMemory blocksToRead)
        {
            if (this.CanWriteToHardware() == false)
            {
                return;
            }

            // The single object is wrapped in a one-entry map, the form that the plugin's batch
            // read and write methods take.
            var moduleMap = new Dictionary<IHardwareObject, RapidProMemory> { { position, blocksToRead } };
            this.Plugin.ReadFromHardware(moduleMap, ProcessorState.PS_ALL);
        }

        internal void InternalWriteToHardware(IHWObjectConfiguration b, RapidProMemory blocksToRead)
        {
            if (this.CanWriteToHardware() == false)
            {
                return;
            }

            // The module must be part of the device (There was a configuration change which did not go through
            // because of an error. For locking reasons the module is not valid any more. (disposed)
            var moduleMap = new Dictionary<IHWObjectConfiguration, RapidProMemory> { { b, blocksToRead } };
            this.Plugin.WriteToHardware(moduleMap, ProcessorState.PS_ALL);
        }

        internal void InternalWriteToHardware(IHardwareObject position, RapidProMemory blocksToRead)
        {
            // A null position returns quietly here, while in the other Internal methods a null key
            // makes the Dictionary initializer throw ArgumentNullException.
            if (this.CanWriteToHardware() == false || position == null)
            {
                return;
            }

            var moduleMap = new Dictionary<IHardwareObject, RapidProMemory> { { position, blocksToRead } };
            this.Plugin.WriteToHardware(moduleMap, ProcessorState.PS_ALL);
        }

        internal void RegisterDataEvents()
        {
            // Registers DataEvent with the default HardwareConstraint value; the constructor calls
            // this once per instance.
            this.topology.DataEventBroker.Register(this.DataEvent, default(Frame.Constraints.HardwareConstraint));
        }

        private bool CanWriteToHardware()
        {
            if (this.denyHardwareAccess)
            {
                return false;
            }

            return true;
        }

        private void FireConfigurationChanged(ICollection<ModulePosition> positions)
        {
            if (this.ConfigurationChanged == null)
            {
                return;
            }

            try
            {
                this.ConfigurationChanged(this, new ModulePositionsEventArgs(positions));
            }
            catch (Exception)
            {
            }
        }

        private void handle_OnDiagnosisMessage(object sender, RapidProDiagnosisEventArgs e)
        {
            if (this.OnDiagnosisMessage != null)
            {
                this.OnDiagnosisMessage(sender, e);
            }
        }

        private void handle_OnProcessorStateChange(object sender, EventArgs e)
        {
            if (this.OnProcessorStateChange != null)
            {
                this.OnProcessorStateChange(sender, e);
            }
        }

        private void handle_OnRemoveDevice(object sender, EventArgs e)
        {
            // Handlers are detached from the removed handle before it is replaced, so events it
            // raises afterwards no longer reach this slave; doing this under syncRoot keeps
            // HardwareAccessDenied from running mid-swap.
            lock (this.syncRoot)
            {
                ((IDeviceHandleEvents)this.Handle).OnDiagnosisMessage -= this.handle_OnDiagnosisMessage;
                ((IDeviceHandleEvents)this.Handle).OnProcessorStateChange -= this.handle_OnProcessorStateChange;
                ((IDeviceHandleEvents)this.Handle).OnRemoveDevice -= this.handle_OnRemoveDevice;

                // From here on Available is false, so DataEvent returns early and commands sent
                // through Handle do nothing.
                this.Handle = DummyDeviceHandle.Instance;

                // Removal is also reported to the plugin, which was built with the previous
                // handle.
                this.plugin.DeviceRemoved();
            }

            // Raise OnRemoveDevice event.
            if (this.OnRemoveDevice != null)
            {
                // Both events are raised after the lock is released, so subscribers run without
                // holding syncRoot, and they receive the handle's sender rather than this slave.
                this.OnRemoveDevice(sender, e);
            }


            // Fire the the Disconnect event to the listeners which are connected to
            // this hardware accesss for state changes.
            if (this.Disconnected != null)
            {
                this.Disconnected(sender, e);
            }
        }

        private void InternalWriteToHardware(IModuleConfiguration b, RapidProMemory moduleData)
        {
            if (this.CanWriteToHardware() == false)
            {
                return;
            }

            // The module must be part of the device (There was a configuration change which did not go through
            // because of an error. For locking reasons the module is not valid any more. (disposed)
            var mapping = new Dictionary<IModuleConfiguration, RapidProMemory> { { b, moduleData } };

            this.Plugin.WriteToHardware(mapping, ProcessorState.PS_ALL);
        }

        /// <summary>
        /// Plugin events are re-raised with this slave as the sender, while the handle's diagnosis
        /// and processor-state events keep the handle's sender.
        /// </summary>
        private void plugin_ConfigurationChanged(object sender, ModulePositionsEventArgs e)
        {
            if (this.ConfigurationChanged != null)
            {
                this.ConfigurationChanged(this, e);
            }
        }

        private void plugin_Progress(object sender, HardwareBusyEventArgs e)
        {
            if (this.HardwareBusy != null)
            {
                this.HardwareBusy(this, e);
            }
        }

        public event EventHandler TopologyChanged;
    }
}
