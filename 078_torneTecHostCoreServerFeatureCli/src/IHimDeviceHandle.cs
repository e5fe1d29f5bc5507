using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// The IHimDeviceHandle interface class represents a device that communicates with the Host Interface Manager (HIM).
    /// </summary>
    public interface IHimDeviceHandle : IBasicDeviceHandle, IMonitoredDeviceHandle
    {
        /// <summary>
        /// The type that has been assigned to the device. For example, 0 = DSCN real time system.
        /// </summary>
        uint HandleType { get; }

        /// <summary>
        /// It is the systemId of the target. Should not be necessary for host application programmer. Determined by HIM Core.
        /// </summary>
        uint SystemId { get; }

        /// <summary>
        /// Name of the system according to the local network. Quite often you need a target name to build a root HIM system name for other HIM functionality, for example HimPowerManager class.
        /// </summary>
        string SystemName { get; }

        /// <summary>
        /// Name of the target board for which the system has been built. Produced by target compilation.
        /// </summary>
        string BoardName { get; }

        /// <summary>
        /// >Alias name of the target board for which the system has been built. The name of the HIM target system is an alias for the real name of the target. In this case=, the alias is also provided here. Produced by target compilation.
        /// </summary>
        string AliasName { get; }

        /// <summary>
        /// Version of the HIM layer so that adaptions can be made. Version can also change between ... produced by target compilation.
        /// </summary>
        uint DscnHimVersion { get; }

        /// <summary>
        /// The interface type of the physical connection. For example, Ethernet.
        /// </summary>
        uint InterfaceType { get; }

        /// <summary>
        /// Device information about the connection to the device.
        /// </summary>
        HimDeviceInfo DeviceInfo { get; }

        /// <summary>
        /// Indicates whether this device has been fully initialized so far.
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// It reads the actual system name from the target.
        /// </summary>
        /// <returns>Device name of the bootloader target.</returns>
        string ReadCurrentSystemName();

        /// <summary>
        /// Returns a snapshot of the device inventory. The IInventoryItem elements are read-only.
        /// </summary>
        /// <returns></returns>
        IInventoryItem ReadInventory();

        /// <summary>
        /// Returns a snapshot of the device inventory from a file. The IInventoyItem elements are read-only.
        /// </summary>
        /// <returns></returns>
        IInventoryItem ReadInventory(string fileName);

        /// <summary>
        /// It reads a special value from the inventory. You can read a value for each inventory parameter.
        /// </summary>
        /// <param name="address">Identifies a certain hardware attribute.</param>
        /// <returns></returns>
        object ReadInventoryParameterValue(InventoryAddress address);

        /// <summary>
        /// It writes a special value to the inventory. After a successful write, the IHwInventoryQualifier object can be transmitted to the target and applied there.
        /// </summary>
        /// <param name="invSession">Inventory from which the value is read</param>
        /// <param name="address">Identifies a certain hardware attribute.</param>
        /// <param name="value"></param>
        void WriteInventoryParameterValue(IInventorySession invSession, InventoryAddress address, object value);

        /// <summary>
        /// It applies a dedicated value of the inventory on the device. You can apply a value for each inventory parameter.
        /// </summary>
        /// <param name="invSession">Inventory to which the value is to apply</param>
        /// <param name="address">Identifies a certain hardware attribute.</param>
        void ApplyInventoryParameter(IInventorySession invSession, InventoryAddress address);

        /// <summary>
        /// Creates a session for device inventory.
        /// </summary>
        /// <returns></returns>
        IInventorySession CreateInventorySession();

        /// <summary>
        /// Is raised if status of inventory has changed.
        /// </summary>
        event EventHandler<InventoryEventArgs> OnInventoryStatusChanged;

        /// <summary>
        /// It registers an application on a microprocessor (ECU).
        /// </summary>
        /// <returns>Unique identification number.</returns>
        uint RegisterApplication();

        /// <summary>
        /// It downloads an application on an ECU.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="target"></param>
        /// <param name="path"></param>
        void DownloadApplication(uint applicationId, ApplicationTarget target, string path);

        /// <summary>
        /// It starts an application on an ECU.
        /// </summary>
        /// <param name="applicationId"></param>
        void StartApplication(uint applicationId);

        /// <summary>
        /// It stops an application on an ECU.
        /// </summary>
        /// <param name="applicationId">Identification number </param>
        void StopApplication(uint applicationId);

        /// <summary>
        /// It clears the running memory and frees the application ID.
        /// </summary>
        /// <param name="applicationId">Identification number.</param>
        void UnloadApplication(uint applicationId);

        /// <summary>
        /// It gets the identification numbers of the applications that are already registered. For registration 2, applications must exist.
        /// </summary>
        /// <returns></returns>
        IEnumerable<uint> GetApplications();

        /// <summary>
        /// Returns detailed data about a certain application.
        /// </summary>
        /// <param name="applicationId">Identification number.</param>
        /// <returns></returns>
        ApplicationInfo GetApplicationInformation(uint applicationId);

        /// <summary>
        /// It sets port or interrupt connections.
        /// </summary>
        /// <param name="applicationId">Identification number.</param>
        /// <param name="applicationInfo">Information which applies to an application.</param>
        void SetApplicationInformation(uint applicationId, ApplicationInfo applicationInfo);

        /// <summary>
        /// Definition of alias names that can be used by host program to identify application CPU resources (for example, StartMask).
        /// Together with a certain application ID, a mapping table is being assigned. After assigning the table, the host application can, for example, easily address a start mask:
        /// HimApplicationClass.Start(uiAppId, "ECU2_StartMask_P2M_1");
        /// </summary>
        /// <param name="applicationId">Identification number.</param>
        /// <param name="mappingTableName">Alias which stands for a table.</param>
        /// <param name="mappingTable">A single resource (for example, start mask) can be assigned to a hash with id ("CO_StartMask_P2M_1") and target value ("0xE6").
        /// Utility function "CreateMappingTable" can be used to create an "IHashEnumerator".
        ///  Hash ("Key")       Value ("Value")
        ///  "ECU2_StartMask_P2M_1"  "0xE6"
        ///  "ECU2_StartMask_M2P_1"  "0xE9"
        /// hs.CreateMappingTable() <- (("hash1", "0xffff"),("hash2", "0xaaaa"), ...)</param>
        void SetResourceMappingTable(uint applicationId, string mappingTableName, IEnumerable<string> mappingTable);

        /// <summary>
        /// Is raised if application status has changed.
        /// </summary>
        event EventHandler<ApplicationEventArgs> OnApplicationStatusChanged;


        /// <summary>
        /// Creates a new access restriction handle.
        /// </summary>
        /// <returns></returns>
        IHimAccessRestrictionHandle CreateAccessRestrictionHandle();
    }
}
