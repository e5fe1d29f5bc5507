using System;
using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.Diagnose
{
  /// <summary>
  ///   DiagnosticEntry represents a diagnostic entry on a device.
  /// </summary>
  /// <remarks>Don't create a DiagnosticEntry object directly. You can get (a list of)
  /// DiagnosticEntry objects only from the DiagnosticEntries collections. This is a
  /// feature of the (list) preview.</remarks>
  public class DiagnosticEntry : MarshalByRefObject, IDiagnosticEntry
  {
    private readonly uint _channelFlag;  // = channelno. DiagnosticEntry only for module -> channelFlag == 0

    private readonly uint _errorCode;


    private readonly uint _layer;

    private readonly object _syncRoot = new object();

    // encapsulates message handling (multi-language support)

    private DeviceMessageValues _messageValues;

    private readonly IHWModule _module;

    private bool _resetting;

    private readonly uint _slot;

    private DiagnosticTriggerStatus _state;

    internal DiagnosticEntry(uint e, uint c, DeviceMessageValues v, uint[] position,
      IHWModule module)
    {
      _errorCode = e;
      _channelFlag = c;
      _messageValues = v;
      _state = DiagnosticTriggerStatus.None;
      // Slot is read from index 4 and layer from index 2 of position, so position must hold at
      // least five elements.
      _slot = position[4];
      _layer = position[2];
      _module = module;
    }

    /// <summary>
    /// The diagnosis the entry belongs to: that of its module.
    /// </summary>
    IHWDiagnosis IDiagnosticEntry.Parent
    {
      get { return _module as IHWDiagnosis; }
    }

    internal uint ChannelFlag
    {
      get { return _channelFlag; }
    }

    /// <summary>
    /// Returns the 1-based number of the lowest set bit among the first eight bits of the channel
    /// flag, e.g. flag 0x0C gives 3. Only bits 0..7 are checked, so a flag with higher bits alone
    /// gives 0.
    /// </summary>
    internal uint ChannelNo
    {
      get
      {
        uint flag = 0x00000001;

        for (int i = 0; i < 8 /*MAX_CORE = 8*/; i++)
        {
          if ((_channelFlag & (flag << i)) != 0)
            return (uint) (i + 1);
        }
        return 0; // zero indicates 'no channel'
      }
    }

    /// <summary>
    /// Specifies the error code
    /// </summary>
    public uint ErrorCode
    {
      get { return _errorCode; }
    }

    /// <summary>
    /// Number of the layer the diagnotic entry occurs
    /// </summary>
    public uint Layer
    {
      get { return _layer; }
    }

    /// <summary>Human readable message indicating the occured diagnosis.</summary>
    /// <example>This sample obtains human readable information of diagnostic entries.
    /// <code lang="cs">
    /// 			DiagnosticEntry[] slotEntries = List.Slots[2].DiagnosticEntries;
    /// 			foreach(DiagnosticEntry entry in slotEntries)
    /// 			{
    /// 				txtDiagnostics.Text += entry.Message + Environment.NewLine;
    /// 			}
    /// 			DiagnosticEntry[] channelEntries = List.Slots[3].Channels[1].DiagnosticEntries;
    /// 			foreach(DiagnosticEntry entry in channelEntries)
    /// 			{
    /// 				txtDiagnostics.Text += entry.Message + Environment.NewLine;
    /// 			}
    /// </code></example>
    public string Message
    {
      get
      {
        // A zero channel flag marks a module entry; the channel parameter is passed as 0.
        if (_channelFlag == 0)
        {
          var msg = new diagnosticStrings();
          return msg.GetDiagnosticString(this, new object[]
            {_module.Name, _slot, _layer, 0});
        }
        // Only the first set bit inside the module's channel count is used; its channel number
        // becomes the fourth message parameter. If no such bit is set the message is empty.
        for (int i = 0; i < _module.Channels.Count; i++)
        {
          if (((_channelFlag >> i) & 0x00000001) != 0)
          {
            var msg = new diagnosticStrings();
            return msg.GetDiagnosticString(this, new object[]
              {_module.Name, _slot, _layer, _module.Channels[i].ChannelNo});
          }
        }
        return "";
      }
    }

    /// <summary>
    /// Number of the slot the diagnostic entry occurs
    /// </summary>
    public uint Slot
    {
      get { return _slot; }
    }

    /// <summary>
    /// The state of the diagnostic entry
    /// </summary>
    public DiagnosticTriggerStatus State
    {
      get
      {
        // State, timestamps and Resetting are locked because UpdateEntry may replace the message
        // values and state from another thread.
        lock (_syncRoot)
        {
          return _state;
        }
      }
    }

    /// <summary>Timestamp of the occurence of a diagnosis.</summary>
    /// <example>This sample demonstrates how to read the timestamps
    /// of the diagnostic entry of the second card in slot 3.
    /// <code lang="cs">
    /// uint timestampLow = 
    /// List.Slots[3].Cards[1].DiagnosticEntries[0].TimestampLow;
    /// uint timestampHigh = 
    /// List.Slots[3].Cards[1].DiagnosticEntries[0].TimestampHigh;
    /// </code></example>
    public uint TimestampHigh
    {
      get
      {
        lock (_syncRoot)
        {
          return _messageValues.TimestampHigh;
        }
      }
    }

    /// <summary>Timestamp of the occurence of a diagnosis.</summary>
    /// <example>This sample demonstrates how to read the timestamps
    /// of the diagnostic entry of the second card in slot 3.
    /// <code lang="cs">
    /// uint timestampLow = 
    /// List.Slots[3].Cards[1].DiagnosticEntries[0].TimestampLow;
    /// uint timestampHigh = 
    /// List.Slots[3].Cards[1].DiagnosticEntries[0].TimestampHigh;
    /// </code></example>
    public uint TimestampLow
    {
      get
      {
        lock (_syncRoot)
        {
          return _messageValues.TimestampLow;
        }
      }
    }

    /// <summary>Compares this DiagnosticEntry object with another one.</summary>
    public override bool Equals(object obj)
    {
      DiagnosticEntry entry;
      // Equality uses only channel flag, error code, slot and layer, so an updated state or
      // message values do not change identity.
      if ((entry = obj as DiagnosticEntry) == null)
        return false;

      return _channelFlag == entry._channelFlag
             && _errorCode == entry._errorCode
             && entry._slot == _slot
             && entry._layer == _layer;
    }

    /// <summary>Returns a hashcode.</summary>
    public override int GetHashCode()
    {
      // The error code is shifted by 8 and the slot by 16, so that fields which are equal do not
      // cancel each other in the XOR. Layer is not shifted and mixes into the low bits together
      // with the channel flag.
      return (int) _channelFlag ^ ((int) _errorCode << 8) ^ ((int) _slot << 16) ^
             (int) _layer;
    }

    /// <summary>Returns null.</summary>
    public override object InitializeLifetimeService()
    {
      // A null lease keeps this remoted object alive for as long as the AppDomain lives, instead
      // of ending after the default lease time.
      return null;
    }

    /// <summary>Returns a string that shows some relevant data of the diagnotic
    /// entry: channel flag, error code, slot and layer.</summary>
    public override string ToString()
    {
      return string.Format("ChannelFlag: {0}, ErrorCode {1}, Slot {2}, Layer {3}",
        _channelFlag, _errorCode, _slot, _layer);
    }

    internal DeviceMessageValues MessageValues
    {
      get { return _messageValues; }
    }


    internal bool Resetting
    {
      get
      {
        lock (_syncRoot)
        {
          return _resetting;
        }
      }
      set
      {
        lock (_syncRoot)
        {
          _resetting = value;
        }
      }
    }


    internal bool IsDiagnosisForChannel(uint channelNo, uint slot)
    {
      // channelNo is 1-based; bit channelNo-1 of the flag is tested, e.g. channel 3 tests 0x04. A
      // channelNo of 0 gives a negative shift count, which C# masks to 31.
      return _slot == slot && ((1 << ((int) channelNo - 1)) & _channelFlag) != 0;
    }

    internal void UpdateEntry(DeviceMessageValues values, DiagnosticTriggerStatus state)
    {
      lock (_syncRoot)
      {
        // The values and the state are swapped together under one lock, so readers never see a new
        // state paired with old timestamps.
        _messageValues = values;
        _state = state;
      }
    }
  }
}
