using System;
using System.Runtime.InteropServices;
using System.Text;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;

namespace torneTec.HostCoreServer
{
  /// <summary>
  /// Type, serial number and product id of a device the native access layer reports as plugged.
  /// </summary>
  public class DeviceOptions
  {
    public DeviceOptions(uint deviceType, string serialNumber, uint pid)
    {
      DeviceType = deviceType;
      SerialNumber = serialNumber;
      Pid = pid;
    }

    public uint DeviceType { get; private set; }

    public string SerialNumber { get; private set; }

    public uint Pid { get; private set; }
  }

  /// <summary>
  /// The lock object of one device; the device handle enters it with a time-out around each low level call.
  /// </summary>
  public class CoreHWAccessMutex : IDisposable
  {
    public void Dispose()
    {
    }
  }

  /// <summary>
  /// The message wrapper that the hardware access layer shares; released with the last user.
  /// </summary>
  public class CoreHWAccessMessageWrapper
  {
    private static readonly object s_lock = new object();
    private static CoreHWAccessMessageWrapper s_instance;
    private readonly MessageWrapper m_wrapper = new MessageWrapper(141, 1, "torneTec.HostCoreServer");

    public static CoreHWAccessMessageWrapper GetInstance()
    {
      lock (s_lock)
      {
        if (s_instance == null)
        {
          s_instance = new CoreHWAccessMessageWrapper();
        }
        return s_instance;
      }
    }

    public static void ReleaseInstance()
    {
      lock (s_lock)
      {
        if (s_instance != null)
        {
          s_instance.m_wrapper.Dispose();
          s_instance = null;
        }
      }
    }

    public IMessage Submit(BaseMessage message)
    {
      m_wrapper.Submit(message);
      return message;
    }

    /// <summary>Submits the message and returns an exception of the given type carrying its text.</summary>
    public Exception SubmitException(BaseMessage message, Type exceptionType, Exception innerException)
    {
      Submit(message);
      return (Exception)Activator.CreateInstance(exceptionType, message.GetMessageText(), innerException);
    }
  }

  /// <summary>
  /// The message codes of the hardware access layer.
  /// </summary>
  public enum MessageCode
  {
    CHWA_DrMob_RegisterRemoveNewDevice_NewDeviceCallbackFailure = 1,
    NewDeviceAvailableInfo,
    TriggerRemoveDeviceInfo,
    ErrorTriggerRemoveDevice,
    InventoryOk,
    PlatformNotConfigured,
    ApplicationManagementMissing,
    FailIdle,
    FailRun,
    FailSleep,
    FailDiagnosis,
    FailLockDevice,
    FailUnlockDevice,
    FailQuitEventMessages,
    FailReadModHWC,
    FailWriteModHWC,
  }

  /// <summary>
  /// One message of the device message queue: its kind, the values and the identification of the sender.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct _ME_DEVICE_MESSAGE
  {
    public uint Type;
    public uint ErrorCodeLow;
    public uint TimestampHigh;
    public uint TimestampLow;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public uint[] Identification;
  }
}

namespace torneTec.Common.MessageHandler.MessageWrapper
{
  /// <summary>
  /// Context information of the hardware access: messages submitted while it is installed belong to it.
  /// </summary>
  public class ContextInfo : IDisposable
  {
    public void Dispose()
    {
    }
  }

  /// <summary>
  /// Installs a context for the messages of the current thread until disposed.
  /// </summary>
  public class InstallContext : IDisposable
  {
    public InstallContext()
    {
    }

    public InstallContext(ContextInfo contextInfo)
    {
    }

    public void Dispose()
    {
    }
  }
}

/// <summary>
/// The native device access layer (HACC.dll) and the globals of the access module.
/// </summary>
internal static class Module1
{
  private const string Hacc = "HACC.dll";

  /// <summary>Counts the processor mode reads that found no access interface in a row.</summary>
  internal static int noAccessInterfaceReadCount;

  internal static void ReportMessage(string message)
  {
    CoreHelpers.ReportMessage(message);
  }

  [DllImport(Hacc)] internal static extern int HACC_getDeviceCount();
  [DllImport(Hacc)] internal static extern int HACC_getDeviceOptions(int index, StringBuilder serialNumber, int serialNumberSize, ref uint deviceType, ref uint pid);
  [DllImport(Hacc)] internal static extern int HACC_createDeviceHandle(string serialNumber, ref int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_createEventHandle(int deviceHandle, ref uint eventHandle);
  [DllImport(Hacc)] internal static extern int HACC_deleteDeviceHandle(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_releaseEventHandle(uint eventHandle);
  [DllImport(Hacc)] internal static extern int HACC_EnterIdleMode(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_EnterRunMode(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_EnterSleepMode(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_LockDevice(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_UnlockDevice(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_ResendDiagnosticMessages(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_quitAllEventMessages(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_quitEventMessage(int deviceHandle, uint errorCodeLow, uint timestampHigh, uint timestampLow);
  [DllImport(Hacc)] internal static extern int HACC_readColdFireFirmwareVersion(int deviceHandle, StringBuilder version, int versionSize);
  [DllImport(Hacc)] internal static extern int HACC_WipeFlash(int deviceHandle);
  [DllImport(Hacc)] internal static extern int HACC_readProcessorMode(int deviceHandle, ref int mode);
  [DllImport(Hacc)] internal static extern int HACC_readProcessorFrequency(int deviceHandle, ref uint frequency);
  [DllImport(Hacc)] internal static extern int HACC_readSystemSerialNumber(int deviceHandle, ref uint serialNumber);
  [DllImport(Hacc)] internal static extern int HACC_readInventoryCrc(int deviceHandle, ref uint crc, ref uint structId, ref uint routingId);
  [DllImport(Hacc)] internal static extern int HACC_readInventory(int deviceHandle, uint[] buffer, int size, ref int length);
  [DllImport(Hacc)] internal static extern int HACC_readMessage(uint eventHandle, ref torneTec.HostCoreServer._ME_DEVICE_MESSAGE message, StringBuilder info, int infoSize);
  [DllImport(Hacc)] internal static extern int HACC_readModHWC(int deviceHandle, uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer, uint size);
  [DllImport(Hacc)] internal static extern int HACC_writeModHWC(int deviceHandle, uint system, uint rack, uint unit, uint board, uint module, uint address, byte[] buffer, uint size);
}
