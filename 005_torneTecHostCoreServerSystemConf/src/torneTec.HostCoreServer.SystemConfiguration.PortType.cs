namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Values are grouped in numbered ranges: 0 to 2, from 100, and from 200.
    /// </summary>
    public enum PortType
    {
        Analog,
        Digital,
        Serial,
        /// <summary>
        /// Trx is 100 and Connector follows as 101, so their stored numbers stay fixed whatever is
        /// added before them.
        /// </summary>
        Trx = 100,
        Connector,
        Datainport = 200,
        Dataoutport,
        Triggereventport,
        /// <summary>
        /// The port types of HW pins and signals, from 300; Unknown for a name that is no port type.
        /// </summary>
        Unknown = 300,
        CAN,
        DigitalIn,
        DigitalOut,
        Power,
        PowerOutput,
        IndependentModuleSupply,
        IndependentModuleSupplyMaster,
        ModuleSignalOut,
        BackplaneConnectorPin,
        ConsistencyControlOut
    }
}
