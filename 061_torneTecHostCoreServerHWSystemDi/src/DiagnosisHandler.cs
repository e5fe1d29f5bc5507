using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
    using IHWModule = torneTec.HostCoreServer.HWSystem.Frame.IHWModule;
    using ProcessorState = torneTec.HostCoreServer.HWSystem.RapidProPlugin.ProcessorState;

    /// <summary>
    /// DiagnosisHandler for the RapidPro module family.
    /// </summary>
    [DiagnoseHandler("RapidPro")]
    public class DiagnosisHandler : IDiagnosisHandler
    {
        private IDeviceAccess handle;
        private readonly ITopology topology;
        private readonly Dictionary<IHardwareObject, IInternalDiagnosisHelper> diagnsosisHelpers = new Dictionary<IHardwareObject, IInternalDiagnosisHelper>();
        private readonly object syncRoot = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="topology">The Topology to handle the diagnosis for.</param>
        public DiagnosisHandler(ITopology topology)
        {
            // Without a device access the handler stays passive: no events arrive and the
            // processor state reads as Init.
            this.topology = topology;
            handle = topology.HardwareAccess as IDeviceAccess;

            if (handle != null)
            {
                // Subscribe before collecting, so messages that CollectDiagnosis causes to be sent
                // arrive at OnDiagnosis.
                handle.OnDiagnosisMessage += OnDiagnosis;
                handle.OnProcessorStateChange += handle_OnProcessorStateChange;
                // Diagnosis is collected only while the processor is running or paused; in other
                // states there is nothing to collect.
                ProcessorState state = handle.ReadProcessorMode();
                if (state == ProcessorState.Run || state == ProcessorState.Paused)
                {
                    try
                    {
                        handle.CollectDiagnosis();
                    }
                    catch (DeviceCommunicationException e)
                    {
                        // A communication failure is logged only, so the handler is still built
                        // and receives later messages.
                        Log.LoggerFactory.GetLogger(typeof(DiagnosisHandler)).Error("Collecting Diagnosis", e);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="IDiagnosisHelper"/> for a given module.
        /// The first time a <see cref="IDiagnosisHelper"/> is requested, a new one will be created.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public IDiagnosisHelper GetModuleHandler(IHardwareObject obj)
        {
            IHWModule module = obj as IHWModule;
            // Non-module objects all share the one no-op helper.
            if (module == null)
                return DefaultHandler.Instance;

            IInternalDiagnosisHelper helper;
            // One helper per module, kept for the handler's lifetime, so its entries and listeners
            // persist between calls.
            if (!diagnsosisHelpers.TryGetValue(module, out helper))
            {
                helper = new DiagnosisHelper(module);
                diagnsosisHelpers.Add(module, helper);
            }
            return helper;
        }

        /// <summary>
        /// Not used in the RapidPro diagnosis handler.
        /// </summary>
        public void Init()
        { }

        /// <summary>
        /// When the impelementation is in idle, remove all diagnosis messages.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void handle_OnProcessorStateChange(object sender, EventArgs e)
        {
            try
            {
                lock (syncRoot)
                {
                    // Entries are dropped only when the state reads as Init, which is also what
                    // ReadProcessorMode returns when there is no device access.
                    if (ReadProcessorMode() == ProcessorState.Init)
                    {
                        // Every helper created so far loses all its entries, acknowledged or not.
                        foreach (IInternalDiagnosisHelper helper in diagnsosisHelpers.Values)
                        {
                            helper.ClearDiagnosisOnIdle();
                        }
                    }
                }
            }
            catch
            { } //OnProcessorStateChange can be incorporated in DeviceAccess or BaseImplementation - make sure that there will be no exception
        }

        /// <summary>
        /// Called when a diagnosis message is received; passes it to the first matching module.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event arguments.</param>
        private void OnDiagnosis(object sender, RapidProDiagnosisEventArgs args)
        {
            lock (syncRoot)
            {
                // The identification array is read by index: 0 system, 1 rack, 2 layer, 3 board, 4
                // slot; the helper also reads 5 and 6.
                DeviceMessageValues messageValues = args.MessageValues;
                uint[] data = args.GetMessageIdentification();
                System.Diagnostics.Trace.Assert(data.Length >= 7);
                foreach (IHardwareObject obj in topology.GetElements())
                {
                    RapidProPosition position = (RapidProPosition)obj.ModulePosition;
                    // A module can cover several slots. Slot 3 with an address length of 2 matches
                    // message slots 3 and 4.
                    if (position.System == data[0] &&
                        position.Rack == data[1] &&
                        position.Layer == data[2] &&
                        position.Board == data[3] &&
                        position.Slot <= data[4] &&
                        position.Slot + position.Address.Length > data[4])
                    {
                        // Only PS and SC modules take diagnosis; other modules at a matching
                        // position are skipped and the search goes on.
                        if (position.ModuleType == "PS" || position.ModuleType == "SC")
                        {
                            // Dispatch goes through the object's own helper, and only the first
                            // matching module gets the message.
                            obj.DiagnoseHelper.NewDiagnosis(args);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the current processor state from the implementation.
        /// If the device access is not available, the Init state will be returned.
        /// </summary>
        /// <returns>Current processor state.</returns>
        private ProcessorState ReadProcessorMode()
        {
            // Without a device access the Init state is returned, which makes a state change clear
            // all entries.
            if (handle != null)
                return handle.ReadProcessorMode();
            else
                return ProcessorState.Init;
        }
    }
}
