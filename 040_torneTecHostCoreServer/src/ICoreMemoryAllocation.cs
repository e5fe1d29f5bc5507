using System;

using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer
{
    namespace HWSystem
    {
        namespace Plugin
        {
            /// <summary>
            /// Functionality for defining a location of a parameter/ blocks memory within the hyperram
            /// </summary>
            public interface ICoreMemoryAllocation : IConsistentElement, IConsistentValue
            {
                /// <summary>
                /// The location of this parameter's block in memory.
                /// </summary>
                RapidProMemoryBlockLocation Location { get; set; }

                /// <summary>
                /// The cell batch the allocation belongs to. It can be both read and set.
                /// </summary>
                UInt32 CellBatch { get; set; }

                /// <summary>
                /// Creates a new ICoreMemoryAllocation instance with the same location.
                /// </summary>
                /// <returns>a new instance with the same location</returns>
                ICoreMemoryAllocation Duplicate();

                /// <summary>
                /// Creates a new ICoreMemoryAllocation instance with the same custom property flags, only different ID and device name.
                /// Used for planning allocation.
                /// </summary>
                ICoreMemoryAllocation Duplicate(int relativePlacement);

                /// <summary>
                /// Creates a shallow copy of the allocation.
                /// Used for loading node.
                /// </summary>
                ICoreMemoryAllocation ShallowCopy();
            }

        }
    }
}
