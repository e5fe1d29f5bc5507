/*
 * Translates memory block arrays between the HWSystem-level RapidProMemoryBlock type and this
 * plugin's RapidProMemory, field by field in both directions. Regions are cast between the two
 * enums by numeric value, and when converting into RapidProMemory the Content arrays are shared,
 * not copied. A null input yields null in either direction.
 */
using torneTec.HostCoreServer.HWSystem.Frame;

namespace torneTec.HostCoreServer.HWSystem.RapidProPlugin {
    public class RapidProMemoryWrapper : IHardwareDescription {


        /// <summary>
        /// Converts the specified memory.
        /// </summary>
        /// <param name="memory">The memory.</param>
        /// <returns>Returns the converted memory.</returns>
        public static RapidProMemory Convert(torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] memory) 
        {
            // Stays null when memory is null, and the final return then gives null rather than an
            // empty RapidProMemory.
            RapidProMemoryBlock[] memorycollector = null;

            if (memory != null) 
            {
                memorycollector = new RapidProMemoryBlock[memory.Length];

                for (int i = 0; i < memorycollector.Length; i++)
                {
                    memorycollector[i] = new RapidProMemoryBlock();
                    memorycollector[i].Content = memory[i].Content;
                    // The cast keeps the number, so both region enums need matching numbering;
                    // e.g. User is 3 here and maps to whichever member is 3 on the other side.
                    memorycollector[i].Region = (RapidProMemoryRegion)memory[i].Region;
                    memorycollector[i].Slot = memory[i].Slot;
                    memorycollector[i].Start = memory[i].Start;
                }
            }
            return (memorycollector == null) ? null : new RapidProMemory(memorycollector);
        }

        /// <summary>
        /// Converts the specified memory.
        /// </summary>
        /// <param name="memory">The memory.</param>
        /// <returns>Returns the converted memory.</returns>
        public static torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] Convert(RapidProMemory memory) {
            torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[] memoryCollector = null;

            if (memory != null) {
                memoryCollector = new torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock[memory.Length];
                // Slot, region, start and content go to the constructor positionally; an empty
                // RapidProMemory gives an empty array, not null.
                for (int i = 0; i < memoryCollector.Length; i++)
                    memoryCollector[i] = new torneTec.HostCoreServer.HWSystem.RapidProMemoryBlock(memory[i].Slot, (torneTec.HostCoreServer.HWSystem.RapidProMemoryRegion)memory[i].Region,
                        memory[i].Start, memory[i].Content);
            }
            return memoryCollector;
        }
    }
}
