using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Describes an abstract sub block.
    /// </summary>
    [ComVisible(true), Guid("BE310CBD-08E0-43ca-A1EB-ADE02CE74371")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISubBlock: ISignalChainElement
    {
        /// <summary>
        /// Gets all sub block of this block.
        /// </summary>
        [DispId(1)]
        ICollection SubBlocks
        {
            // The collections are non-generic, so callers must cast each element to the expected
            // type.
            get;
        }

        /// <summary>
        /// Gets all inner ports of this block.
        /// </summary>
        [DispId(2)]
        ICollection InnerPorts
        {
            get;
        }

        /// <summary>
        /// Gets all outer ports of this block.
        /// </summary>
        [DispId(3)]
        ICollection OuterPorts
        {
            get;
        }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        [DispId(4)]
        string Name
        {
            get;
        }

        /// <summary>
        /// Gets the data which describes the current status/config of the object. 
        /// </summary>
        [DispId(5)]
        IConsistentNode ConfigData
        {
            // ConfigData is the node that holds the status and configuration; a block created from
            // a tree item gets its Id through it.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the sub block is visible in views.
        /// </summary>
        [ComVisible(false)]
        bool Visible
        {
            // Visible controls display only; a hidden sub block remains part of the structure.
            get;
        }

        /// <summary>
        /// Gets the parent sub block
        /// </summary>
        [ComVisible(false)]
        ISubBlock ParentBlock
        {
            // ParentBlock is null at the top of the hierarchy.
            get;
        }

    }
}
