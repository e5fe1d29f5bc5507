using System;
using System.Runtime.InteropServices;
using System.Timers;
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer
{
  /// <summary>
  /// The half of the device handle that opens the device and reads it through the native access layer.
  /// </summary>
  public partial class DeviceHandle
  {
    /// <summary>Largest inventory the device can hold, in 32 bit words.</summary>
    private const int InventoryBufferSize = 4096;

    /// <summary>
    /// Opens the device that the access layer reported and reads its hardware data.
    /// </summary>
    /// <param name="deviceOptions">Type, COM serial number and product id of the device.</param>
    /// <param name="parent">The hardware access that found the device.</param>
    public DeviceHandle(DeviceOptions deviceOptions, HWAccess parent)
    {
      m_guid = Guid.NewGuid();
      m_disposer = new object();
      m_gcParent = parent;
      m_gcDeviceDescription = deviceOptions;
      m_gcMutex = new CoreHWAccessMutex();
      m_TimerIntervalCrc = 1000;
      m_TimerIntervalProcessorMode = 500;
      m_TimerIntervalMessages = 500;

      int errorCode = Module1.HACC_createDeviceHandle(deviceOptions.SerialNumber, ref m_lowlevelDeviceHandle);
      if (errorCode != 0)
      {
        ThrowErrorException(Messages.Create(MessageCode.NewDeviceAvailableInfo, Severity.Error, deviceOptions.SerialNumber), errorCode);
      }
      Module1.HACC_createEventHandle(m_lowlevelDeviceHandle, ref m_lowlevelEventHandle);

      m_isInitialized = InitializeHardwareData(ref errorCode);
      m_availableDevice = true;

      m_gcTimerProcessorMode = new Timer(m_TimerIntervalProcessorMode);
      m_gcTimerProcessorMode.Elapsed += new ElapsedEventHandler(TickProcessorModeChange);
      m_gcTimerMessages = new Timer(m_TimerIntervalMessages);
      m_gcTimerMessages.Elapsed += new ElapsedEventHandler(TickMessagesQueueing);
      m_gcTimerCrc = new Timer(m_TimerIntervalCrc);
      m_gcTimerCrc.Elapsed += new ElapsedEventHandler(TickCrcChange);
    }

    /// <summary>
    /// Reads the firmware version of the device's communication processor.
    /// </summary>
    public virtual string ReadColdFireFirmwareVersion()
    {
      System.Text.StringBuilder version = new System.Text.StringBuilder(64);
      int errorCode = Module1.HACC_readColdFireFirmwareVersion(m_lowlevelDeviceHandle, version, version.Capacity);
      if (errorCode != 0)
      {
        ThrowErrorException(Messages.Create(MessageCode.FailReadModHWC, Severity.Error, SerialNumber), errorCode);
      }
      return version.ToString();
    }

    /// <summary>
    /// Quits the diagnosis message given by its values, which resets the module that sent it.
    /// </summary>
    public virtual void ResetModuleWithDiagnosis(DeviceMessageValues diagnosisMessageValues)
    {
      int errorCode = Module1.HACC_quitEventMessage(m_lowlevelDeviceHandle, diagnosisMessageValues.ErrorCodeLow,
        diagnosisMessageValues.TimestampHigh, diagnosisMessageValues.TimestampLow);
      if (errorCode != 0)
      {
        ThrowErrorException(Messages.Create(MessageCode.FailQuitEventMessages, Severity.Error, SerialNumber), errorCode);
      }
    }

    /// <summary>
    /// Reads the inventory of the device: the DSIM structures of its systems, racks, boards and modules.
    /// </summary>
    public virtual uint[] ReadInventory()
    {
      uint[] buffer = new uint[InventoryBufferSize];
      int length = 0;
      int errorCode = Module1.HACC_readInventory(m_lowlevelDeviceHandle, buffer, buffer.Length, ref length);
      if (errorCode != 0)
      {
        ThrowErrorException(Messages.Create(MessageCode.FailDiagnosis, Severity.Error, SerialNumber), errorCode);
      }
      Array.Resize(ref buffer, length);
      return buffer;
    }

    /// <summary>
    /// Reads the processor mode of the device.
    /// </summary>
    public virtual int ReadProcessorMode()
    {
      int mode = 0;
      int errorCode = 0;
      if (!ReadProcessorModeInternal(ref mode, ref errorCode))
      {
        ThrowErrorException(Messages.Create(MessageCode.FailIdle, Severity.Error, SerialNumber), errorCode);
      }
      return mode;
    }

    /// <summary>
    /// Tells whether the device still answers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool CheckAccessibility()
    {
      int mode = 0;
      int errorCode = 0;
      return ReadProcessorModeInternal(ref mode, ref errorCode);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool ReadProcessorModeInternal(ref int mode, ref int errorCode)
    {
      errorCode = Module1.HACC_readProcessorMode(m_lowlevelDeviceHandle, ref mode);
      return errorCode == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool ReadProcessorFrequencyInternal(ref uint frequency)
    {
      return Module1.HACC_readProcessorFrequency(m_lowlevelDeviceHandle, ref frequency) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool ReadSystemSerialNumberInternal(ref uint serialNumber, ref int errorCode)
    {
      errorCode = Module1.HACC_readSystemSerialNumber(m_lowlevelDeviceHandle, ref serialNumber);
      return errorCode == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool ReadInventoryCrcOnce(ref uint inventoryCrc, ref uint structID, ref uint routingID)
    {
      return Module1.HACC_readInventoryCrc(m_lowlevelDeviceHandle, ref inventoryCrc, ref structID, ref routingID) == 0;
    }

    private void CmdWriteModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer)
    {
      int errorCode = Module1.HACC_writeModHWC(m_lowlevelDeviceHandle, system, rack, unit, board, module, address, buffer, (uint)buffer.Length);
      if (errorCode != 0)
      {
        ThrowErrorException(Messages.Create(MessageCode.FailWriteModHWC, Severity.Error, SerialNumber), errorCode);
      }
    }

    private byte[] CmdReadModHWC(uint system, uint rack, uint unit, uint board, uint module, uint address, uint size)
    {
      byte[] buffer = new byte[size];
      int errorCode = Module1.HACC_readModHWC(m_lowlevelDeviceHandle, system, rack, unit, board, module, address, buffer, size);
      if (errorCode != 0)
      {
        ThrowErrorException(Messages.Create(MessageCode.FailReadModHWC, Severity.Error, SerialNumber), errorCode);
      }
      return buffer;
    }
  }
}
