namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Single value of a mapped hardware resource like a controller I/O board channel or the operating system to which the inventory belongs.
    /// </summary>
    public interface IInventoryParameter
    {
        /// <summary>
        /// Address ID of inventory node.
        /// </summary>
        InventoryAddress Address { get; }

        /// <summary>
        /// Description of the item (language depends on system language).
        /// </summary>
        string Description { get; }

        /// <summary>
        /// True, if the value can be changed by call of "HwClientClass.SetParameterValue".
        /// </summary>
        bool IsModifiable { get; }

        /// <summary>
        /// Value of the parameter (for example, a clock value).
        /// </summary>
        object ParameterValue { get; }

        /// <summary>
        /// Type representation of the parameter. For example, single, char, and so on.
        /// </summary>
        string ParameterValueType { get; }

        /// <summary>
        /// Parent node of the item.
        /// </summary>
        IInventoryItem Parent { get; }

        /// <summary>
        /// Note: Legacy. VEOS returns always 0 (for example, regardless whether a parameter is modifiable or irrelevant).
        /// </summary>
        uint Relevance { get; }

        /// <summary>
        /// The root item of the item belongs to.
        /// </summary>
        IInventoryItem RootItem { get; }

        /// <summary>
        /// A unit belonging to the value, if any (for example, a frequency in Hz, a CAN baud rate in kilo-baud).
        /// </summary>
        string Unit { get; }
    }
}
