using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using SharpDX;

namespace torneTec.BusAccess.FlexRay {
  /// <summary>
  /// No values are written out, so they follow declaration order: StateUnknown is 0 and
  /// StateNormalMonitorMode is 8. Inserting or reordering entries changes the numbers sent to and
  /// read from the driver.
  /// </summary>
  public enum ControllerState {
      StateUnknown,
      StateConfig,
      StateNormalActive,
      StateNormalPassive,
      StateNormalHalt,
      StateNormalReady,
      StateNormalStartup,
      StateNormalWakeup,
      StateNormalMonitorMode
  };

  /// <summary>
  /// API specific error codes
  /// </summary>
  public enum ErrorCode:uint {
      /// <summary>
      /// Codes are grouped by range: 0x1xxx general, 0x2xxx driver loading, 0x3xxx and 0x4xxx
      /// interface and controller, 0x5000 and up vendor and configuration. The base type is uint so
      /// that the 0x10000 info codes fit.
      /// </summary>
      NoError = 0,                 //<! No error occured
      Success = NoError,
      OutOfMem =0x1001,            //<! Insufficient memory
      ApiHandleNotValid =0x1002,   //<! Invalid API handle
      InvalidPointer =0x1003,      //<! Invalid pointer
      Unknown =0x1004,             //<! An unknown error has occured
      GettingCurrentTime =0x1005,  //<! Getting current time
      AccessTimeout =0x1006,

      UnknownInterfaceType =0x2004,//<! Interface type not supported
      LoadLibrary =0x2005,         //<! Failed to Load the Driver library
      MapFunc =0x2006,             //<! Failed to search  for function in  the library
      Driver =0x2007,              //<! Failed to invoke driver functions
      RegisteringHw =0x2008,       //<! Failed to register in Interface Manager
      UnregisteringHw =0x2009,     //<! Failed to unregister from Interface Manager
      VendorUnknown =0x200A,       //<! Failed to load the Vendor Library

      IfIndexRange =0x3008,        //<! Interface Index not in range
      ConIndexRange =0x3009,       //<! Controller Index not in range
      IdType =0x300A,              //<! ID type not supported
      IfType =0x400B,              //<! Interface type not supported
      HwNotFound =0x400C,          //<! Hardware not found
      IfActive =0x400D,            //<! Interface active
      IfNotInit =0x400E,           //<! Interface not initialized
      NotSupported =0x400F,        //<! Not supported
      FrameType =0x4010,           //<! Invalid frame type
      DataLength =0x4011,          //<! invalid Frame Length
      TxQueueFull =0x4012,         //<! Queue is full
      GetConig =0x4013,            //<! Failed to get Configuration
      RxMsgSkipped =0x4014,        //<! confirmation, skipped message received
      GettingData =0x4015,         //<! Getting data from Queue
      BdNoSession =0x4016,         //<! Bus device not requested for session
      CcParOutOfRange =0x4017,     //<! Controller parameter out of range
      ReadChiFile =0x4018,         //<! Config chi file error
      FlxApiNotInit =0x4019,       //<! API is not initialized

      GettingHwInfo =0x4021,       //<! Getting Hardware Info
      StoppingCtr =0x4022,         //<! Stopping The Controller
      StartingCtr =0x4023,
      TransmittingMessage =0x4023, //<! Transmitting the message
      InvalidConfiguration=0x4024, //<!Controller configuration is invalid

      CallingVendorFunction =0x5000,//!< Calling vendor functions
      InvalidControllerConfiguration =0x5001, //!< Controller Configuration failed
      AcceptensFilterNotSet =0x6000,//!< If not set configure controller to accept any frames


      InfoNotEnoughMemory =0x10000,//!< Not  enough memory for  storing collected info
      InfoNoData =0x10001,//!< No data available


  };

  /// <summary>
  /// Events supported by the API
  /// </summary>
  public enum EventType {
      /// <summary>
      /// Values are explicit and not contiguous. New events need their own fixed number.
      /// </summary>
      EventCycleStarted =1, //!< Event used for  startOfCycle Notification
      EventTimer = 2,       //!< Event used for Timer event
      EventWakeup = 3,     //!<Event used for Wakeup Notification
      EventCcTimer= 12    //!<Event used for Communication controller notification
  };

