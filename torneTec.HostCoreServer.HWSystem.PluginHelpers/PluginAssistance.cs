using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Moves plugin parameters between the data model and module memory: collects their memory
    /// blocks, fills them from memory, merges generated parameters into a configuration.
    /// </summary>
    public static class PluginAssistance
    {
        private const string VariantVersion = "Info\\VariantVer";

        /// <summary>The module variant that the topology names (Info\VariantVer); 0 if it names none.</summary>
        public static uint ExtractVariantNo(IConsistentNode properties)
        {
            if (properties != null && properties.TryGetValue(VariantVersion, out IConsistentValue variant) && variant.Value != null)
            {
                return Convert.ToUInt32(variant.Value, System.Globalization.CultureInfo.InvariantCulture);
            }

            return 0;
        }

        /// <summary>
        /// Gives the generated parameters to the configuration: those it lacks are added, those it
        /// has take the generated (default) value.
        /// </summary>
        public static void SynchronizeCoreValues(IConsistentNode source, IConsistentNode target)
        {
            if (source != null && target != null)
            {
                Merge(source, target, true);
            }
        }

        /// <summary>
        /// The memory blocks of the parameters at and below the element: every parameter for
        /// Readable, the ReadWritable ones only for ReadWritable. With <paramref name="withContent"/>
        /// the blocks hold the packed values, else zeros (a read request). Adjacent blocks of one
        /// slot and region are joined. Null for no element.
        /// </summary>
        public static RapidProMemoryBlock[] CumulateMemory(IConsistentElement element, bool withContent, ParameterAccessibility accessibility)
        {
            if (element == null)
            {
                return null;
            }

            var blocks = new List<RapidProMemoryBlock>();
            foreach (CoreValueBase value in CoreValues(element)
                .Where(v => accessibility == ParameterAccessibility.Readable || v.Accessibility == ParameterAccessibility.ReadWritable)
                .OrderBy(v => v.Location.Slot).ThenBy(v => v.Location.Region).ThenBy(v => v.Location.Start))
            {
                byte[] content = withContent ? value.Pack() : new byte[value.CellBatch];
                RapidProMemoryBlock last = blocks.LastOrDefault();
                if (last != null && last.Slot == value.Location.Slot && last.Region == value.Location.Region
                    && last.Start + last.Content.Length >= value.Location.Start)
                {
                    int offset = (int)(value.Location.Start - last.Start);
                    byte[] joined = last.Content;
                    if (joined.Length < offset + content.Length)
                    {
                        Array.Resize(ref joined, offset + content.Length);
                    }

                    Array.Copy(content, 0, joined, offset, content.Length);
                    last.Content = joined;
                }
                else
                {
                    blocks.Add(new RapidProMemoryBlock(value.Location.Slot, value.Location.Region, value.Location.Start, content));
                }
            }

            return blocks.ToArray();
        }

        /// <summary>Sets the parameters at and below the node from the memory read from the module.</summary>
        public static void UpdateSetupParameters(RapidProMemoryBlock[] memory, IConsistentNode node)
        {
            if (memory == null || node == null)
            {
                return;
            }

            foreach (CoreValueBase value in CoreValues(node))
            {
                byte[] bytes = Read(memory, value);
                if (bytes != null)
                {
                    value.Tidy(bytes);
                }
            }
        }

        /// <summary>Sets the monitoring values directly in the working node from the memory, in the consistent and in the shown value.</summary>
        public static void UpdateMonitoringParameters(RapidProMemoryBlock[] memory, IWorkingNode node)
        {
            if (memory == null || node == null)
            {
                return;
            }

            foreach (IWorkingValue working in node.OfType<IWorkingValue>())
            {
                if (working.ConsistentElement is CoreValueBase value)
                {
                    byte[] bytes = Read(memory, value);
                    if (bytes != null)
                    {
                        value.Tidy(bytes);
                        (working as IWorkingValueInternal)?.SetValue(value.Value);
                    }
                }
            }
        }

        internal static IEnumerable<CoreValueBase> CoreValues(IConsistentElement element)
        {
            if (element is CoreValueBase value)
            {
                yield return value;
            }
            else if (element is IConsistentNode node)
            {
                foreach (IConsistentElement child in node.ToList())
                {
                    foreach (CoreValueBase below in CoreValues(child))
                    {
                        yield return below;
                    }
                }
            }
        }

        /// <summary>Moves the source's elements that the target lacks into it; with <paramref name="overwrite"/> the target's values take the source's.
        /// An element of the target is found by the name it was made with, whatever name it was given since (ForceName).</summary>
        internal static void Merge(IConsistentNode source, IConsistentNode target, bool overwrite)
        {
            foreach (IConsistentElement element in source.ToList())
            {
                IConsistentElement present = target.OfType<ConsistentElement>().FirstOrDefault(e => e.Name == element.Name);
                if (present == null)
                {
                    source.Remove(element);
                    target.Add(element);
                }
                else if (element is IConsistentNode node && present is IConsistentNode presentNode)
                {
                    Merge(node, presentNode, overwrite);
                }
                else if (overwrite && element is IConsistentValue value && present is IConsistentValueInternal presentValue)
                {
                    presentValue.SetValue(value.Value);
                }
            }
        }

        private static byte[] Read(RapidProMemoryBlock[] memory, CoreValueBase value)
        {
            foreach (RapidProMemoryBlock block in memory)
            {
                if (block != null && block.Content != null && block.Slot == value.Location.Slot && block.Region == value.Location.Region
                    && block.Start <= value.Location.Start && value.Location.Start + value.CellBatch <= block.Start + block.Content.Length)
                {
                    byte[] bytes = new byte[value.CellBatch];
                    Array.Copy(block.Content, value.Location.Start - block.Start, bytes, 0, value.CellBatch);
                    return bytes;
                }
            }

            return null;
        }
    }
}
