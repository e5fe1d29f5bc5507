using System;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Enumerator for the possible types of a block I/O block.
    /// </summary>
    [ComVisible(true), Guid("6C0FB056-DF99-463b-BFDC-C8C12097E117")]
    public enum BlockType
    {
        /// <summary>Block contains ports.</summary>
        ModelPortBlock = 0,

        /// <summary>Block is a concrete block, e.g. a DAQ block.</summary>
        FunctionBlock,

        /// <summary>block is a typical module block, e.g. a DS2211.</summary>
        ModuleBlock,

        /// <summary>Block is a connector block with sub ports.</summary>
        DevicePortBlock,

        // The block types the link manager's fallback check knows: links go from a sub block to a
        // port block.
        SubBlock,
        Port,
        InputPort,
        OutputPort,

        Model = ModelPortBlock, Function = FunctionBlock, NoBlockType = ModuleBlock, Device = DevicePortBlock,
        Functional = FunctionBlock, SubSystem = ModuleBlock,
        // Signal chain columns, left to right: devices (outer ports) - functions - models (inner ports).
        Decoration = DevicePortBlock, Application = FunctionBlock, Platform = ModelPortBlock,
    }
}
