/*
 * Describes one board to the hardware system. It labels the pins of the board's foot connector and
 * its system-monitoring connector, turns connector pin numbers into board slot numbers, and builds
 * or reads "System Monitoring" parameter memory. Pin data lives in static tables: a connector pin
 * index is looked up in a slot-pin table, and the position found there indexes parallel name, type
 * and description arrays. All parameter work goes through one PluginDataManager created for the
 * plugin identifier. PluginAssistance converts parameter nodes into RapidProMemoryBlock arrays and
 * writes memory back into nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.HostCoreServer.HWSystem.Plugin.Messages;
using torneTec.HostCoreServer.SystemConfiguration;
using MessageHandler = torneTec.Common.MessageHandler;
using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
  /// <summary>
  /// Plugin implementing the board, general-config, version-compare and routing interfaces; the
  /// pin-label tables are static and shared, while the data manager belongs to each instance.
  /// </summary>
  [HWSystemPlugin("Board plugin", "Description", 0)]
  public class DS1601Plugin : IBoardPlugin, IGeneralConfigPlugin, IVersionCompare, IRoutingPlugin
  {
    #region private fields

    /// <summary>
    /// Created in the constructor; SetDefaultValues, GetMeasurementDataMemory and InitConfigElement
    /// all generate their parameters through it.
    /// </summary>
    private PluginDataManager dataManager;

    /// <summary>
    /// Key shared by the data manager and the required-version lookup.
    /// </summary>
    static string identifier = "DS1601";
    
    #region Pin Mapping
            
        /// <summary>
        /// Indexed by connector pin number minus one and gives the board slot number, so pin 1
        /// gives 32 and pin 10 gives 78. The table has 54 entries, so valid pin numbers run from 1
        /// to 54.
        /// </summary>
        private static int[] SCPinNo2BoardSlotNoMap = new int[] { 32, 33, 34, 35, 
            36, 37, 38, 39, 40, 78, 61, 45, 79, 62, 46, 80, 63, 47, 81, 64, 48, 
            82, 65, 49, 83, 66, 50, 84, 67, 51, 85, 68, 52, 86, 69, 53, 87, 70, 
            54, 88, 71, 55, 89, 72, 56, 90, 73, 57, 91, 74, 58, 92, 75, 59 };
            
    // --- Foot Connector Mapping DS1601
          
        private static readonly string[] FCDescTable160104 = new string[] { 
            "SPI: data input (master out - slave in)",                         // SPI_MOSI      
            "SPI: data output (master in - slave out)",                        // SPI_MISO      
            "SPI: clock output",                                               // SPI_CK        
            "SPI: chip select channel 1",                                      // SPI_CS1       
            "SPI: chip select channel 2",                                      // SPI_CS2       
            "SPI: chip select channel 3",                                      // SPI_CS3       
            "SPI: chip select channel 4",                                      // SPI_CS4       
            "CAN bus line dominant high (slot 1)",                             // CAN1_CAN_H    
            "CAN bus line dominant low (slot 1)" ,                             // CAN1_CAN_L    
            "CAN bus line dominant high (slot 2)",                             // CAN2_CAN_H    
            "CAN bus line dominant low (slot 2)",                              // CAN2_CAN_L    
            "CAN bus line dominant high (slot 3)",                             // CAN3_CAN_H    
            "CAN bus line dominant low (slot 3)",                              // CAN3_CAN_L    
            "CAN bus ground",                                                  // CAN_GND       
            "Serial interface 1 input (slot 4)",                               // SER1_RXD      
            "Serial interface 1 output (slot 4)",                              // SER1_TXD      
            "Serial interface 1 ground (slot 4)",                              // SER1_GNDREF   
            "Serial interface 2 input (slot 4)",                               // SER2_RXD      
            "Serial interface 2 output (slot 4)",                              // SER2_TXD      
            "Serial interface 2 ground (slot 4)",                              // SER2_GNDREF   
            "Serial interface 3 input (slot 5)",                               // SER3_RXD      
            "Serial interface 3 output (slot 5)",                              // SER3_TXD      
            "Serial interface 3 ground (slot 5)",                              // SER3_GNDREF   
            "Serial interface 4 input (slot 5)",                               // SER4_RXD      
            "Serial interface 4 output (slot 5)",                              // SER4_TXD      
            "Serial interface 4 ground (slot 5)",                              // SER4_GNDREF   
            "Power supply ground",                                             // GND           
            "Remote control input",                                            // KL15          
            "Power supply output for continuous operation",                    // KL15_PU       
            "Power supply input",                                              // PWR_IN        
            "For internal use",                                                // IRIG_GPS_5V_IN
            "For internal use",                                                // EXTSYNC_IN       
            "For internal use",                                                // EXTSYNC_OUT   
            "+5 V sensor supply output",                                       // USENS_5V      
            "+5 V sensor supply ground",                                       // USENS_5V      
            "NC",                                                            // NC            
            "+12 V sensor supply output",                                      // USENS_12V     
            "+12 V sensor supply ground" ,                                     // USENS_12V     
            "SPI_GND"                                                          // SPI_GND       
        };                                                  
        
   /// <summary>
   /// Names of the 16 foot-connector pins that receive labels; position k here lines up with
   /// position k in FCSystemPinType, FCSystemSlotPins_160105 and FCDescMapIndex_160104. The
   /// trailing numbers are the pin indices from FCSystemSlotPins_160105, not positions in this
   /// array.
   /// </summary>
   private static readonly string[] FCSystemPinName_160105 = new string[] {        
            "SPI_CK",                                            // 0         
            "SPI_CS1",                                           // 1           
            "SPI_CS4",                                           // 2        
            "KL15",                                              // 11         
            "SPI_MISO",                                          // 12       
            "SPI_CS2" ,                                          // 13        
            "KL15_PU" ,                                          // 23        
            "SPI_MOSI",                                          // 24       
            "SPI_CS3",                                           // 25        
            "SPI_GND",                                           // 26        
            "UBAT",                                              // 41       
            "GND",                                               // 42          
            "USENS_5V" ,                                         // 43       
            "USENS_5V_GND",                                      // 44        
            "USENS_12V",                                         // 76         
            "USENS_12V_GND",                                      // 77       
        };

   /// <summary>
   /// One pin type per name above, in the same order.
   /// </summary>
   private static readonly torneTec.HostCoreServer.HWSystem.ConnectorPinType[] FCSystemPinType = new torneTec.HostCoreServer.HWSystem.ConnectorPinType[]{
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 0 SPI_CK         	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 1 SPI_CS1        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 2 SPI_CS4        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.ShortPin ,           // 3 KL15           	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 4 SPI_MISO       	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 5 SPI_CS2        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.ShortPin ,           // 6 KL15_PU        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 7 SPI_MOSI       	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 8 SPI_CS3        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 9 SPI_GND 
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.GND      ,           // 10 UBAT  
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.GND      ,           // 11 GND 
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 12 USENS_5V 
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 13 USENS_5V_GND
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 14 USENS_12V
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.CAN      ,           // 15 USENS_12V_GND
 };
   
   /// <summary>
   /// Connector pin indices (positions in connector.Pins) that get labels. SetPinDescriptions
   /// searches this array for each index, and the position found selects the name, type and
   /// description; indices not listed keep their current properties.
   /// </summary>
   private static readonly int[] FCSystemSlotPins_160105 = new int[] { 
    0 ,    1,
    2,    11,
    12,    13,
    23,    24,
    25,    26,
    41,    42,
    43,    44,
    76,    77
   };

   /// <summary>
   /// Zero-based position in FCDescTable160104 of each labelled pin's text. Position 3 (pin 11,
   /// KL15) holds 27, which selects "Remote control input"; description entries that no position
   /// refers to are never shown.
   /// </summary>
   private static readonly int[] FCDescMapIndex_160104 = new int[] { 
    2,     3,  6,  27, 
    1,     4,  28,  0, 
    5,    38,  29,  26, 
    33,    34,  36,  37 
   }; 
   #endregion

   #region System Monitoring Foot Connector pins
   
   /// <summary>
   /// The nine distinct system-monitoring pin names; RCDescMapIndex refers to them by 1-based
   /// number.
   /// </summary>
   private static readonly string[] RCSystemPinName = new string[] {	
   "DGND",
   "SPI_MOSI",
   "SPI_MISO",
   "SPI_SCK",  
   "SPI_CS0",  
   "AGND",     
   "WDT",      
   "KL15",     
   "ENABLE"    
   };

   /// <summary>
   /// One type per name above, in the same order.
   /// </summary>
   private static readonly torneTec.HostCoreServer.HWSystem.ConnectorPinType[] RCSystemPinType = new torneTec.HostCoreServer.HWSystem.ConnectorPinType[]{
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.GND      ,           // 0 DGND	        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.ShortPin ,           // 1 SPI_MOSI       	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.ShortPin ,           // 2 SPI_MISO        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.ShortPin ,           // 3 SPI_SCK        		
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.ShortPin ,           // 4 SPI_CS0        	
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.GND      ,           // 5 AGND       		
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.GND      ,           // 6 WDT        			
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.GND      ,           // 7 KL15     		
      torneTec.HostCoreServer.HWSystem.ConnectorPinType.GND      ,           // 8 ENABLE   		
   };

   /// <summary>
   /// One description per name above, in the same order.
   /// </summary>
   private static readonly string[] RCSystemPinDesc = new string[] {	
   "Digital ground" ,
   "SPI: data input (master out - slave in)" ,
   "SPI: data output (master in - slave out)" ,
   "SPI: clock output" ,
   "SPI: chip select" ,
   "Analog ground" ,
   "Watchdog timer input" ,
   "Remote control input" ,
   "Enable/disable input" 
   };
   
   /// <summary>
   /// Pin indices on the system-monitoring connector that get labels, laid out as two rows of ten;
   /// the position found here selects an entry of RCDescMapIndex.
   /// </summary>
   private static readonly int[] RCSystemSlotPins = new int[] 
    {    41,     42,     43,     44,     45,     46,     47,     48,     49,     50, 
         91,     92,     93,     94,     95,     96,     97,     98,     99,    100,
    };
   /// <summary>
   /// 1-based number of the name, type and description for each pin above, and several pins share
   /// one. Pin 41 gives 1 (DGND), pin 47 gives 2 (SPI_MOSI), and pins 91 to 97 all give 6 (AGND).
   /// </summary>
   private static readonly int[] RCDescMapIndex = new int[] {
        1,     1,      1,      1,      1,      1,      2,      3,      4,      5,
        6,     6,      6,      6,      6,      6,      6,      7,      8,      9,
     };

#endregion
    #endregion

    #region public methods

    public DS1601Plugin()
    {
      // Ties all later parameter generation to this plugin's identifier.
      dataManager = new PluginDataManager(identifier);
    }
    #region IVersionCompare Members

    public string RequiredVersion
    {
      // Looked up again on every read, not cached.
      get { return RequiredVersionTable.GetVersionInfo(identifier); }
    }

    #endregion

    #region IBoardPlugin Members
  
    #region IConfigPluginBase Members

    /// <summary>
    /// Fills the configuration node with the "System Monitoring" defaults for the module variant;
    /// like the other entry points, variant 0 is treated as variant 1.
    /// </summary>
    public void SetDefaultValues(IConsistentNode configurationData, ModulePosition position)
    {
      uint variant = (position.Variant == 0) ? 1 : position.Variant;
      PluginAssistance.SynchronizeCoreValues(dataManager.GenerateParameters("System Monitoring", variant), configurationData);
    }

    #endregion


    
    /// <summary>
    /// Translates a connector pin number into a board slot number. The remote-control connector
    /// passes the number through unchanged, but only at module position 2. The foot connector maps
    /// it through SCPinNo2BoardSlotNoMap, but only at position 1. Every other combination returns
    /// -1.
    /// </summary>
    public int GetConnectorInfo(uint MyModulePosition, uint ModulePinSlotNo, ConnectorType ActConnectorType)
    {

      if (ConnectorType.RemoteControlShortPin == ActConnectorType)
      {
        if(2 == MyModulePosition){
            return (int)ModulePinSlotNo;
        }
     
        return -1;
      }

      if (ConnectorType.ScreewStandard == ActConnectorType)
        if(1 == MyModulePosition){

          // Pin numbers are 1-based, hence the minus one; callers are expected to pass 1 to 54.
          return SCPinNo2BoardSlotNoMap[ModulePinSlotNo-1];
        }
        else
          return -1;

      return -1;
    }
    public string BoardType
    {
      get { return "Control"; }
    }
    #region IBoardPlugin Members
    /// <summary>
    /// Returns 1 for the foot connector and 4 for every other connector type, including NotDefined.
    /// </summary>
    public  int GetConnectorSlotNo(ConnectorType myConnectorType)
    {
          if (myConnectorType != ConnectorType.ScreewStandard)
          {
            return 4;
          }
          return 1;
        }

    /// <summary>
    /// Labels the pins of each foot connector and system-monitoring connector through the
    /// setPinProperties callback. Connectors of other types and connectors whose Pins is null are
    /// skipped.
    /// </summary>
    public void SetPinDescriptions(System.Collections.Generic.ICollection<IConnector> connectors, PinPropertiesSetter setPinProperties, IHardwareObject obj)
    {


      foreach (IConnector connector in connectors)
      {
        if (ConnectorType.ScreewStandard == connector.ConnectorType)
        {
          if (connector.Pins != null)
          {
            for (int i = 0; i < connector.Pins.Count; i++)
            {
              // Linear search of the 16-entry table for each pin; a hit at position idx selects
              // the name, type and description at that same position. For example, pin 11 sits at
              // position 3, giving KL15, ShortPin and "Remote control input".
              int idx = Array.IndexOf(FCSystemSlotPins_160105, i);

              if (idx != -1)
              {
                setPinProperties(connector.Pins[i],  FCSystemPinName_160105[idx] 
                 , FCDescTable160104[FCDescMapIndex_160104[idx]], FCSystemPinType[idx]);
              }
            }
          }
        }
        else if (ConnectorType.RemoteControlShortPin == connector.ConnectorType)
        {
          if (connector.Pins != null)
          {
            for (int i = 0; i < connector.Pins.Count; i++)
            {
                // Same search over the 20-entry table. The RCDescMapIndex value found is 1-based,
                // so one is subtracted before indexing the nine-entry arrays; pin 47 sits at
                // position 6, its map value 2 gives index 1, which is SPI_MOSI.
                int idx = Array.IndexOf(RCSystemSlotPins, i);

              if (idx != -1)
              {
                setPinProperties(connector.Pins[i], RCSystemPinName[RCDescMapIndex[idx] - 1],
                  RCSystemPinDesc[RCDescMapIndex[idx] - 1], RCSystemPinType[RCDescMapIndex[idx] - 1]);
              }
            }
          }
        }
      }
    }
    #endregion

    #endregion IBoardPlugin Members

    #region IGeneralConfigPlugin Members

    /// <summary>
    /// Copies measured memory into the working tree, but only for "System Monitoring"; any null
    /// argument or any other measurement type leaves the node unchanged. The "Signal Monitoring"
    /// child, the "System Monitoring" child, and each "Channel..." child of the latter are all
    /// updated from the same memory blocks.
    /// </summary>
    public void ConvertMeasurementDataToWorkingData(RapidProMemoryBlock[] rapidProMem, IWorkingNode node, string measurementType)
    {
      if(rapidProMem == null || node == null || measurementType == null)
                return;

            if (measurementType == "System Monitoring" ){

        IWorkingNode signalMonitoringNode;

        if (node.TryGetNode("Signal Monitoring", out signalMonitoringNode)){
          PluginAssistance.UpdateMonitoringParameters(rapidProMem, signalMonitoringNode);
        }

        IWorkingNode systemMonitoringNode;

        if (node.TryGetNode("System Monitoring", out systemMonitoringNode)){

          PluginAssistance.UpdateMonitoringParameters(rapidProMem, systemMonitoringNode);

          foreach (IWorkingElement element in systemMonitoringNode)
          {
              // Ordinal prefix match on the element name. Each match is cast to IWorkingNode, so a
              // matching element that is not a node throws InvalidCastException.
              if (element.Name.StartsWith("Channel", StringComparison.Ordinal))
              {
                  PluginAssistance.UpdateMonitoringParameters(rapidProMem, (IWorkingNode)element);
              }
          }

        }

      }
    }

    public RapidProMemoryBlock[] GetMeasurementActionMemory(IHWChannel channel, string measurementType, ModulePosition position)
    {
      //this module has no measurement actions
      return null;
    }

    /// <summary>
    /// Builds read-only memory blocks for "System Monitoring"; a null type or any other type
    /// returns null. With a channel, only that channel's "Signal Monitoring" parameters are used.
    /// Without one, module-level signal parameters and the system node both go to
    /// ReallocateParameters, and then the system node alone is cumulated.
    /// </summary>
    public RapidProMemoryBlock[] GetMeasurementDataMemory(IHWChannel channel, string measurementType, ModulePosition position)
    {
      if (measurementType == null)
           return null;

      uint variant = (position.Variant == 0)? 1 : position.Variant;

      if (measurementType == "System Monitoring"){
        if(channel != null){
          return PluginAssistance.CumulateMemory(dataManager.GenerateParametersOfChannel("Signal Monitoring", channel.ChannelNo, variant), false, ParameterAccessibility.Readable);
        }else{

          IConsistentNode signalMonitoringNode = dataManager.GenerateParameters("Signal Monitoring", ParameterOwner.Module, variant);
          IConsistentNode systemMonitoringNode = dataManager.GenerateParameters("System Monitoring", variant);

          // Runs before CumulateMemory, which reads only systemMonitoringNode; the signal node is
          // never cumulated directly.
          PluginDataManager.ReallocateParameters(systemMonitoringNode, signalMonitoringNode);

          return PluginAssistance.CumulateMemory(systemMonitoringNode, false, ParameterAccessibility.Readable);
        }

      }

      return null;
    }

    public RapidProMemoryBlock[] UpdateMeasurementActionMemory(IHWChannel channel, RapidProMemoryBlock[] memoryBlock, string measurementType, bool enable, ModulePosition position)
    {
      //this module has no measurement actions
      return null;
    }

    #endregion

    #region IGeneralConfigPlugin Members

    /// <summary>
    /// EnsureSetupStructure returns the "System Monitoring" node inside the block's config data,
    /// and parameters are attached to that returned node, so the two calls must run in this order.
    /// </summary>
    public void InitConfigElement(IGeneralConfigBlock pluginBlock)
    {
            uint variant = (pluginBlock.ModulePosition.Variant == 0) ? 1 : pluginBlock.ModulePosition.Variant;

            IConsistentNode ConfigData =  dataManager.EnsureSetupStructure(pluginBlock.ConfigData, "System Monitoring", "System Monitoring", variant);
            dataManager.AttachParameters(ConfigData, "System Monitoring", variant);
    }

    /// <summary>
    /// A null block returns null instead of memory.
    /// </summary>
    public RapidProMemoryBlock[] GetConfigParameterMemory(IGeneralConfigBlock moduleBlock)
    {
      if(moduleBlock!=null)
        return PluginAssistance.CumulateMemory(moduleBlock.ConfigData, false, ParameterAccessibility.Readable);

      return null;
    }

    /// <summary>
    /// Config-to-module direction, so it passes true with ReadWritable; both memory-reading paths
    /// in this class pass false with Readable.
    /// </summary>
    public RapidProMemoryBlock[] ConvertConfigParametersToModuleMem(IConsistentNode configData)
    {
      return PluginAssistance.CumulateMemory(configData, true, ParameterAccessibility.ReadWritable);
    }

    /// <summary>
    /// Reverse of the method above: values in the memory blocks are written back into configData.
    /// </summary>
    public void ConvertModuleMemToConfigParameters(RapidProMemoryBlock[] rapidProMem, IConsistentNode configData)
    {
      PluginAssistance.UpdateSetupParameters(rapidProMem, configData);
    }

    /// <summary>
    /// Has the ModifyMethod&lt;int, byte&gt; shape and keeps only the low two bits, so 5 packs to 1
    /// and 7 packs to 3.
    /// </summary>
    public static void PackWatchdog(int input, ref byte output, IConsistentValue actualValue)
    {
      output = (byte)(input & 3);

    }

    /// <summary>
    /// Has the ModifyMethod&lt;byte, int&gt; shape and widens the byte to int without masking, so a
    /// packed 3 tidies back to 3.
    /// </summary>
    public static void TidyWatchdog(byte input, ref int output, IConsistentValue actualValue)
    {
      output = input;

    }
    #endregion

    #endregion public methods

    #region private methods
    /// <summary>
    /// Returns the pin a signal is routed to. Digital inputs and outputs go to slot 16 on layer 1,
    /// board 1, keeping the same pin number. Consistency-control outputs go to slot 12 on the pin's
    /// own layer and board, with the pin number taken from the foot-connector map. Other port types
    /// return null.
    /// </summary>
    public IPinPosition[] GetConnectedPins(IPinPosition pin)
    {
      // Nine pins per slot when slot and pin are flattened into one backplane number.
      int ConnectorSlotNo = 9;
      // For example, slot 2, pin 3 gives 9 * 1 + 3 = 12.
      int HardwarePinNo = GetFixBackplanePin(ConnectorSlotNo, (int)pin.Slot, (int)pin.PinNumber);
      int myPinNo;

      switch (pin.Type)
      {
        case PortType.DigitalOut:
          
          return new IPinPosition[1] { new PinInfo(pin.System,
            pin.Rack, 1, 1, 16, pin.PinNumber, pin.Type, pin.Parent)};

        case PortType.DigitalIn:

          return new IPinPosition[1] { new PinInfo(pin.System,
             pin.Rack, 1, 1, 16, pin.PinNumber, pin.Type, pin.Parent)};        

        case PortType.ConsistencyControlOut:

          // Continuing the example, 12 maps to SCPinNo2BoardSlotNoMap[11] = 45; the flattened
          // number must stay within 1 to 54.
          myPinNo = GetConnectorInfo(1, (uint)HardwarePinNo, ConnectorType.ScreewStandard);
          return new IPinPosition[1]{new PinInfo(pin.System,
            pin.Rack, pin.Layer, pin.Board, 12, (uint)myPinNo, pin.Type, pin.Parent)};
      }

      return null;
    }

    /// <summary>
    /// Computes slotPinCount * (slotNo - 1) + pinNo, so slot 1 keeps its pin numbers unchanged.
    /// </summary>
    public static int GetFixBackplanePin(int slotPinCount, int slotNo, int pinNo)
    {
      //return connected backplane pins

      return slotPinCount * (slotNo - 1) + pinNo;

    }

    /// <summary>
    /// Returns the connector type for a given connector object.
    /// </summary>
    /// <param name="connector">The current connector object.</param>
    /// <returns>The type of the connector object. Either ScreewStandard, RemoteControlShortPin
    /// or NotDefined.</returns>
    public ConnectorType GetConnectorType(IConnector connector)
    {

      switch (connector.ModulePosition.Slot)
      {
        // These slot numbers match the module positions GetConnectorInfo accepts for each
        // connector type.
        case 1:
          // foot connector
          return ConnectorType.ScreewStandard;

        case 2:
          // system monitoring
          return ConnectorType.RemoteControlShortPin;

        default:
          return ConnectorType.NotDefined;
      }
    }

    /// <summary>
    /// Generic struct to get positions of data lines.
    /// </summary>
    [CLSCompliant(false)]
    public struct PinInfo : IPinPosition
    {
      /// <summary>
      /// Builds a position from explicit coordinates, as GetConnectedPins does.
      /// </summary>
      internal PinInfo(uint system, uint rack, uint layer, uint board, uint slot, uint pinNumber, PortType type, IHardwareObject parent)
      {
        this.system = system;
        this.rack = rack;
        this.layer = layer;
        this.board = board;
        this.slot = slot;
        this.pinNumber = pinNumber;
        this.type = type;
        this.parent = parent;
      }

      /// <summary>
      /// Takes system, rack, layer and board from the module position. The slot is the Address
      /// entry indexed by the signal's slot, so sigPos.Slot must be a valid index into pos.Address.
      /// </summary>
      internal PinInfo(ModulePosition pos, SignalPosition sigPos, bool finished, IHardwareObject parent)
      {
        this.system = pos.System;
        this.rack = pos.Rack;
        this.layer = pos.Layer;
        this.board = pos.Board;
        this.slot = pos.Address[(int)sigPos.Slot];
        this.pinNumber = sigPos.SlotPinNumber;
        this.type = sigPos.PortType;
        this.parent = parent;
      }

      private uint system;
      private uint rack;
      private uint layer;
      private uint board;
      private uint slot;
      private uint pinNumber;
      private PortType type;
      private IHardwareObject parent;

      #region IPinPosition Members

      public uint System
      {
        get { return system; }
      }

      public uint Rack
      {
        get { return rack; }
      }

      public uint Layer
      {
        get { return layer; }
      }

      public uint Board
      {
        get { return board; }
      }

      public uint Slot
      {
        get { return slot; }
      }

      public uint PinNumber
      {
        get { return pinNumber; }
      }

      public PortType Type
      {
        get { return type; }
      }

      /// <summary>
      /// Parent is the only settable property; because this is a value type, setting it changes
      /// only the copy it is set on.
      /// </summary>
      public IHardwareObject Parent
      {
        get
        {
          return parent;
        }
        set
        {
          parent = value;
        }
      }

      #endregion
    }

    #endregion private methods

  }

}
