/*
 * Holds memory blocks waiting to be written to modules, with at most one block array per module
 * configuration; a newer Add for the same key replaces the older one. GetQueuedData lets callers
 * read back bytes that are still pending. WriteAll and WriteLayer remove the matching entries
 * under the lock, write them through the parent outside the lock, and raise one
 * configuration-changed notification per pass with the written keys. They then call themselves
 * again to drain blocks added meanwhile, until a pass finds nothing. Every access to the
 * dictionary goes through syncRoot.
 */
using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Log;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    internal class HardwareQueue
    {
        private readonly DeviceType_44 parent;
        private readonly ILogger logger = LoggerFactory.GetLogger(typeof(HardwareQueue));
        /// <summary>
        /// Pending writes per configuration; an entry leaves this map as soon as a write pass takes
        /// it, before the hardware write happens.
        /// </summary>
        private Dictionary<IHWObjectConfiguration, RapidProMemoryClass[]> moduleBlocks = new Dictionary<IHWObjectConfiguration, RapidProMemoryClass[]>();
        private readonly object syncRoot = new object();

        internal HardwareQueue(DeviceType_44 parent)
        {
            this.parent = parent;
        }

        public ILogger Logger => logger;

        internal void Add(IHWObjectConfiguration moduleBlock, RapidProMemoryClass[] memoryBlocks)
        {
            Logger.Debug("Add Block");
            lock (syncRoot)
            {
                // Dictionary.Add throws on a duplicate key, so the old entry is removed first and
                // the new array replaces it instead of failing.
                if (moduleBlocks.ContainsKey(moduleBlock))
                {
                    moduleBlocks.Remove(moduleBlock);
                }

                moduleBlocks.Add(moduleBlock, memoryBlocks);
                Logger.Debug("Add Block");
            }
        }

        /// <summary>
        /// Matches only a block whose start address and length are both exact, e.g. a queued block
        /// at address 16 with 8 bytes answers (16, 8) but not (16, 4) or (20, 4). The stored array
        /// itself is returned, and null means nothing is pending for that range.
        /// </summary>
        internal byte[] GetQueuedData(uint layer, uint slot, uint address, uint length)
        {
            lock (syncRoot)
            {
                foreach (var block in moduleBlocks)
                {
                    if (block.Key.ModulePosition.Layer == layer && block.Key.ModulePosition.Slot == slot)
                    {
                        for (var j = 0; j < block.Value.Length; j++)
                        {
                            if (block.Value[j].StartAddress == address &&
                                block.Value[j].Data.Length == length)
                            {
                                return block.Value[j].Data;
                            }
                        }
                        //Only one block per slot
                        break;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns true if the first pass wrote anything; the recursive passes only drain what
        /// arrived during writing. If a parent write throws, the exception propagates and the
        /// blocks taken in that pass are no longer queued.
        /// </summary>
        internal bool WriteAll()
        {
            var modified = false;

            Dictionary<IHWObjectConfiguration, RapidProMemoryClass[]> modifiedBlocks;
            lock (syncRoot)
            {
                //Prevent loop with writing while elements added -> copy all cached
                modifiedBlocks = new Dictionary<IHWObjectConfiguration, RapidProMemoryClass[]>(moduleBlocks);
                // Clearing in the same lock as the copy means a block added after the snapshot
                // stays queued for the next pass rather than being lost or written twice.
                moduleBlocks.Clear();
            }

            if (modifiedBlocks.Count != 0)
            {
                modified = true;
                foreach (var queueData in modifiedBlocks)
                {
                    // The cast throws if the module position is not a RapidProPosition.
                    parent.GetMemoryStartAddresses((RapidProPosition)queueData.Key.ModulePosition);

                    parent.WriteMemoryBlocks(queueData.Value);
                }

                parent.FireConfigurationChanged(modifiedBlocks.Keys);
                //Next loop write all modules if the were blocks in the queue
                WriteAll();
            }
            return modified;
        }

        /// <summary>
        /// Same drain as WriteAll but only for one layer; entries on other layers stay queued.
        /// </summary>
        internal bool WriteLayer(uint layer)
        {
            Logger.Debug($"Write Layer {layer}");
            var modified = false;
            var queueDatas = new Dictionary<IHWObjectConfiguration, RapidProMemoryClass[]>();
            lock (syncRoot)
            {
                foreach (var queueData in moduleBlocks)
                {
                    if (queueData.Key.ModulePosition.Layer == layer)
                    {
                        queueDatas.Add(queueData.Key, queueData.Value);
                    }
                }
                Logger.Debug($"Blocks in Queue {queueDatas.Count}");
                // Removal happens after the enumeration finishes because changing a Dictionary
                // while enumerating it throws.
                foreach (var ioConfiguration in queueDatas.Keys)
                {
                    moduleBlocks.Remove(ioConfiguration);
                }
            }

            if (queueDatas.Count != 0)
            {
                Logger.Debug("Currently blocks in queue");
                modified = true;
                foreach (var queueData in queueDatas)
                {
                    parent.GetMemoryStartAddresses((RapidProPosition)queueData.Key.ModulePosition);

                    parent.WriteMemoryBlocks(
                        queueData.Value);
                }

                parent.FireConfigurationChanged(queueDatas.Keys);
                // Repeats until no block for this layer remains; the returned flag covers only
                // this pass.
                WriteLayer(layer);
            }
            return modified;
        }
    }
}
