/*
 * Builds the device topology for a hardware handle while the plugin is being constructed. Outside
 * application mode, the constructor reads the raw inventory with retries and turns it into a
 * topology through a loaded inventory reader. It then attaches a hardware access and a diagnosis
 * handler, both found by the device name, initializes the structure and stores the result as the
 * handle's Device.
 */
using torneTec.HostCoreServer.HWSystem.Interfaces;
using torneTec.HostCoreServer.HWSystem.Frame;
using torneTec.HostCoreServer.HWSystem.Log;
using System;
using System.Threading;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  using ModulePosition = torneTec.HostCoreServer.HWSystem.Frame.ModulePosition;

  public class DeviceType_44 : IHWPlugin
  {
    private ILogger logger = LoggerFactory.GetLogger(typeof(DeviceType_44));
    private const int InventoryReadTries = 3;
    private const int SleepTimeBetweenInventoryTries = 1000;
    public event EventHandler<HWProgressEventArgs> ProgressBar;

    public DeviceType_44(IDeviceHandle handle, EventHandler<HWProgressEventArgs> handler)
    {
      uint[] inventory = null;
      if (ProcessorState.App != ReadProcessorMode(handle))
      {
        // The counter starts at 3 and drops after each failure, so there are up to four reads with
        // a one-second sleep after each of the first three failures. The fourth failure rethrows.
        for (int tries = InventoryReadTries; ; --tries)
        {
          try
          {
            inventory = handle.ReadInventory();
            break;
          }
          catch
          {
            if (tries <= 0)
            {
              throw;
            }
            Thread.Sleep(SleepTimeBetweenInventoryTries);
          }
        }
      }
      else
      {
        // In application mode the inventory is never read, and the handle's Device is set to an empty topology.
        handle.Device = AssemblyLoader.CreateObject<ITopology>(HWSystemClassStrings.Topology.Type, "Empty Topology", new ModulePosition(0, 0, 0, 0, 0, 0, null));
        return;
      }
      // A null inventory ends construction early and leaves the handle's Device unchanged.
      if (inventory == null)
      {
        return;
      }
      IInventoryReader inventoryReader = AssemblyLoader.CreateObject<IInventoryReader>(null, inventory);
      ITopology topology = inventoryReader.CreateTopology();
      ((Frame.Builder.Topology)topology).Inventory = inventory;

      topology.HardwareAccess = CreateHardwareAccess(topology.DeviceName, topology, handle);
      // The diagnosis handler of the system is found like the hardware access, by the system name.
      ((Frame.Builder.Topology)topology).DiagnosisHandler = AssemblyLoader.CreateObjectHavingAttribute<IDiagnosisHandler>(new DiagnoseHandlerAttribute(topology.DeviceName), topology);
      // The structure is initialized after the inventory, hardware access and diagnosis handler
      // are set, and only then is the topology assigned to the handle.
      topology.InitializeStructure();
      handle.Device = topology;
    }
        /// <summary>
        /// A failed lookup is logged as a warning and returns null, so the topology's
        /// HardwareAccess can be null.
        /// </summary>
        public IHardwareAccess CreateHardwareAccess(string system, ITopology topology, IDeviceHandle handle)
        {
            IHardwareAccess hardwareAccess = null;

            try
            {
                hardwareAccess = AssemblyLoader.CreateObjectHavingAttribute<IHardwareAccess>(new HardwareAccessAttribute(system), topology,
                                                                                             handle);
            }
            catch (Exception e)
            {
                logger.Warn("Cannot create HardwareAccess", e);
            }
            return hardwareAccess;
        }
    public void PostInit()
    {
    }
    private ProcessorState ReadProcessorMode(IDeviceHandle communicationHandle)
    {
      if (null != communicationHandle)
      {
        // Only the low byte of the raw mode value is used as the processor state.
        return (ProcessorState)(communicationHandle.ReadProcessorMode() & 0x000000ff);
      }
      return 0;
    }
  }
}
