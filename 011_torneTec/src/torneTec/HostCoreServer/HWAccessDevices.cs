using System.Globalization;
using System.Text;
using torneTec.Common.MessageHandler;

namespace torneTec.HostCoreServer
{
  /// <summary>
  /// The half of the hardware access that asks the native access layer for plugged devices.
  /// </summary>
  public partial class HWAccess
  {
    /// <summary>
    /// Creates a handle for each plugged RapidPro device not yet in the list, adds it and announces it.
    /// </summary>
    private void ProspectPluggedDevices(object state)
    {
      lock (m_gcExistingHandles)
      {
        int count = Module1.HACC_getDeviceCount();
        for (int index = 0; index < count; index++)
        {
          StringBuilder serialNumber = new StringBuilder(64);
          uint deviceType = 0, pid = 0;
          if (Module1.HACC_getDeviceOptions(index, serialNumber, serialNumber.Capacity, ref deviceType, ref pid) != 0)
          {
            continue;
          }
          DeviceOptions deviceOptions = new DeviceOptions(deviceType, serialNumber.ToString(), pid);
          if (!DeviceHandle.IsRapidPro(deviceOptions) || IsDeviceHandleInList(deviceOptions))
          {
            continue;
          }

          DeviceHandle deviceHandle = new DeviceHandle(deviceOptions, this);
          m_singularMode = pid == 5639u;
          m_gcExistingHandles.Add(deviceHandle);
          Module1.ReportMessage(string.Format(CultureInfo.InvariantCulture, "HWAccess: New device {0}.", deviceOptions.SerialNumber));
          CoreHWAccessMessageWrapper.GetInstance().Submit(Messages.Create(MessageCode.NewDeviceAvailableInfo, Severity.Info, deviceOptions.SerialNumber));
          TriggerNewDeviceEvent(deviceHandle);
        }
      }
    }
  }

  public partial class DeviceHandle
  {
    /// <summary>
    /// Reads the queued messages of the device and hands each on as diagnosis or info string.
    /// </summary>
    private void ProspectMessages(object caller)
    {
      _ME_DEVICE_MESSAGE message = new _ME_DEVICE_MESSAGE();
      StringBuilder info = new StringBuilder(256);
      while (m_availableDevice && Module1.HACC_readMessage(m_lowlevelEventHandle, ref message, info, info.Capacity) == 0)
      {
        if (message.Type == 0)
        {
          TriggerInfoStringMessageEvent(this, new RapidProInfoStringEventArgs(info.ToString()));
        }
        else
        {
          PrintDebugOutputDiagnosis(message);
          TriggerDiagnosisMessageEvent(this, new RapidProDiagnosisEventArgs(new DeviceMessageValues(message.ErrorCodeLow, message.TimestampHigh, message.TimestampLow), message.Identification));
        }
      }
    }
  }
}
