using torneTec.HostCoreServer.HWSystem.Plugin;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.DataModelActions;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Represents the plugin of a RapidPro device i.e. a ds1005, dsMC8860, or bypass module.
  /// The device plugin is the central part of the monitoring, because it implements the
  /// logic that handles the mapping between system model and memory of the platform.
  /// </summary>
  [CLSCompliant(false)]
  public interface IDevicePlugin
  {
    /// <summary>
    /// Name of the device.
    /// A device supports hardware modules whose parent's SupportedDevices property contains the device name.
    /// </summary>
    string DeviceName { get;}

    /// <summary>
    /// Type of the device.
    /// A device supports hardware modules whos parent's DeviceType property has the same value as the DeviceType.
    /// </summary>
    int DeviceType { get;}

    /// <summary>
    /// Used at startup for default initialization of module blocks and monitoring signals.
    /// </summary>
    /// <param name="obj">Module block.</param>
    void InitConfigElement(IModuleBlock obj);

    /// <summary>
    /// Writes module data (e.g. user memory content configured by means of monitoring editor) to device.
    /// Every hardware module passed to the method needs a corresponding hardware module plugin
    /// (get by method ITreeItem.Plugin).
    /// </summary>
    /// <param name="modules">Collection of module blocks that provide the module data to be written.</param>
    /// <param name="requiredState">Required processor state. If processor state differs before a write
    /// operation, device plugin sets the processor state to required processor state. Required processor 
    /// state is also set afterwards.</param>
    void WriteToHardware(IDictionary<IModuleBlock, RapidProMemoryBlock[]> modules, ProcessorState requiredState);

    /// <summary>
    /// Reads module data (e.g. monitoring signal data) from device.
    /// Every hardware module passed to the method needs a corresponding hardware module plugin
    /// (get by method ITreeItem.Plugin).
    /// </summary>
    /// <param name="modules">Collection of module blocks that shall receive the module data.</param>
    /// <param name="requiredState">Required processor state. If processor state differs before a write
    /// operation, device plugin sets the processor state to required processor state. Required processor 
    /// state is also set afterwards.</param>
    void ReadFromHardware(IDictionary<IModuleBlock, RapidProMemoryBlock[]> modules, ProcessorState requiredState);


    /// <summary>
    /// Reads module data (e.g. monitoring signal data) from device.
    /// Every hardware module passed to the method needs a corresponding hardware module plugin
    /// (get by method ITreeItem.Plugin).
    /// </summary>
    /// <param name="blocks">Collection of module blocks that shall receive the module data.</param>
    /// <param name="requiredState">Required processor state. If processor state differs before a write
    /// operation, device plugin sets the processor state to required processor state. Required processor 
    /// state is also set afterwards.</param>
    void ReadFromHardware(IDictionary<IHardwareObject, RapidProMemoryBlock[]> blocks, ProcessorState requiredState);


    /// <summary>
    /// Direct write of configuration blocks to the platform. 
    /// Every hardware module passed to the method needs a device plugin.
    /// The device plugin of the rack has a fixed device type.
    /// You can fetch this type by using <see cref="IDevicePlugin.DeviceName"/>
    /// </summary>
    /// <param name="blocks">Collection of module blocks that provide the module data to be written.</param>
    /// <param name="requiredState">Required processor state. If processor state differs before a write
    /// operation, device plugin sets the processor state to required processor state. Required processor 
    /// state is also set afterwards.</param>
    void WriteToHardware(IDictionary<IHardwareObject, RapidProMemoryBlock[]> blocks, ProcessorState requiredState);


    /// <summary>
    /// Reads module data (e.g. monitoring signal data) from device.
    /// Every hardware module passed to the method needs a corresponding hardware module plugin
    /// (get by method ITreeItem.Plugin).
    /// </summary>
    /// <param name="modules">Collection of module blocks that shall receive the module data.</param>
    /// <param name="requiredState">Required processor state. If processor state differs before a write
    /// operation, device plugin sets the processor state to required processor state. Required processor 
    /// state is also set afterwards.</param>
    void ReadFromHardware(IDictionary<IGeneralConfigBlock, RapidProMemoryBlock[]> modules, ProcessorState requiredState);

    /// <summary>
    /// Writes module data (e.g. user memory content configured by means of monitoring editor) to device.
    /// Every hardware module passed to the method needs a corresponding hardware module plugin
    /// (get by method ITreeItem.Plugin).
    /// </summary>
    /// <param name="modules">Collection of module blocks that provide the module data to be written.</param>
    /// <param name="requiredState">Required processor state. If processor state differs before a write
    /// operation, device plugin sets the processor state to required processor state. Required processor 
    /// state is also set afterwards.</param>
    void WriteToHardware(IDictionary<IGeneralConfigBlock, RapidProMemoryBlock[]> modules, ProcessorState requiredState);

    /// <summary>
    /// Called from the DataModel at runtime.
    /// </summary>
    /// <param name="block">Block instance of the ISystemConfigurationComponent that provides the data model action.</param>
    /// <param name="channelNo">Channel number. zero based, for non channel actions it is 0.</param>
    /// <param name="sender">Data model action instance that signals the event.</param>
    /// <param name="args">Event args that can e.g. used for ResultHandling.</param>
    void EventFired(IGeneralConfigBlock block, uint channelNo, Object sender, ActionEventArgs args);

   
    /// <summary>
    /// Called after all initial configuration elements have been added.
    /// </summary>
    /// <param name="item">Member of the tree that was added or deleted.</param>
    /// <param name="type">why was the method called - post initialization, creation of diagnosis or monitoring item.</param>
    /// <param name="value">value depending on the type. In case of post initialization, the system configuration element that was marked for initializion is passed, i.e. in IConfigPlugin the obj instance</param>
    void PostInitialization(ITreeItem item, InitType type, Object value);


    /// <summary>
    /// Indicate progress for hardware system routing updates.
    /// </summary>
    event HardwareProgressEventHandler Progress;

    /// <summary>
    /// Calling this method, will call PinPosition.Update() of the corresponding platform implementation instance.
    /// I.e. the shadow will not be changed but the platform instance
    /// </summary>
    IPinPosition UpdatePinPosition(IPinPosition pos);

    /// <summary>
    /// Reads the requested values from the hardware
    /// </summary>
    /// <param name="values">list of all values to be read from the hardware</param>
    /// <param name="requiredState">state of the processor which is needed to read from hardware</param>
    void ReadFromHardware(List<IConsistentElement> values, ProcessorState requiredState);

    /// <summary>
    /// Writes the requested values to the hardware
    /// </summary>
    /// <param name="values">list of all values to be written to the hardware</param>
    /// <param name="requiredState">state of the processor which is needed to write to hardware</param>
    void WriteToHardware(List<IConsistentElement> values, ProcessorState requiredState);


    /// <summary>
    /// Event informing the hostcore that e.g. the status of a calibration property has changed
    /// </summary>
    event ConfigurationChangedEventHandler ConfigurationChanged;
  }
}
