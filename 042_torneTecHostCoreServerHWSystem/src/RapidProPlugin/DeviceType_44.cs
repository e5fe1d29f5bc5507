/*
 * Reads and writes the memory of the modules in a RapidPro chassis through a device handle, and
 * keeps module configuration nodes (channel names, signal inversion, diagnosis enables) in step
 * with that memory. Each module's per-slot region base addresses are read once from the device and
 * cached per position. Every read and write then turns region-relative blocks into absolute slot
 * addresses. Reads go straight to the hardware. Module writes are collected into blocks and handed
 * to the shared HardwareQueue, and routing is activated afterwards unless it has been delayed.
 * Without a handle, or when the device needs a firmware update, reads return zero-filled buffers,
 * writes do nothing, and both submit a message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem;
using torneTec.HostCoreServer.HWSystem.Helpers;
using torneTec.HostCoreServer.HWSystem.Log;
using torneTec.HostCoreServer.HWSystem.Messages;
using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;
    using IModulePort = torneTec.HostCoreServer.HWSystem.Frame.IModulePort;
    using IModuleChannel = torneTec.HostCoreServer.HWSystem.Frame.IModuleChannel;
    /// <summary>
    /// Implements the handling of a RapidPro HWSystem.RapidPro chassis, especially for reading from and writing to the device's memory.
    /// </summary>
    public class DeviceType_44
    {
        #region Constants

        /// <summary>
        /// While true, ApplyRouting does not activate routing. DelayRouting sets it and
        /// ApplyDelayedRouting clears it, then activates routing once.
        /// </summary>
        private bool delayRouting;
        private readonly ITopology device;
        /// <summary>
        /// Not readonly because DeviceRemoved swaps it for the dummy handle. A null handle is the
        /// offline case that most access paths check for.
        /// </summary>
        private IDeviceHandle handle;
        private const int BoardName = 0x1000;
        /// <summary>
        /// Number of bytes read from address 0 of each slot by ReadMemoryStartAddresses. The
        /// base-address words are taken from this block.
        /// </summary>
        private const int ClusterSize = 0x20;
        private const string Configuration = @"Configuration\GlobalConfiguration";
        private const string DESCRIPTION = "Description";
        private const string DIAGNOSE = "Diagnose";
        /// <summary>
        /// Start of the signal inversion bytes. They are read and written through slot index 0 at
        /// this base plus the module's first slot address minus 1, one byte per slot.
        /// </summary>
        private const int DSRI_BASE = 0xB0;
        private const int DSRI_SIZE = 8;
        private const string DefaultName = "DefaultName";
        private const int EECFG_BASE = 0x18;
        private const int EECFG_SIZE = 0x16;
        private const string HWTTYPE = "HwtType";
        private const string Info = "Info";
        private const int InversionMaskIndexEECFG = 0;
        private const string MONITORING = "Monitoring";
        private const string NAME = "Name";
        private const int NameLength = 0x40;
        /// <summary>
        /// Offset of the diagnosis enable byte, counted from a slot's specific-region start.
        /// </summary>
        private const int OFFSET_DIAGNOSE_ENABLE_REGISTER = 0x01;
        private const string PluginConfiguration = "Configuration";
        private const int RackName = 0x1040;
        private const string RapidProConfiguration = "GlobalConfiguration";
        /// <summary>
        /// SPECIFIC_BASE, USER_BASE, SPECIFIC_RW_BASE and VIR_BASE are byte offsets of 16-bit words
        /// inside the 32-byte block read from address 0 of a slot.
        /// </summary>
        private const int SPECIFIC_BASE = 0x06;
        private const int SPECIFIC_RW_BASE = 0x0C;
        private const string SignalMonitoring = "Signal Monitoring";
        private const string SignalPolarity = "Inverted";
        private const int StackName = 0x1080;
        private const int USER_BASE = 0x0A;
        private const int VIR_BASE = 0x1C;
        private const int baseSize = 2;

        /// <summary>
        /// The size of the "SelfDocNode.Name"-field.
        /// </summary>
        internal const int NameByteCount = 0x40;

        #endregion

        #region Members

        private readonly ILogger logger = LoggerFactory.GetLogger(typeof(DeviceType_44));
        /// <summary>
        /// Caches region base addresses per module position, one entry per slot address of the
        /// module, so each module's bases are read from hardware only once.
        /// </summary>
        private readonly Dictionary<ModulePosition, StandardSlotParameters[]> moduleAddresses = new Dictionary<ModulePosition, StandardSlotParameters[]>();
        /// <summary>
        /// Collects the configurations written in a batch and activates routing for them. It is
        /// built with the board count of the topology.
        /// </summary>
        private readonly RoutingUpdater routingUpdater;
        private readonly HardwareQueue queue;
        /// <summary>
        /// Taken by PostInit and the public ReadFromHardware overloads, so reads of a batch of
        /// modules do not interleave with each other.
        /// </summary>
        private readonly object syncRoot = new object();

        #endregion

        #region Events

        /// <summary>
        /// Raised by FireConfigurationChanged with the positions of the changed modules.
        /// </summary>
        internal event EventHandler<ModulePositionsEventArgs> ConfigurationChanged;

        /// <summary>
        /// Occurs, if the plugin supports signaling the progress of device's type.
        /// </summary>
        public event EventHandler<HardwareBusyEventArgs> Progress;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a device type object.
        /// </summary>
        /// <param name="device">The HWSystem structure object representing the device.</param>
        /// <param name="handle">The DeviceHandle of the containing device object.</param>
        public DeviceType_44(ITopology device, IDeviceHandle handle)
        {
            this.handle = handle;
            this.device = device;
            // GetBoardCount reads the device field, so device has to be assigned before the
            // routing updater is built. Otherwise the board count would always be 0.
            routingUpdater = new RoutingUpdater(this, GetBoardCount());
            queue = new HardwareQueue(this);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Updates objects from online device, after online changes in the node tree.
        /// </summary>
        public void PostInit()
        {
            lock (syncRoot)
            {
                // Offline: there is nothing to collect.
                if (CommunicationHandle == null)
                {
                    return;
                }

                try
                {
                    // Diagnostic messages are collected only while the processor mode is Startup
                    // or Run. IO and null-reference failures during the query end the method
                    // silently.
                    if (IsInRunMode(ReadProcessorMode()))
                    {
                        CommunicationHandle.CollectDiagnosticMessages();
                    }
                }
                catch (IOException)
                {
                    return;
                }
                catch (NullReferenceException)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reads from hardware.
        /// </summary>
        /// <param name="modules">The modules.</param>
        public void ReadFromHardware(IDictionary<IHWObjectConfiguration, RapidProMemory> modules, ProcessorState requiredState)
        {
            lock (syncRoot)
            {
                if (modules != null)
                {
                    // Each module is read separately. The private overload for the key type
                    // decides which data is read.
                    foreach (var module in modules)
                    {
                        Logger.DebugFormat("Reading moule Name: {0},Position: {1}",
                                           module.Key.Name, module.Key.ModulePosition);
                        ReadFromHardware(module.Key, module.Value);
                        Logger.DebugFormat("Finished reading moule Name: {0},Position: {1}",
                                           module.Key.Name, module.Key.ModulePosition);
                    }
                }
            }
        }

        /// <summary>
        /// Reads from hardware.
        /// </summary>
        /// <param name="modules">The modules.</param>
        public void ReadFromHardware(IDictionary<IHardwareObject, RapidProMemory> modules,
            ProcessorState requiredState)
        {
            lock (syncRoot)
            {
                if (modules != null)
                {
                    foreach (var module in modules)
                    {
                        Logger.DebugFormat("Reading moule Name: {0},Position: {1}",
                            module.Key.Name, module.Key.ModulePosition);
                        ReadFromHardware(module.Key, module.Value);
                        Logger.DebugFormat("Finished reading moule Name: {0},Position: {1}",
                            module.Key.Name, module.Key.ModulePosition);
                    }
                }
            }
        }

        /// <summary>
        /// Reads from hardware.
        /// </summary>
        /// <param name="modules">The modules.</param>
        public void ReadFromHardware(IDictionary<IModuleConfiguration, RapidProMemory> modules, ProcessorState requiredState)
        {
            lock (syncRoot)
            {
                if (modules != null)
                {
                    foreach (var module in modules)
                    {
                        Logger.DebugFormat("Reading moule Name: {0},Position: {1}",
                            module.Key.Name, module.Key.ModulePosition);
                        ReadFromHardware(module.Key, module.Value);
                        Logger.DebugFormat("Finished reading moule Name: {0},Position: {1}",
                            module.Key.Name, module.Key.ModulePosition);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the name of the channel.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="buff">The buffer.</param>
        public static void SetChannelName(INode node, byte[] buff)
        {
            ILogger logger = LoggerFactory.GetLogger(typeof(DeviceType_44));

            // The buffer holds a name zero-padded to 64 bytes, so the text is cut at the first
            // NUL. For example, bytes for "In1" followed by zeros give "In1".
            string chanName = WrapVistaEncoding(buff);
            int nullIndex = chanName.IndexOf('\0');
            if (nullIndex >= 0)
            {
                chanName = chanName.Substring(0, nullIndex);
            }

            logger.DebugFormat("Setting channel name: '{0}'", chanName);
            // An empty name, such as an all-zero buffer, leaves the node's current name as it is.
            if (chanName.Length != 0)
            {
                node.GetValue(NAME).SetValue(chanName);
            }
        }

        /// <summary>
        /// Writes to hardware.
        /// </summary>
        /// <param name="modules">The modules.</param>
        public void WriteToHardware(IDictionary<IHWObjectConfiguration, RapidProMemory> modules, ProcessorState requiredState)
        {
            if (modules == null)
            {
                return;
            }

            // The routing updater learns the written configurations before their blocks are
            // queued. ApplyRouting at the end then activates routing once for the whole batch.
            routingUpdater.AddBlockToUpdate(modules.Keys);

            foreach (KeyValuePair<IHWObjectConfiguration, RapidProMemory> module in modules)
            {
                // Module configurations take the full write path (names, inversion, diagnosis,
                // acknowledge). Other configurations only queue their raw converted blocks.
                var moduleConfiguration = module.Key as IModuleConfiguration;
                if (moduleConfiguration != null)
                {
                    WriteToHardware(moduleConfiguration, module.Value);
                }
                else
                {
                    WriteToHardware(module.Key, module.Value);
                }
            }

            ApplyRouting();
        }

        /// <summary>
        /// Writes to hardware.
        /// </summary>
        /// <param name="modules">The modules.</param>
        public void WriteToHardware(IDictionary<IHardwareObject, RapidProMemory> modules, ProcessorState requiredState)
        {
            if (modules == null)
            {
                return;
            }

            // Hardware objects are written directly through WriteMemoryBlocks, not through the
            // queue, and this overload does not touch routing.
            foreach (KeyValuePair<IHardwareObject, RapidProMemory> module in modules)
            {
                WriteToHardware(module.Key, module.Value);
            }
        }

        /// <summary>
        /// Writes to hardware.
        /// </summary>
        /// <param name="modules">The modules.</param>
        public void WriteToHardware(IDictionary<IModuleConfiguration, RapidProMemory> modules, ProcessorState requiredState)
        {
            if (modules == null)
            {
                return;
            }

            routingUpdater.AddBlockToUpdate(modules.Keys);

            foreach (KeyValuePair<IModuleConfiguration, RapidProMemory> module in modules)
            {
                WriteToHardware(module.Key, module.Value);
            }
            ApplyRouting();
        }

        #endregion

        #region Properties

        private IDeviceHandle CommunicationHandle
        {
            get { return handle; }
        }

        /// <summary>
        /// DeviceRemoved replaces the handle with the dummy instance instead of null, so this keeps
        /// reporting true after removal.
        /// </summary>
        internal bool Online
        {
            get { return CommunicationHandle != null; }
        }

        internal HardwareQueue Queue
        {
            get { return queue; }
        }

        private ILogger Logger
        {
            get { return logger; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Only PS or SC modules are acknowledged. The value 0x03 is written immediately to the
        /// start of the specific region of the module's first slot.
        /// </summary>
        internal void AcknowlegdeData(RapidProPosition ModulePosition)
        {
            if (ModulePosition == null)
            {
                return;
            }

            // Ask for the base addresses before the write; its first entry gives the
            // specific-region start of the module's first slot.
            if (IsPSOrSCModule(ModulePosition))
            {
                StandardSlotParameters[] startAddress = GetMemoryStartAddresses(ModulePosition);
                WriteHardware(ModulePosition, ModulePosition.Address[0], startAddress[0].SpecStart, new byte[] {0x03});
            }
        }

        internal void ApplyDelayedRouting()
        {
            delayRouting = false;
            ApplyRouting();
        }

        /// <summary>
        /// Maps each relative block to an absolute one: the layer of the position, the physical
        /// slot chosen by GetSlotToWriteTo, and the region base plus the block start. For example,
        /// a Specific block with Start 0x01 and SpecStart 0x40 becomes address 0x41. Null data
        /// gives an empty array, so callers can AddRange the result without a null check.
        /// </summary>
        internal static RapidProMemoryClass[] Convert(RapidProPosition ModulePosition, RapidProMemory moduleData,
            StandardSlotParameters[] startAddresses)
        {
            RapidProMemoryClass[] convertedBlocks;
            if (moduleData != null)
            {
                convertedBlocks = new RapidProMemoryClass[moduleData.Length];
                for (int indexBlocks = 0; indexBlocks < moduleData.Length; indexBlocks++)
                {
                    RapidProMemoryBlock currentBlock = moduleData[indexBlocks];
                    uint memoryOffset = GetMemoryOffset(startAddresses, currentBlock);

                    convertedBlocks[indexBlocks] = new RapidProMemoryClass(ModulePosition.Layer,
                        GetSlotToWriteTo(ModulePosition, currentBlock), memoryOffset + currentBlock.Start,
                        currentBlock.Content);
                }
            }
            else
            {
                convertedBlocks = new RapidProMemoryClass[0];
            }
            return convertedBlocks;
        }

        /// <summary>
        /// Same mapping as the RapidProMemory overload, but for a plain block array.
        /// WriteDiagnoseEnableRegister builds its blocks this way.
        /// </summary>
        internal static RapidProMemoryClass[] Convert(RapidProPosition ModulePosition,
            RapidProMemoryBlock[] moduleData,
            StandardSlotParameters[] startAddresses)
        {
            RapidProMemoryClass[] convertedBlocks;
            if (moduleData != null)
            {
                convertedBlocks = new RapidProMemoryClass[moduleData.Length];
                for (int indexBlocks = 0; indexBlocks < moduleData.Length; indexBlocks++)
                {
                    RapidProMemoryBlock currentBlock = moduleData[indexBlocks];
                    uint memoryOffset = GetMemoryOffset(startAddresses, currentBlock);

                    convertedBlocks[indexBlocks] = new RapidProMemoryClass(ModulePosition.Layer,
                        GetSlotToWriteTo(ModulePosition, currentBlock), memoryOffset + currentBlock.Start,
                        currentBlock.Content);
                }
            }
            else
            {
                convertedBlocks = new RapidProMemoryClass[0];
            }

            return convertedBlocks;
        }

        /// <summary>
        /// Single-block form of the mapping. It is used for the acknowledge block.
        /// </summary>
        internal static RapidProMemoryClass Convert(RapidProPosition ModulePosition, RapidProMemoryBlock block, StandardSlotParameters[] startAddresses)
        {
            uint memoryOffset = GetMemoryOffset(startAddresses, block);
            return new RapidProMemoryClass(ModulePosition.Layer, GetSlotToWriteTo(ModulePosition, block),
                memoryOffset + block.Start, block.Content);
        }

        /// <summary>
        /// Encodes as UTF-8 and removes what ByteHelper treats as invalid bytes, then forces the
        /// length to NameByteCount. Longer names are cut at 64 bytes, possibly inside a multi-byte
        /// character. Shorter ones are zero-padded, and SetChannelName relies on that padding to
        /// find the end of the name.
        /// </summary>
        internal static byte[] ConvertNameToByteArray(string channelName)
        {
            var buff = ByteHelper.StripInvalidBytes(Encoding.UTF8.GetBytes(channelName));
            if(buff.Length != NameByteCount)
            {
                Array.Resize(ref buff, NameByteCount);
            }
            return buff;
        }

        internal void DelayRouting()
        {
            delayRouting = true;
        }

        /// <summary>
        /// After this call, every access goes to the dummy handle instead of the removed device.
        /// </summary>
        internal void DeviceRemoved()
        {
            handle = DummyDeviceHandle.Instance;
        }

        /// <summary>
        /// Only the positions of the changed configurations are passed on, in collection order,
        /// duplicates included.
        /// </summary>
        internal void FireConfigurationChanged(ICollection<IHWObjectConfiguration> changed)
        {
            var interestedPositions = new List<ModulePosition>();
            foreach (var module in changed)
            {
                interestedPositions.Add(module.ModulePosition);
            }

            ConfigurationChanged.Invoke(this, new ModulePositionsEventArgs(interestedPositions));
        }

        internal StandardSlotParameters[] GetMemoryStartAddresses(RapidProPosition position)
        {
            StandardSlotParameters[] startAddressParameters;
            // Cache miss: read the bases from the device. A null result (offline, or a firmware
            // update required) is not cached, so the read is tried again on the next call.
            if (!moduleAddresses.TryGetValue(position, out startAddressParameters))
            {
                startAddressParameters = ReadMemoryStartAddresses(position);
                if (startAddressParameters != null)
                {
                    moduleAddresses.Add(position, startAddressParameters);
                }
            }
            return startAddressParameters;
        }

        internal byte[] ReadHardware(ModulePosition pos, uint slotIndex, uint address, uint size)
        {
            // Positions with a zero rack, layer or board are redirected to rack 1, layer 1, board
            // 1 before the access.
            pos = ReturnFirstBoardPositionIfInvalid(pos);
            return ReadModHWC(pos.System, pos.Rack, pos.Layer, pos.Board, slotIndex, address, size);
        }

        /// <summary>
        /// Each block is read with its own Content length and copied into that Content array in
        /// place. The caller's RapidProMemory therefore holds the hardware values afterwards.
        /// Offline reads fill it with zeros.
        /// </summary>
        internal void ReadMemoryBlock(RapidProPosition ModulePosition, RapidProMemory blocksToRead, StandardSlotParameters[] startAddresses)
        {
            if (blocksToRead != null)
            {
                foreach (RapidProMemoryBlock block in blocksToRead)
                {
                    uint memoryOffset = GetMemoryOffset(startAddresses, block);
                    ReadHardware(ModulePosition, GetSlotToWriteTo(ModulePosition, block), memoryOffset + block.Start,
                        (uint) block.Content.Length).CopyTo(block.Content, 0);
                }
            }
        }

        internal void UpdateProgress(HardwareBusyEventArgs hWSystemProgressEventArgs)
        {
            if (Progress != null)
            {
                Progress(this, hWSystemProgressEventArgs);
            }
        }

        /// <summary>
        /// Rewrites only the diagnosis enable bytes of a module, plus the acknowledge byte for PS
        /// or SC modules. The layer is first marked in the routing updater, the blocks are queued
        /// together, and routing is then applied unless it is delayed.
        /// </summary>
        internal void WriteDiagnosis(IModuleConfiguration module)
        {
            RapidProPosition ModulePosition = module.ModulePosition as RapidProPosition;
            if (ModulePosition == null)
            {
                return;
            }

            routingUpdater.IncrementLayer(ModulePosition.Layer);
            StandardSlotParameters[] startAddresses = GetMemoryStartAddresses(ModulePosition);

            List<RapidProMemoryClass> blocks = new List<RapidProMemoryClass>();
            RapidProMemoryClass ackBlock = null;

            blocks.AddRange(WriteDiagnoseEnableRegister(module));

            ackBlock = AcknowlegdeData(ModulePosition, startAddresses);
            if (ackBlock != null)
            {
                blocks.Add(ackBlock);
            }

            queue.Add(module, blocks.ToArray());

            ApplyRouting();
        }

        /// <summary>
        /// Queue-style blocks carry only layer, slot and address, so system, rack and board are
        /// fixed at 1 here.
        /// </summary>
        internal void WriteHardware(RapidProMemoryClass memory)
        {
            WriteModHWC(0x01, 0x01, memory.Layer, 0x01, memory.Slot, memory.StartAddress, memory.Data);
        }

        internal void WriteHardware(ModulePosition pos, uint slotIndex, uint address, byte[] data)
        {
            pos = ReturnFirstBoardPositionIfInvalid(pos);
            WriteModHWC(pos.System, pos.Rack, pos.Layer, pos.Board, slotIndex, address, data);
        }

        /// <summary>
        /// Writes the blocks immediately and in array order. A null array is ignored.
        /// </summary>
        internal void WriteMemoryBlocks(RapidProMemoryClass[] moduleData)
        {
            if (moduleData == null)
            {
                return;
            }

            foreach (RapidProMemoryClass memBlock in moduleData)
            {
                WriteHardware(memBlock);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the queued form of the acknowledge write. Block slot 1 selects the module's first
        /// slot address, and the Specific region with Start 0 gives the specific-region start,
        /// where the single byte 0x03 goes. Non-PS/SC modules get null.
        /// </summary>
        private RapidProMemoryClass AcknowlegdeData(RapidProPosition ModulePosition,
            StandardSlotParameters[] startAddresses)
        {
            RapidProMemoryClass ackBlock = null;

            if (IsPSOrSCModule(ModulePosition))
            {
                RapidProMemoryBlock dataBlock = new RapidProMemoryBlock();

                dataBlock.Slot = 0x01;
                dataBlock.Region = RapidProMemoryRegion.Specific;
                dataBlock.Start = 0x00;
                dataBlock.Content = new byte[] {0x03};

                ackBlock = DeviceType_44.Convert(ModulePosition, dataBlock,
                    GetMemoryStartAddresses(ModulePosition));
            }

            return ackBlock;
        }

        /// <summary>
        /// Each slot has one mask byte, selected by the port's slot, and pin n sets bit n-1. For
        /// example, an inverted port on slot 1, pin 3 ORs 0x04 into boardInversion[1]. Ports
        /// without the Inverted property leave the mask unchanged.
        /// </summary>
        private static void AddInversionToMask(byte[] boardInversion, IModulePort port)
        {
            IValue inverted;
            if (port.Properties.TryGetValue(BuildDataModelPath(Configuration, SignalPolarity), out inverted))
            {
                if ((bool) inverted.Value)
                {
                    boardInversion[port.SignalPosition.Slot]
                        |= (byte) (1 << ((int) port.SignalPosition.SlotPinNumber - 1));
                }
            }
        }

        private void ApplyRouting()
        {
            // When routing is delayed, the pending update stays in the routing updater until
            // ApplyDelayedRouting.
            if (!delayRouting)
            {
                routingUpdater.ActivateRouting();
            }
        }

        /// <summary>
        /// Joins the parts with backslashes, for example Configuration\GlobalConfiguration plus
        /// Diagnose gives Configuration\GlobalConfiguration\Diagnose. A single part is returned as
        /// it is, and zero parts would fail on the first index.
        /// </summary>
        private static string BuildDataModelPath(params string[] dataModelStrings)
        {
            StringBuilder dataModelPath;
            if (dataModelStrings.Length == 1)
            {
                return dataModelStrings[0];
            }

            dataModelPath = new StringBuilder(dataModelStrings[0]);
            for (int indexStrings = 1; indexStrings < dataModelStrings.Length; indexStrings++)
            {
                dataModelPath.Append(@"\");
                dataModelPath.Append(dataModelStrings[indexStrings]);
            }
            return dataModelPath.ToString();
        }

        /// <summary>
        /// Channel numbers on a slot start at 1, so the first name sits one name length past the
        /// virtual start. For example, VirStart 0x200 and channel 2 give 0x200 + 2 * 0x40 = 0x280.
        /// </summary>
        private static uint CalculateNameOffset(StandardSlotParameters[] startAddresses, uint channelNoOnSlot,
            IModuleChannel channel)
        {
            return startAddresses[channel.RelativeSlot].VirStart + channelNoOnSlot * NameByteCount;
        }

        private bool CanReadFromHardware(IHWObjectConfiguration module)
        {
            // A null module throws. A missing handle logs a warning and returns false, so the
            // caller skips the read.
            if (module == null)
            {
                throw new ArgumentNullException("module", "Parameter was null");
            }
            if (CommunicationHandle == null || module == null)
            {
                Logger.WarnFormat("Could not write to hardware. DeviceHandle: {0}, Module: {1}", CommunicationHandle, module);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A position counts as addressable only when rack, layer and board are all nonzero.
        /// </summary>
        private static bool CheckValidHardwareAddress(ModulePosition mTopo)
        {
            return mTopo.Rack != 0x00 && mTopo.Layer != 0x00 && mTopo.Board != 0x00;
        }

        /// <summary>
        /// Arrays are equal only with the same length and every element pair comparing to 0. A null
        /// array would throw.
        /// </summary>
        private static bool CompareArray<T>(T[] array1, T[] array2) where T : IComparable
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int indexArray = 0; indexArray < array1.Length; indexArray++)
            {
                if (array1[indexArray].CompareTo(array2[indexArray]) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        private static byte[] ConvertChannelNameToByteArray(IModuleChannel channel)
        {
            return ConvertNameToByteArray(channel.Name);
        }

        private static byte[] CreateDiagnosisRegister(IModuleConfiguration module)
        {
            // One byte per slot of the module. A checked channel on relative slot s with channel
            // number n sets bit n-1 of byte s. For example, channel 5 on slot 0 gives 0x10.
            byte[] diagRegister = new byte[((RapidProPosition) module.ModulePosition).Address.Length];
            foreach (var channel in module.Channels)
            {
                IValue diag;
                if (channel.ConfigData.TryGetValue(BuildDataModelPath(Configuration, DIAGNOSE), out diag))
                {
                    if ((bool) diag.Value)
                    {
                        diagRegister[channel.RelativeSlot] =
                            (byte) (diagRegister[channel.RelativeSlot] | 1 << (int) (channel.ChannelNo - 1));
                    }
                }
            }
            return diagRegister;
        }

        private int GetBoardCount()
        {
            // Without a topology, the routing updater is created for 0 boards.
            if (device == null)
            {
                return 0;
            }

            var boards = device.GetElements("Board");
            return boards.Count;
        }

        private byte[] GetDiagnosisQueuedOrFromHardware(RapidProPosition position)
        {
            // The inversion bytes of a module start at DSRI_BASE plus its first slot address minus
            // 1, one per slot. For example, Address {3, 4} reads 2 bytes from 0xB2.
            uint diagBase = DSRI_BASE + position.Address[0] - 1;
            uint diagLength = (uint) position.Address.Length;

            queue.GetQueuedData(position.Layer, position.Slot, diagBase, diagLength);

            // The value returned is the hardware read through slot index 0.
            return ReadHardware(position, 0x00, diagBase, diagLength);
        }

        private static uint GetMemoryOffset(StandardSlotParameters[] startAddresses, RapidProMemoryBlock block)
        {
            uint memoryOffset = 0;
            // Every region resolves against startAddresses[0], the bases of the module's first
            // slot. Any other region value adds no offset, so the block start is used as an
            // absolute address.
            switch (block.Region)
            {
                case RapidProMemoryRegion.Specific:
                    {
                        memoryOffset = startAddresses[0].SpecStart;
                        break;
                    }
                case RapidProMemoryRegion.User:
                    {
                        memoryOffset = startAddresses[0].UserStart;
                        break;
                    }
                case RapidProMemoryRegion.SpecificRW:
                    {
                        memoryOffset = startAddresses[0].SpecRWStart;
                        break;
                    }
                case RapidProMemoryRegion.Virtual:
                    {
                        memoryOffset = startAddresses[0].VirStart;
                        break;
                    }
            }
            return memoryOffset;
        }

        private static uint GetSlotToWriteTo(RapidProPosition position, RapidProMemoryBlock block)
        {
            uint slotToWriteTo = 0;
            // Block.Slot is 1-based into the module's slot addresses, and 0 stays 0. For example,
            // Slot 2 with Address {5, 6} selects slot 6.
            if (block.Slot != 0)
            {
                slotToWriteTo = position.Address[block.Slot - 1];
            }
            return slotToWriteTo;
        }

        private static bool IsInRunMode(ProcessorState state)
        {
            // Both Startup and Run count as running for PostInit.
            return state == ProcessorState.Startup || state == ProcessorState.Run;
        }

        private static bool IsPSOrSCModule(IHardwareObject module)
        {
            return IsPSOrSCModule((RapidProPosition)module.ModulePosition);
        }

        private static bool IsPSOrSCModule(ModulePosition module)
        {
            return IsPSOrSCModule(module.ModuleType);
        }

        /// <summary>
        /// Only the exact type strings "PS" and "SC" enable the channel name, inversion, diagnosis
        /// and acknowledge handling.
        /// </summary>
        private static bool IsPSOrSCModule(string type)
        {
            return type == "PS" || type == "SC";
        }

        private static bool IsPSOrSCModule(IModuleConfiguration module)
        {
            return IsPSOrSCModule(module.ModulePosition);
        }

        private void ReadDiagnoseEnableRegister(IModuleConfiguration module,
            StandardSlotParameters[] startAddresses)
        {
            RapidProPosition ModulePosition = (RapidProPosition) module.ModulePosition;
            // Starts with the enable byte of the first slot and reads another only when a
            // channel's relative slot differs from the previous channel's. Channels are therefore
            // expected to come grouped by slot.
            byte r_diag = ReadHardware(ModulePosition, ModulePosition.Address[0],
                startAddresses[0].SpecStart + OFFSET_DIAGNOSE_ENABLE_REGISTER, 1)[0];

            uint relativeSlot = 0;
            foreach (var channel in module.Channels)
            {
                if (relativeSlot != channel.RelativeSlot)
                {
                    r_diag = ReadHardware(ModulePosition, ModulePosition.Address[channel.RelativeSlot],
                        startAddresses[channel.RelativeSlot].SpecStart + OFFSET_DIAGNOSE_ENABLE_REGISTER, 1)[0];
                    relativeSlot = channel.RelativeSlot;
                }

                IValue diag;
                if (channel.ConfigData.TryGetValue(BuildDataModelPath(Configuration, DIAGNOSE), out diag))
                {
                    // Bit channelNo-1 of the slot's enable byte becomes the channel's Diagnose
                    // flag. Channels without that setting are skipped.
                    diag.SetValue(System.Convert.ToBoolean(r_diag & (1 << (int) (channel.ChannelNo - 1))));
                }
            }
        }

        private void ReadFromHardware(IModuleConfiguration module, RapidProMemory blocksToRead)
        {
            // CanReadFromHardware throws for a null module. A false result means offline.
            if (!CanReadFromHardware(module))
            {
                Logger.WarnFormat("Hardware access denied for module {0}", module.ModulePosition);
                return;
            }

            var position = module.ModulePosition as RapidProPosition;
            if (position == null)
            {
                Logger.WarnFormat("Wrong ModulePosition: {0}", module.ModulePosition);
                return;
            }

            // read channel names
            uint channelNoOnSlot = 0x01;
            uint slot = 0;
            if (IsPSOrSCModule(module))
            {
                Logger.Debug("Reading channel information");
                StandardSlotParameters[] startAddresses = GetMemoryStartAddresses(position);

                // read channel names
                foreach (var channel in module.Channels)
                {
                    Logger.DebugFormat("Reading channel {0} on slot offset {1}", channelNoOnSlot, slot);
                    if (slot != channel.RelativeSlot)
                    {
                        slot = channel.RelativeSlot;
                        channelNoOnSlot = 1;
                    }

                    // Reads one 64-byte name from the virtual region of the channel's slot:
                    // VirStart plus 64 times the channel number on that slot.
                    byte[] o_channelName = ReadHardware(position, position.Address[channel.RelativeSlot],
                        startAddresses[channel.RelativeSlot].VirStart + NameByteCount * channelNoOnSlot,
                        NameByteCount);
                    SetChannelName(channel.ConfigData.GetNode(Configuration), o_channelName);
                    channelNoOnSlot++;
                }
                Logger.Debug("Finished reading channel information");

                Logger.Debug("Reading Signal inversion");
                // Channel names, then inversion, then the diagnosis enables are read, all before
                // any caller-supplied blocks.
                ReadSignalInversion(module);

                Logger.Debug("Reading diagnosis");
                ReadDiagnoseEnableRegister(module, startAddresses);
            }

            // Other modules are read only through the caller's blocks. Null blocks read nothing
            // more.
            if (blocksToRead != null)
            {
                StandardSlotParameters[] startAddresses = GetMemoryStartAddresses(position);
                ReadMemoryBlock(position, blocksToRead, startAddresses);
            }
        }

        private void ReadFromHardware(IHWObjectConfiguration module, RapidProMemory blocksToRead)
        {
            if (!CanReadFromHardware(module))
            {
                return;
            }

            // No base addresses are read for these objects. ReadMemoryBlock gets a fresh
            // one-element array, and block addresses resolve against its only entry.
            ReadMemoryBlock(((RapidProPosition) module.ModulePosition), blocksToRead,
                new StandardSlotParameters[1]);
        }

        private void ReadFromHardware(IHardwareObject pos, RapidProMemory blocks)
        {
            if (CommunicationHandle == null || pos == null)
            {
                return;
            }

            RapidProPosition position = (RapidProPosition) pos.ModulePosition;
            StandardSlotParameters[] startAddresses = GetMemoryStartAddresses(position);
            // A null result means the bases could not be read, and the blocks are left untouched.
            if (startAddresses != null)
            {
                ReadMemoryBlock(position, blocks, startAddresses);
            }
        }
        
        private StandardSlotParameters[] ReadMemoryStartAddresses(RapidProPosition position)
        {
            // Returns null when offline or when a firmware update is required, which also keeps
            // GetMemoryStartAddresses from caching.
            if (CommunicationHandle == null || (device != null && device.UpdateRequired))
            {
                return null;
            }

            // One set of bases per slot address of the module, in the same order as Address, so a
            // relative slot indexes both arrays.
            StandardSlotParameters[] tempReadStartAddresses = new StandardSlotParameters[position.Address.Length];
            for (int slotIndex = 0; slotIndex < position.Address.Length; slotIndex++)
            {
                uint slotAddress = position.Address[slotIndex];
                // cluster read of the module characteristics of size 32
                byte[] baseAddresses = ReadHardware(position, slotAddress, 0x00, ClusterSize);

                // get the individual base addresses
                uint specBase = (uint) BitConverter.ToInt16(baseAddresses, SPECIFIC_BASE);
                // Each base is a 16-bit word read with BitConverter in host byte order and then
                // widened to uint.
                uint userBase = (uint) BitConverter.ToInt16(baseAddresses, USER_BASE);
                uint rwBase = (uint) BitConverter.ToInt16(baseAddresses, SPECIFIC_RW_BASE);
                uint virBase = (uint) BitConverter.ToInt16(baseAddresses, VIR_BASE);

                tempReadStartAddresses[slotIndex] = new StandardSlotParameters(specBase, userBase, rwBase, virBase);
            }

            return tempReadStartAddresses;
        }

        private byte[] ReadModHWC(uint p, uint p_2, uint p_3, uint p_4, uint slotIndex, uint address, uint size)
        {
            // A pending firmware update blocks reads. A message is submitted and a zero-filled
            // buffer of the requested size is returned, so callers always get size bytes.
            if (device != null && device.UpdateRequired)
            {
                ReadAccessOldFirmware message = new ReadAccessOldFirmware();

                MessageFactory.MessageManager.Submit(message);

                return new byte[size];
            }
            // Offline reads also report through a message and return zeros instead of throwing.
            if (CommunicationHandle == null)
            {
                NotOnline message = new NotOnline();

                MessageFactory.MessageManager.Submit(message);
                return new byte[size];
            }
            return CommunicationHandle.ReadModHWC(p, p_2, p_3, p_4, slotIndex, address, size);
        }

        /// <summary>
        /// Mirror of AddInversionToMask: bit pin-1 of the port's slot byte becomes the port's
        /// Inverted flag.
        /// </summary>
        private static void ReadModulePortInversion(byte[] inversionMask, IModulePort port)
        {
            IValue inverted;
            if (port.Properties.TryGetValue(BuildDataModelPath(Configuration, SignalPolarity), out inverted))
            {
                inverted.SetValue(
                    System.Convert.ToBoolean(inversionMask[port.SignalPosition.Slot] &
                                      (1 << ((int) port.SignalPosition.SlotPinNumber - 1))));
            }
        }

        private ProcessorState ReadProcessorMode()
        {
            if (CommunicationHandle != null)
            {
                // Only the low byte of the raw mode value is read as the processor state.
                return (ProcessorState)(CommunicationHandle.ReadProcessorMode() & 0xFF);
            }

            // Offline gives the default state, which is treated as not running only if it is
            // neither Startup nor Run.
            return default(ProcessorState);
        }

        private void ReadSignalInversion(IModuleConfiguration module)
        {
            RapidProPosition position = (RapidProPosition) module.ModulePosition;
            // One inversion byte per slot, read through slot index 0 at the module's DSRI offset.
            byte[] signalInversion = ReadHardware(module.ModulePosition, 0x00,
                DSRI_BASE + position.Address[0] - 1,
                (uint) position.Address.Length);

            foreach (var port in module.AllModulePorts)
            {
                ReadModulePortInversion(signalInversion, port);
            }
        }

        private static RapidProPosition ReturnFirstBoardPositionIfInvalid(ModulePosition pos)
        {
            RapidProPosition newPos;
            // An unaddressable position falls back to rack, layer and board 1 on the same system,
            // with no slot addresses.
            if (!CheckValidHardwareAddress(pos))
            {
                newPos = new RapidProPosition(pos.System, 0x01, 0x01, 0x01, 0x00, null, 0, 0x01, 0x00, "");
            }
            else
            {
                newPos = pos as RapidProPosition;
            }

            // A valid position that is not a RapidProPosition is rebuilt with the same
            // coordinates, so later casts and Address use find the expected type.
            if (newPos == null)
            {
                newPos = new RapidProPosition(pos.System, pos.Rack, pos.Layer, pos.Board, pos.Slot, null,
                    pos.DSNumber, 0x01, 0x00, pos.ModuleType);
            }
            return newPos;
        }

        private static string WrapVistaEncoding(byte[] bytes)
        {
            // Bytes that ByteHelper treats as invalid are removed before UTF-8 decoding.
            var validBytes = ByteHelper.StripInvalidBytes(bytes);
            string nameAsString = Encoding.UTF8.GetString(validBytes);
            return nameAsString;
        }

        private RapidProMemoryClass[] WriteDiagnoseEnableRegister(IModuleConfiguration module)
        {
            byte[] diagRegister = CreateDiagnosisRegister(module);
            RapidProPosition ModulePosition = (RapidProPosition) module.ModulePosition;
            StandardSlotParameters[] startAddresses = GetMemoryStartAddresses(ModulePosition);

            // One block per slot. Block slot i+1 maps to Address[i], and Start 1 is the
            // enable-byte offset inside the Specific region. Each block carries that slot's byte
            // from CreateDiagnosisRegister.
            RapidProMemoryBlock[] diagBlocks = new RapidProMemoryBlock[ModulePosition.Address.Length];
            for (int i = 0; i < ModulePosition.Address.Length; i++)
            {
                diagBlocks[i] = new RapidProMemoryBlock();
                diagBlocks[i].Slot = (byte) (i + 0x01);
                diagBlocks[i].Region = RapidProMemoryRegion.Specific;
                diagBlocks[i].Start = 0x01;
                diagBlocks[i].Content = new byte[] {diagRegister[i]};
            }

            return Convert(ModulePosition, diagBlocks, GetMemoryStartAddresses(ModulePosition));
        }

        private void WriteModHWC(uint p, uint p_2, uint p_3, uint p_4, uint slotIndex, uint address, byte[] data)
        {
            // A pending firmware update blocks writes. A message is submitted and nothing is
            // written.
            if (device != null && device.UpdateRequired)
            {
                WriteAccessOldFirmware message = new WriteAccessOldFirmware();

                MessageFactory.MessageManager.Submit(message);

                return;
            }
            if (CommunicationHandle == null)
            {
                NotOnline message = new NotOnline();

                MessageFactory.MessageManager.Submit(message);
                return;
            }
            CommunicationHandle.WriteModHWC(p, p_2, p_3, p_4, slotIndex, address, data);
        }

        /// <summary>
        /// Builds the wanted inversion mask from the port properties and compares it with the bytes
        /// now on the device. A block is produced only when they differ, so an unchanged mask
        /// causes no write. Otherwise null is returned.
        /// </summary>
        private RapidProMemoryClass WriteSignalInversion(IModuleConfiguration module)
        {
            RapidProMemoryClass invertBlock = null;
            RapidProPosition position = (RapidProPosition) module.ModulePosition;
            byte[] signalInversion = new byte[position.Address.Length];

            foreach (var port in module.AllModulePorts)
            {
                AddInversionToMask(signalInversion, port);
            }

            byte[] signalInversionInHardware = GetDiagnosisQueuedOrFromHardware(position);

            if (!CompareArray(signalInversion, signalInversionInHardware))
            {
                // The block uses slot index 0 and the same DSRI address as the read, covering
                // every slot of the module at once.
                invertBlock = new RapidProMemoryClass(module.ModulePosition.Layer, 0x00,
                    DSRI_BASE + position.Address[0] - 1, signalInversion);
            }

            return invertBlock;
        }

        private void WriteToHardware(IModuleConfiguration module, RapidProMemory moduleData)
        {
            // Offline or null modules are silently skipped. Nothing is queued.
            if (CommunicationHandle == null || module == null)
            {
                return;
            }

            RapidProPosition position = module.ModulePosition as RapidProPosition;
            if (position == null)
            {
                Logger.WarnFormat("Cannot write to hardware. Wrong position information: {0}", module.ModulePosition);
                return;
            }

            // These bases feed the name offsets and the conversion of the caller's blocks. When
            // they are null, the PS/SC names and the caller's blocks cannot be placed.
            StandardSlotParameters[] startAddresses = GetMemoryStartAddresses(position);

            List<RapidProMemoryClass> blocks = new List<RapidProMemoryClass>();
            RapidProMemoryClass chanNameBlock = null;
            RapidProMemoryClass ackBlock = null;

            if (IsPSOrSCModule(module))
            {
                uint chanNoOnSlot = 0x01;
                uint slotIndex = 0;
                // Channel numbers restart at 1 on each new relative slot, so the names land where
                // ReadFromHardware looks for them.
                foreach (var channel in module.Channels)
                {
                    if (slotIndex != channel.RelativeSlot)
                    {
                        slotIndex = channel.RelativeSlot;
                        chanNoOnSlot = 1;
                    }

                    // Write channel names at first
                    byte[] fontNameByteArray = ConvertChannelNameToByteArray(channel);

                    chanNameBlock = new RapidProMemoryClass(position.Layer,
                        position.Address[channel.RelativeSlot],
                        CalculateNameOffset(startAddresses, chanNoOnSlot, channel), fontNameByteArray);

                    blocks.Add(chanNameBlock);
                    chanNoOnSlot++;
                }

                chanNameBlock = WriteSignalInversion(module);
                if (chanNameBlock != null)
                {
                    blocks.Add(chanNameBlock);
                }
            }

            // Queued order: channel names, inversion mask, diagnosis enables, then the caller's
            // blocks, with the acknowledge byte last.
            blocks.AddRange(WriteDiagnoseEnableRegister(module));
            blocks.AddRange(Convert(position, moduleData, startAddresses));

            ackBlock = AcknowlegdeData(position, startAddresses);
            if (ackBlock != null)
            {
                blocks.Add(ackBlock);
            }

            queue.Add(module, blocks.ToArray());
        }

        private void WriteToHardware(IHWObjectConfiguration module, RapidProMemory moduleData)
        {
            // A null argument throws. Offline then returns without queuing.
            if (module == null)
            {
                throw new ArgumentNullException("module", "Argument was null");
            }
            if (CommunicationHandle == null || module == null)
            {
                return;
            }

            var modulePosition = (RapidProPosition) module.ModulePosition;

            // Only the converted raw blocks are queued. There are no name, inversion or diagnosis
            // blocks.
            queue.Add(module, Convert(modulePosition, moduleData, GetMemoryStartAddresses(modulePosition)));
        }

        private void WriteToHardware(IHardwareObject hwObject, RapidProMemory blocks)
        {
            if (CommunicationHandle == null || hwObject == null)
            {
                return;
            }

            // Invalid positions are redirected to the first board before the bases are looked up.
            RapidProPosition position = ReturnFirstBoardPositionIfInvalid((RapidProPosition)hwObject.ModulePosition);

            StandardSlotParameters[] startAddresses = GetMemoryStartAddresses(position);
            if (blocks != null)
            {
                // The blocks are converted and written immediately in order, bypassing the queue.
                // Null blocks write nothing.
                WriteMemoryBlocks(Convert(position, blocks, GetMemoryStartAddresses(position)));
            }
        }

        #endregion
    }
}