  /// <summary>
  /// Transmission mode of a TxBuffer
  /// </summary>
  public enum TransmissionMode {
      /// <summary>
      /// SingleShot is 0, so a zero-initialised configuration defaults to single-shot.
      /// </summary>
      TxModeSingleShot = 0,
      TxModeContinous = 1
  };

  /// <summary>
  /// The FlexrayFrame structure  is common for all the drivers. This structure  hides  various complexities of APIs from drivers like:
  /// Managing memory for storing payload  etc.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 8)]
  public unsafe partial struct Frame {
      /// <summary>
      /// Field order and Pack = 8 set the native layout. Reordering, inserting or resizing a field
      /// moves every later field, including TimeStamp and the payload.
      /// </summary>
      public Bool1 IsValidFrame;  //!< Flag to indicate the validity of the Frame
      public Bool1 IsStartupFrame;//!< Flag to indicate Startup Frame
      public Bool1 IsSyncFrame;   //!< Flag to indicate SYNC Frame
      public Bool1 IsNullFrame;   //!< Flag to indicate Null Frame
      public Bool1 IsPayloadPreambleSet;//!< Flag to indicate the Payload header
      public Bool1 Reserved;      //!< Unused for now 
      public short HeaderCRC;     //!< Header CRC of the FR frame
      public short SlotId;        //!< Slot Id of the Frame
      public byte CycleCount;    //!<Cycle Number of the frame
      public Channel channel;     //!< Channel Id of the frame
      public long TimeStamp;      //!< Time of arrival
      public byte PayloadLength;  //!<Length of Payload in bytes, Max= 254 bytes

      /// <summary>
      /// Together with PayloadLength this holds at most 254 payload bytes. Indexing past 254 goes
      /// outside the struct, because a fixed buffer has no bounds check.
      /// </summary>
      internal fixed byte _Data[254];//!< Must be aligned in 256 bytes so that between Valid Payload and Frame Header
  }


  /// <summary>
  /// Structure used for Configuring the TxBuffer
  /// </summary>
  public struct TxBufferConfiguration {
      public short FrameId;
      public Bool1 IsPayloadPreambleSet;
      public Bool1 IsSyncFrame;
      public Bool1 IsStartupFrame;
      public Bool1 IsTxAcknowledgeEnabled;
      public TransmissionMode Mode;
  }

  /// <summary>
  /// Configuration for receiving data from bus
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  public struct RxBufferConfiguration {
      public short FrameId;
      public Bool1 IsRxAcknowledgeEnable;
  };

  /// <summary>
  /// Configuration for setting up buffer at startup. 
  /// For internal use only
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 2)]
  public struct FifoBufferConfiguration {
     /// <summary>
     /// With Pack = 2 the shorts and flags lie on two-byte boundaries with no wider padding.
     /// </summary>
     public short FrameIdFilter;
     public short RejectionMask;
     public Bool1 RejectInStaticSegment;
     public Bool1 RejectNullFrames;
  };

  /// <summary>
  /// Filter configuration used for RxBuffer. Specify cycleOffset  and repitition for Slot on which we want to receive data
  /// </summary>
  public struct FrameAcceptanceFilter {
      public short SlotId;
      public byte CycleOffset;
      public byte CycleRepetition;
      public Channel channel;

  };

  /// <summary>
  /// The offsets are fixed so that the byte layout matches the native driver. Type and
  /// channelFilter take four bytes each before the two cycle bytes at 8 and 9. Moving any offset
  /// shifts every field after it.
  /// </summary>
  [StructLayout(LayoutKind.Explicit)]
  public struct MessageBufferConfiguration {
      [FieldOffset(0)]
      public BufferType Type;
      [FieldOffset(4)]
      public Channel channelFilter;
      [FieldOffset(8)]
      public byte CycleOffset;
      [FieldOffset(9)]
      public byte CycleRepetition;
      /// <summary>
      /// Tx, Rx and Fifo all start at offset 10 and share the same bytes, so writing one overwrites
      /// the others. Only the one that matches Type should be filled in.
      /// </summary>
      [FieldOffset(10)]
      public TxBufferConfiguration Tx;
      [FieldOffset(10)]
      public RxBufferConfiguration Rx;
      [FieldOffset(10)]
      public FifoBufferConfiguration Fifo;
  };
}
