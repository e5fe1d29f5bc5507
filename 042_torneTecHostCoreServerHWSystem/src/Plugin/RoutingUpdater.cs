/*
 * Runs routing activation per layer after configuration blocks are written. Callers raise
 * per-layer counters through AddBlockToUpdate or IncrementLayer, and ActivateRouting then visits
 * each layer that still needs an update. For each layer it either claims the layer, writes its
 * queued blocks and starts activation on a pool thread, or, when another activation already holds
 * the claim, queues a pool thread that waits for that claim to be released. Activation resets
 * routing, polls a hardware counter to report averaged progress, then releases the claim and
 * writes blocks queued meanwhile. If that write finds anything, ActivateRouting starts again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Log;
using torneTec.HostCoreServer.HWSystem.Messages;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;
    internal class RoutingUpdater
    {
        /// <summary>
        /// Milliseconds to sleep before routing state is read.
        /// </summary>
        private const int RoutingActivationWaitTime = 1000;
        /// <summary>
        /// Counter value treated as full progress, e.g. a reading of 7 gives 100 * 7 / 35 = 20
        /// percent.
        /// </summary>
        private const int UpdateTimeForRouting = 35; //ca. Time

        private int lastProgressValue;
        private readonly int layerCount;
        private readonly LayerCount layerCounter;
        /// <summary>
        /// Layers currently claimed by an activation, guarded by routingLock.
        /// </summary>
        private readonly List<uint> layers = new List<uint>();
        /// <summary>
        /// Progress percent per layer at index layer - 1, where 0 means the layer is not updating;
        /// guarded by layersUpdateingSyncRoot.
        /// </summary>
        private int[] layersUpdateing;
        private readonly object layersUpdateingSyncRoot = new object();
        /// <summary>
        /// A timeout of -1 makes ReaderWriterLock wait without limit.
        /// </summary>
        private readonly int lockWaitTime = -1;
        private readonly DeviceType_44 parent;
        private readonly ILogger logger = LoggerFactory.GetLogger(typeof(RoutingUpdater));
        private readonly ReaderWriterLock routingLock = new ReaderWriterLock();

        internal RoutingUpdater(DeviceType_44 parent, int layerCount)
        {
            this.parent = parent;
            this.layerCount = layerCount;
            layersUpdateing = new int[layerCount];
            layerCounter = new LayerCount(layerCount);
        }

        public ILogger Logger => logger;

        /// <summary>
        /// The counter is decremented once per visit whichever branch runs. A layer raised from 1
        /// to 2 by AddBlockToUpdate therefore still needs an update after the first pass, which
        /// drops it to 1.
        /// </summary>
        internal void ActivateRouting()
        {
            for (uint layer = 1; layer < layerCount + 1; layer++)
            {
                if (layerCounter.LayerNeedsUpdate(layer))
                {
                    // The claim check uses only this position's Layer, while the hardware reads
                    // and writes use the whole position.
                    ModulePosition mPos = new RapidProPosition(1, 1, layer, 1, 0, null, 0, 0, 0, "");
                    // True means another activation already holds this layer; false means this
                    // call has just claimed it.
                    if (CheckIfLayerIsUpdated(mPos))
                    {
                        //Activate later
                        ThreadPool.QueueUserWorkItem(ActivateRouting, mPos);
                    }
                    else
                    {
                        WriteClaimedLayer(layer);
                        ThreadPool.QueueUserWorkItem(StartRoutingActivation, mPos);
                    }
                    layerCounter.DecrementLayer(layer);
                }
            }
        }

        /// <summary>
        /// Duplicate layers are removed so that each layer counts once per call, e.g. blocks on
        /// layers 2, 2 and 3 increment layers 2 and 3 once each.
        /// </summary>
        internal void AddBlockToUpdate(ICollection<IHWObjectConfiguration> moduleBlocks)
        {
            var layersToUpdate = new List<uint>();
            foreach (var moduleBlock in moduleBlocks)
            {
                if (!layersToUpdate.Contains(moduleBlock.ModulePosition.Layer))
                {
                    layersToUpdate.Add(moduleBlock.ModulePosition.Layer);
                }
            }
            IncrementLayers(layersToUpdate);
        }

        internal void AddBlockToUpdate(ICollection<IModuleConfiguration> moduleBlocks)
        {
            var layersToUpdate = new List<uint>();
            foreach (var moduleBlock in moduleBlocks)
            {
                // The cast throws if a configuration does not also implement
                // IHWObjectConfiguration.
                if (!layersToUpdate.Contains(((IHWObjectConfiguration)moduleBlock).ModulePosition.Layer))
                {
                    layersToUpdate.Add(((IHWObjectConfiguration)moduleBlock).ModulePosition.Layer);
                }
            }
            IncrementLayers(layersToUpdate);
        }

        /// <summary>
        /// Deferred activation that polls every 2 s and gives up without writing once count passes
        /// 20, after about 42 s. Leaving the loop means CheckIfLayerIsUpdated returned false and
        /// this thread now holds the claim. Exceptions are logged rather than rethrown, because an
        /// unhandled exception on a pool thread ends the process.
        /// </summary>
        private void ActivateRouting(object param)
        {
            try
            {
                var count = 0;
                var mPos = (ModulePosition)param;

                while (CheckIfLayerIsUpdated(mPos))
                {
                    count++;
                    //Wait for the scan to finish
                    Thread.Sleep(2000);
                    if (count > 20)
                    {
                        return;
                    }
                }
                WriteClaimedLayer(mPos.Layer);
                StartRoutingActivation(mPos);
            }
            catch (DeviceCommunicationException e)
            {
                Logger.ErrorFormat("Could not write to hardware {0}", e);
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Unknown error occured while writing to hardware {0}", e);
            }
        }

        /// <summary>
        /// Tests and claims in one step: returns true if the layer is already claimed, otherwise
        /// adds it and returns false.
        /// </summary>
        private bool CheckIfLayerIsUpdated(ModulePosition position)
        {
            var modified = false;
            routingLock.AcquireReaderLock(lockWaitTime);
            try
            {
                if (layers.Contains(position.Layer))
                {
                    modified = true;
                }
                else
                {
                    var c = routingLock.UpgradeToWriterLock(lockWaitTime);
                    try
                    {
                        // UpgradeToWriterLock can release the reader lock while it waits, so
                        // another thread may claim the layer in between and the check is repeated
                        // here.
                        if (!layers.Contains(position.Layer))
                        {
                            layers.Add(position.Layer);
                        }
                        else
                        {
                            modified = true;
                        }
                    }
                    finally
                    {
                        // Downgrading returns to the reader lock, which the outer finally then
                        // releases.
                        routingLock.DowngradeFromWriterLock(ref c);
                    }
                }
            }
            finally
            {
                routingLock.ReleaseReaderLock();
            }
            return modified;
        }

        /// <summary>
        /// Polls the counter until two readings 1.5 s apart are equal, or until reads fail
        /// repeatedly. It then always finishes the layer. On the first pass lastValue is 0, so a
        /// first reading of 0 ends the loop at once.
        /// </summary>
        private void CheckRouting(ModulePosition position)
        {
            Logger.Debug($"Checking Routing layer {position.Layer}");
            var count = 10;
            byte actualValue = 0;
            byte lastValue = 0;
            do
            {
                try
                {
                    //get observability endcounter. First read always returns 0 and is wrong and
                    //second read can be wrong during running observability
                    actualValue = parent.ReadHardware(position, 0, 0, 1)[0];
                    Thread.Sleep(1500);
                    // A stalled non-zero value is reported as a failed routing. Zeroing
                    // actualValue ends the loop in either case.
                    if (lastValue == actualValue)
                    {
                        Logger.Debug($"Values {lastValue} and {actualValue}");
                        //Same value for a defined time reset Progress to 100
                        if (actualValue != 0)
                        {
                            Logger.Debug("Routing cannot be applied");
                            ApplyRoutingFailed message = new ApplyRoutingFailed(position.Layer);
                            MessageFactory.MessageManager.Submit(message);
                        }
                        actualValue = 0;
                    }
                    else
                    {
                        // Capped at 99, so a running layer never reports completion; its entry
                        // returns to 0 in FinishUpdateAndWriteQueuedBlocks.
                        var progress = 100 * actualValue / RoutingUpdater.UpdateTimeForRouting;
                        if (progress > 99)
                        {
                            progress = 99;
                        }
                        lock (layersUpdateingSyncRoot)
                        {
                            layersUpdateing[position.Layer - 1] = progress;
                            progress = GetAverageUpdateProgress();
                        }
                        parent.UpdateProgress(new HardwareBusyEventArgs(progress));
                        lastValue = actualValue;
                    }
                }
                catch
                {
                    Logger.Debug("Cannot read routing information");
                    // A failed read keeps the previous actualValue, so a failure before any
                    // non-zero reading ends the loop. Otherwise, 10 failures end it.
                    count--;
                }
            } while (actualValue != 0 && count != 0);
            //count was 0 => no new values
            //count was not 0 => New values
            FinishUpdateAndWriteQueuedBlocks(position.Layer);
        }

        /// <summary>
        /// The claim is released before WriteLayer so that the ActivateRouting started here can
        /// claim the layer again for blocks that arrived during activation.
        /// </summary>
        private void FinishUpdateAndWriteQueuedBlocks(uint layer)
        {
            int progress;
            lock(layersUpdateingSyncRoot)
            {
                layersUpdateing[layer - 1] = 0;
                progress = GetAverageUpdateProgress();
            }
            parent.UpdateProgress(new HardwareBusyEventArgs(progress));
            SetRoutingInactiveForLayer(layer);
            Logger.Debug("Try to write blocks");
            if (parent.Queue.WriteLayer(layer))
            {
                Logger.Debug("Writing Blocks");
                ActivateRouting();
            }
        }

        /// <summary>
        /// Callers must hold layersUpdateingSyncRoot. Only non-zero entries are averaged, and the
        /// result never drops until all entries are 0. For example, entries 40 and 20 average 30,
        /// but if 50 was reported before, 50 is returned.
        /// </summary>
        private int GetAverageUpdateProgress()
        {
            var avreageUpdating = 0;
            var updatingCounter = 0;
            int progress;
            for (var i = 0; i < layersUpdateing.Length; i++)
            {
                if (layersUpdateing[i] != 0)
                {
                    avreageUpdating += layersUpdateing[i];
                    updatingCounter++;
                }
            }
            progress = updatingCounter != 0 ? avreageUpdating / updatingCounter : 0;
            if (progress == 0)
            {
                lastProgressValue = 0;
            }
            else if (lastProgressValue < progress)
            {
                lastProgressValue = progress;
            }
            return lastProgressValue;
        }

        private void IncrementLayers(List<uint> layersToUpdate)
        {
            for (var i = 0; i < layersToUpdate.Count; i++)
            {
                layerCounter.IncrementLayer(layersToUpdate[i]);
            }
        }

        internal void IncrementLayer(uint layer)
        {
            //Some layer could be 0 or greater as the actual layer count
            layerCounter.IncrementLayer(layer);
        }

        /// <summary>
        /// Removing a layer that is not claimed has no effect, so releasing twice is harmless.
        /// </summary>
        private void SetRoutingInactiveForLayer(uint layer)
        {
            routingLock.AcquireWriterLock(lockWaitTime);
            try
            {
                layers.Remove(layer);
                Logger.Debug("Release Routing lock");
            }
            finally
            {
                routingLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Writes the queued blocks of a layer this caller has claimed; a failed write releases
        /// the claim before the exception goes on.
        /// </summary>
        private void WriteClaimedLayer(uint layer)
        {
            try
            {
                parent.Queue.WriteLayer(layer);
            }
            catch
            {
                SetRoutingInactiveForLayer(layer);
                throw;
            }
        }

        /// <summary>
        /// Any exception, including one from the finishing write, releases the claim and reports
        /// failure, so a later activation is never blocked by a stale claim.
        /// </summary>
        private void StartRoutingActivation(object param)
        {
            var position = (ModulePosition)param;
            try
            {
                //Wait for the reset is finished
                Thread.Sleep(RoutingActivationWaitTime);

                //Reset Routing only if it is on
                if (parent.ReadHardware(position, 0, 0, 1)[0] != 0)
                {
                    parent.WriteHardware(
                        position,
                        0,
                        0,
                        new byte[] { 1 });
                }
                CheckRouting(position);
            }
            catch (Exception)
            {
                SetRoutingInactiveForLayer(position.Layer);
                ApplyRoutingFailed message = new ApplyRoutingFailed(position.Layer);
                MessageFactory.MessageManager.Submit(message);
            }
        }
    }
}
