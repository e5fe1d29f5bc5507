/*
 * Turns the XML parameter definitions held in a plugin's resources into trees of core values, and
 * attaches them to module, channel and board configuration nodes. The definitions are parsed once,
 * on first use, and then cached. Generate picks the first group that matches the name and variant.
 * CreateValue builds each value by reflection: it derives the generic CoreValue types from the
 * type name, and it finds pack/tidy methods and checks in the assembly that created the manager.
 * The attach methods merge the generated collections into existing nodes through EnsureNode, which
 * creates missing path segments. Migrate versions are stamped as read-only int values tagged with
 * a MigrateID, and channel texts are looked up by key prefix in the invariant resource set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    /// <summary>
    /// Builds a module plugin's parameters from its resources. The resource "Parameters" holds
    /// the definitions:
    /// <code>
    /// &lt;Parameters channels="4"&gt;
    ///   &lt;Group name="Configuration" variants="1 2"&gt;
    ///     &lt;Parameter name="Output Voltage" owner="Channels" type="CoreValueDoubleToByte"
    ///       access="ReadWritable" slot="1" region="SpecificReadWrite" start="16" size="1" stride="1"
    ///       default="0" unit="V" min="0" max="10" items="a;b" pack="PackX" tidy="TidyX"/&gt;
    /// </code>
    /// A channel parameter stands once per channel n in a node "Channel n", at start + (n-1)*stride.
    /// Pack/Tidy name public static methods of the plugin's assembly. A parameter may name a check of the
    /// plugin's assembly (a CheckBase with a constructor (IConsistentElement, string[] references)), attached to
    /// it with the references given, paths from its node: check="UMinUMaxChecker" references="UMIN;UMAX". The text resources
    /// "Channel_Name_n_*" and "Channel_Desc_n_*" (ChannelSU_ for single units) name the channels.
    /// </summary>
    public class PluginDataManager
    {
        /// <summary>
        /// These are the names of the read-only version stamps. Module stamps go on a module's or
        /// board's config node, channel stamps go on each channel's config node, and MigrateVersion
        /// goes on a setup node made by EnsureVersionSetupStructure.
        /// </summary>
        private const string ModuleMigrateVersion = "ModuleMigrateVersion";
        private const string ChannelMigrateVersion = "ChannelMigrateVersion";
        private const string MigrateVersion = "MigrateVersion";

        private readonly string identifier;
        private readonly ResourceManager resources;
        /// <summary>
        /// This is the assembly that called the constructor. It is searched for pack/tidy methods
        /// and check types, and with the second constructor it also supplies the resources.
        /// </summary>
        private readonly Assembly pluginAssembly;
        /// <summary>
        /// Stays null until Definitions first parses the resource, then is kept for the manager's
        /// lifetime.
        /// </summary>
        private XElement definitions;

        /// <summary>
        /// NoInlining keeps this constructor a real stack frame, so GetCallingAssembly returns the
        /// plugin assembly that created the manager rather than a caller the constructor might be
        /// inlined into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PluginDataManager(string identifier, ResourceManager resourceManager)
        {
            this.identifier = identifier;
            resources = resourceManager;
            pluginAssembly = Assembly.GetCallingAssembly();
        }

        /// <summary>A board plugin without text resources: the "Parameters" come from its resource named after the identifier.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PluginDataManager(string identifier)
        {
            this.identifier = identifier;
            pluginAssembly = Assembly.GetCallingAssembly();
            resources = new ResourceManager(identifier, pluginAssembly);
        }

        public string Identifier
        {
            get { return identifier; }
        }

        private XElement Definitions
        {
            get
            {
                if (definitions == null)
                {
                    // Read with the invariant culture so the definitions do not vary by UI
                    // language. A null or empty string gives an empty root, so every group lookup
                    // finds nothing and Generate returns empty collections.
                    string text = resources.GetString("Parameters", CultureInfo.InvariantCulture);
                    definitions = string.IsNullOrEmpty(text) ? new XElement("Parameters") : XElement.Parse(text);
                }

                return definitions;
            }
        }

        public PluginDataCollection GenerateParameters(string groupName, uint variant)
        {
            // A null owner takes both module and channel parameters. Channel number 0 spreads the
            // channel parameters over all channels, one node "Channel n" each.
            return Generate(groupName, variant, null, 0);
        }

        public PluginDataCollection GenerateParameters(string groupName, ParameterOwner owner, uint variant)
        {
            // Only parameters of this owner are kept. Channel ones still go into per-channel nodes
            // because the channel number is 0.
            return Generate(groupName, variant, owner, 0);
        }

        /// <summary>The parameters of one channel, directly in the collection.</summary>
        public PluginDataCollection GenerateParametersOfChannel(string groupName, uint channelNo, uint variant)
        {
            // The channel's values use offset start + (channelNo-1)*stride and are added directly,
            // without a Channel node, and module parameters are skipped. Example: channelNo 3,
            // start 16, stride 1 gives start 18.
            return Generate(groupName, variant, ParameterOwner.Channels, channelNo);
        }

        /// <summary>The memory blocks of the group's parameters of this accessibility, without content.</summary>
        public RapidProMemoryBlock[] GenerateMemoryMap(string groupName, ParameterAccessibility accessibility, uint variant)
        {
            // The memory comes from a freshly generated collection of both owners, so it includes
            // every channel's offsets.
            return PluginAssistance.CumulateMemory(GenerateParameters(groupName, variant), false, accessibility);
        }

        /// <summary>Adds the group's parameters to the module's node\nodeName and to each channel's node\Channel n\nodeName (created if missing).</summary>
        public void AttachParameters(IConsistentNode node, string nodeName, string groupName, uint variant)
        {
            PluginDataCollection parameters = GenerateParameters(groupName, variant);
            // ToList takes a snapshot of the Channel n nodes first, so the loop can remove them
            // from the collection it is enumerating.
            foreach (IConsistentNode channel in parameters.OfType<IConsistentNode>().ToList())
            {
                // Removed so the final merge below carries only module values and not the Channel
                // nodes as well.
                parameters.Remove(channel);
                // Channel values go to node\Channel n\nodeName, e.g. "Channel 2\Setup".
                PluginAssistance.Merge(channel, EnsureNode(node, channel.Name + "\\" + nodeName), false);
            }

            PluginAssistance.Merge(parameters, EnsureNode(node, nodeName), false);
        }

        /// <summary>Adds the group's parameters that the node lacks: module ones directly, channel ones to "Channel n".</summary>
        public void AttachParameters(IConsistentNode node, string groupName, uint variant)
        {
            // A null node is ignored and nothing is generated.
            if (node != null)
            {
                // The collection keeps its Channel n child nodes, so channel values are merged
                // under the node's Channel n nodes and module values directly into the node.
                PluginAssistance.Merge(GenerateParameters(groupName, variant), node, false);
            }
        }

        /// <summary>Gets node\nodeName, created if missing.</summary>
        public IConsistentNode EnsureSetupStructure(IConsistentNode node, string nodeName, string groupName, uint variant)
        {
            // The path is split at backslashes, so nodeName may be a nested path such as "A\B".
            return EnsureNode(node, nodeName);
        }

        /// <summary>
        /// Gets node\nodeName at the version of <paramref name="migrateInfo"/> (a NodeMigrateInfo):
        /// a node of another version is dropped and made anew.
        /// </summary>
        public IConsistentNode EnsureVersionSetupStructure(IConsistentNode node, string nodeName, string groupName, uint variant, object migrateInfo)
        {
            // The version is read by reflection from a public Version property. migrateInfo must
            // therefore have one that holds an int; otherwise this line throws.
            int version = (int)migrateInfo.GetType().GetProperty("Version").GetValue(migrateInfo, null);
            // An existing node is dropped when it has no MigrateVersion stamp or when its stamp
            // differs. Equals compares the boxed stamp with the boxed int. Example: stamp 2 with
            // version 3 removes the node, and EnsureNode then recreates it empty.
            if (node.TryGetNode(nodeName, out IConsistentNode present)
                && (!present.TryGetValue(MigrateVersion, out IConsistentValue stamp) || !Equals(stamp.Value, version)))
            {
                node.Remove(present);
            }

            // Returns the kept node or a new empty one. The stamp is written either way, so a new
            // node gets it too.
            IConsistentNode result = EnsureNode(node, nodeName);
            StampVersion(result, MigrateVersion, migrateInfo);
            return result;
        }

        /// <summary>Sets the channels' names and descriptions from the text resources.</summary>
        public void UpdatePluginTextValues(IModuleBlock moduleBlock, bool isSingleUnit)
        {
            // Texts are looked up by each channel's ChannelNo. A channel without a matching
            // resource keeps its current Name and Description, because SetText ignores null.
            foreach (IModuleChannel channel in moduleBlock.Channels)
            {
                string name = Text(isSingleUnit, "Name", channel.ChannelNo);
                string description = Text(isSingleUnit, "Desc", channel.ChannelNo);
                SetText(channel.ConfigData, "Name", name);
                SetText(channel.ConfigData, "Description", description);
            }
        }

        /// <summary>Attaches the variant's signal inversion parameters (group "Inversion") to the module.</summary>
        public void UpdateInversionAccess(IModuleBlock moduleBlock, uint variant)
        {
            // Module inversion values go into ConfigData directly, and channel ones go under its
            // Channel n nodes.
            AttachParameters(moduleBlock.ConfigData, "Inversion", variant);
        }

        /// <summary>Records the migrate versions of the table (a PluginMigrateTable) on the module and its channels.</summary>
        public static void UpdateConfigMigrateVersion(IModuleBlock moduleBlock, object migrateTable)
        {
            // migrateTable is read by reflection. ConfigOfModule and ConfigOfChannel must be
            // public properties, and each of their values must expose Version and MigrateID.
            Type table = migrateTable.GetType();
            StampVersion(moduleBlock.ConfigData, ModuleMigrateVersion, table.GetProperty("ConfigOfModule").GetValue(migrateTable, null));
            object channelInfo = table.GetProperty("ConfigOfChannel").GetValue(migrateTable, null);
            // The same channel info is stamped on every channel.
            foreach (IModuleChannel channel in moduleBlock.Channels)
            {
                StampVersion(channel.ConfigData, ChannelMigrateVersion, channelInfo);
            }
        }

        /// <summary>Records the module migrate version of the table (a PluginMigrateTable) on a board.</summary>
        public static void UpdateConfigMigrateVersion(IGeneralConfigBlock board, object migrateTable)
        {
            // A board gets only the module stamp.
            StampVersion(board.ConfigData, ModuleMigrateVersion, migrateTable.GetType().GetProperty("ConfigOfModule").GetValue(migrateTable, null));
        }

        /// <summary>Places the source's parameters behind the target's: their memory follows the target's last byte.</summary>
        public static void ReallocateParameters(IConsistentNode target, IConsistentNode source)
        {
            // next starts at the end of the highest target block: the largest Start + CellBatch,
            // or 0 for an empty target. Example: values at 16 with size 2 and at 20 with size 1
            // give 21.
            List<CoreValueBase> present = PluginAssistance.CoreValues(target).ToList();
            uint next = present.Count == 0 ? 0 : present.Max(v => v.Location.Start + v.CellBatch);
            // Source values are packed in ascending start order, each one right after the
            // previous, and keep their slot and region. Gaps in the source are closed and the
            // target is unchanged. Example: next 21 with sizes 2 and 1 gives starts 21 and 23.
            foreach (CoreValueBase value in PluginAssistance.CoreValues(source).OrderBy(v => v.Location.Start))
            {
                value.Location = new RapidProMemoryBlockLocation(value.Location.Slot, value.Location.Region, next);
                next += value.CellBatch;
            }
        }

        /// <summary>
        /// Writes the int Version of migrateInfo as the value name on node. An existing value is
        /// updated in place; otherwise a ReadOnlyValue is added. A null node is skipped, but a
        /// migrateInfo without Version or MigrateID throws.
        /// </summary>
        private static void StampVersion(IConsistentNode node, string name, object migrateInfo)
        {
            if (node == null)
            {
                return;
            }

            Type info = migrateInfo.GetType();
            int version = (int)info.GetProperty("Version").GetValue(migrateInfo, null);
            if (node.TryGetValue(name, out IConsistentValue stamp))
            {
                ((IConsistentValueInternal)stamp).SetValue(version);
            }
            else
            {
                stamp = new ReadOnlyValue(name, null, version);
                node.Add(stamp);
            }

            // The MigrateID tag is overwritten on every stamp, so it always matches the latest
            // info.
            stamp.Tags["MigrateID"] = info.GetProperty("MigrateID").GetValue(migrateInfo, null);
        }

        /// <summary>
        /// Walks the path one backslash-separated segment at a time, adds an empty ConsistentNode
        /// for each missing segment, and returns the last one. Existing nodes are reused, so a
        /// second call creates nothing.
        /// </summary>
        private static IConsistentNode EnsureNode(IConsistentNode node, string path)
        {
            IConsistentNode current = node;
            foreach (string name in path.Split('\\'))
            {
                if (!current.TryGetNode(name, out IConsistentNode child))
                {
                    child = new ConsistentNode(name);
                    current.Add(child);
                }

                current = child;
            }

            return current;
        }

        private string Text(bool isSingleUnit, string label, uint channelNo)
        {
            // The trailing underscore keeps channel 1 from matching keys of channel 12. Example:
            // label Name with channel 2 gives "_Name_2_", which matches "Channel_Name_2_...".
            string prefix = string.Format(CultureInfo.InvariantCulture, "_{0}_{1}_", label, channelNo);
            // Loads the invariant set and falls back to parent cultures. If no set is found, there
            // is no text and the channel keeps its value.
            ResourceSet set = resources.GetResourceSet(CultureInfo.InvariantCulture, true, true);
            if (set == null)
            {
                return null;
            }

            // The keys are copied once so that both prefix searches run over the same list. If
            // several keys share a prefix, the set's enumeration order decides which one wins.
            string[] keys = set.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray();
            // For single units, a ChannelSU_ key is preferred, with Channel_ as the fallback.
            string key = (isSingleUnit ? keys.FirstOrDefault(k => k.StartsWith("ChannelSU" + prefix, StringComparison.Ordinal)) : null)
                ?? keys.FirstOrDefault(k => k.StartsWith("Channel" + prefix, StringComparison.Ordinal));
            return key == null ? null : set.GetString(key);
        }

        private static void SetText(IConsistentNode node, string name, string text)
        {
            // Null texts are skipped so that missing resources do not clear existing values.
            if (node == null || text == null)
            {
                return;
            }

            // An existing value is overwritten through the internal setter, even if it was added
            // read-only.
            if (node.TryGetValue(name, out IConsistentValue value))
            {
                ((IConsistentValueInternal)value).SetValue(text);
            }
            else
            {
                node.Add(new ReadOnlyValue(name, null, text));
            }
        }

        private PluginDataCollection Generate(string groupName, uint variant, ParameterOwner? owner, uint channelNo)
        {
            var collection = new PluginDataCollection(groupName);
            // Only the first group with this name whose variants include the variant, or which has
            // no variants list, is used. An unknown group or variant gives an empty collection.
            XElement group = Definitions.Elements("Group").FirstOrDefault(g => (string)g.Attribute("name") == groupName && HasVariant(g, variant));
            if (group == null)
            {
                return collection;
            }

            // The channel count comes from the group, else from the root Parameters element, else
            // 0. With 0 channels, channel parameters produce no values when spread.
            uint channels = (uint?)group.Attribute("channels") ?? (uint?)Definitions.Attribute("channels") ?? 0;
            foreach (XElement parameter in group.Elements("Parameter"))
            {
                bool ofChannels = (string)parameter.Attribute("owner") == "Channels";
                // With an owner filter, parameters of the other owner are skipped. Any owner other
                // than "Channels", including none, counts as module.
                if (owner.HasValue && owner.Value != (ofChannels ? ParameterOwner.Channels : ParameterOwner.Module))
                {
                    continue;
                }

                if (!ofChannels)
                {
                    // Module values use channel index 0, so their start is the start attribute
                    // alone.
                    collection.Add(CreateValue(parameter, 0));
                }
                else if (channelNo != 0)
                {
                    collection.Add(CreateValue(parameter, channelNo - 1));
                }
                else
                {
                    for (uint n = 1; n <= channels; n++)
                    {
                        // Example: 4 channels with start 16 and stride 1 give nodes "Channel 1" to
                        // "Channel 4" with starts 16 to 19.
                        EnsureNode(collection, "Channel " + n.ToString(CultureInfo.InvariantCulture)).Add(CreateValue(parameter, n - 1));
                    }
                }
            }

            return collection;
        }

        private static bool HasVariant(XElement group, uint variant)
        {
            string variants = (string)group.Attribute("variants");
            // The list is split on spaces or commas and compared as strings. "1 2" and "1,2" both
            // match variants 1 and 2, but "01" does not match 1.
            return variants == null || variants.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Contains(variant.ToString(CultureInfo.InvariantCulture));
        }

        private CoreValueBase CreateValue(XElement definition, uint channelIndex)
        {
            // The enum name encodes the types. CoreValueDoubleToByte becomes DoubleToByte, with
            // user type double and hardware type byte. A user part ending in Array gives an array
            // of the element type, and any suffix other than ToByte gives byte[].
            var type = (ConsistentCoreValueType)Enum.Parse(typeof(ConsistentCoreValueType), (string)definition.Attribute("type"));
            string name = type.ToString().Substring("CoreValue".Length);
            string userName = name.Substring(0, name.IndexOf("To", StringComparison.Ordinal));
            bool isArray = userName.EndsWith("Array", StringComparison.Ordinal);
            Type element = ElementType(isArray ? userName.Substring(0, userName.Length - "Array".Length) : userName);
            Type user = isArray ? element.MakeArrayType() : element;
            Type hardware = name.EndsWith("ToByte", StringComparison.Ordinal) ? typeof(byte) : typeof(byte[]);

            IRange range = Range(definition, element);
            // The default and the range are parsed with the element type, and array defaults are
            // semicolon lists.
            object value = Parse((string)definition.Attribute("default"), element, isArray);
            // Build is generic, so it is bound by reflection to the computed user and hardware
            // types and invoked on this instance.
            MethodInfo bind = typeof(PluginDataManager).GetMethod("Build", BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(user, hardware);
            var created = (CoreValueBase)bind.Invoke(this, new[] { definition, value, range });

            created.CoreValueType = type;
            // The size defaults to 1 cell, and ReallocateParameters advances by this amount.
            created.CellBatch = (uint?)definition.Attribute("size") ?? 1;
            // Any access other than ReadWritable, including none, gives Readable.
            created.Accessibility = (string)definition.Attribute("access") == "ReadWritable" ? ParameterAccessibility.ReadWritable : ParameterAccessibility.Readable;
            var region = (RapidProMemoryRegion)Enum.Parse(typeof(RapidProMemoryRegion), (string)definition.Attribute("region") ?? "SpecificReadWrite");
            // Example: start 16, stride 2, channel index 2 gives 20. Without a stride, every
            // channel shares the same start.
            uint start = ((uint?)definition.Attribute("start") ?? 0) + channelIndex * ((uint?)definition.Attribute("stride") ?? 0);
            // The slot is cast to a byte, and the region defaults to SpecificReadWrite.
            created.Location = new RapidProMemoryBlockLocation((byte)((uint?)definition.Attribute("slot") ?? 0), region, start);
            string check = (string)definition.Attribute("check");
            if (check != null)
            {
                // The check type is matched by simple name across the plugin assembly and must
                // derive from CheckBase. It is created with the value itself and the split
                // references.
                Type checkType = pluginAssembly.GetTypes().FirstOrDefault(t => t.Name == check && typeof(CheckBase).IsAssignableFrom(t));
                if (checkType == null)
                {
                    // An unknown check name aborts the whole generation.
                    throw new MissingMemberException(identifier, check);
                }

                string[] references = ((string)definition.Attribute("references") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                created.AddCheck((CheckBase)Activator.CreateInstance(checkType, created, references));
            }

            return created;
        }

        private CoreValueBase Build<TUser, THardware>(XElement definition, object value, IRange range)
        {
            // A default of a type other than TUser becomes default(TUser). A missing unit gives an
            // empty string, and a missing readonly flag gives false. Pack is bound from user to
            // hardware and tidy the other way; either may be null.
            return new CoreValue<TUser, THardware>(
                (string)definition.Attribute("name"),
                (string)definition.Attribute("unit") ?? string.Empty,
                (bool?)definition.Attribute("readonly") ?? false,
                value is TUser typed ? typed : default(TUser),
                range,
                CoreValue<TUser, THardware>.Bind<TUser, THardware>(FindModifier((string)definition.Attribute("pack"))),
                CoreValue<TUser, THardware>.Bind<THardware, TUser>(FindModifier((string)definition.Attribute("tidy"))));
        }

        private MethodInfo FindModifier(string methodName)
        {
            // No name means no modifier, and null is passed on to Bind.
            if (string.IsNullOrEmpty(methodName))
            {
                return null;
            }

            // The first type in GetTypes order that has a public static method of this name wins.
            // GetMethod throws AmbiguousMatchException if that type overloads the method.
            MethodInfo method = pluginAssembly.GetTypes()
                .Select(t => t.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => m != null);
            if (method == null)
            {
                throw new MissingMethodException(identifier, methodName);
            }

            return method;
        }

        private static Type ElementType(string name)
        {
            // Any name not listed here maps to bool.
            switch (name)
            {
                case "Int32": return typeof(int);
                case "Double": return typeof(double);
                case "String": return typeof(string);
                case "UInt64": return typeof(ulong);
                default: return typeof(bool);
            }
        }

        private static IRange Range(XElement definition, Type element)
        {
            string items = (string)definition.Attribute("items");
            string min = (string)definition.Attribute("min");
            string max = (string)definition.Attribute("max");
            // items takes precedence over min and max. A MinMaxRange needs both min and max, built
            // with both flags true; otherwise the value has no range.
            if (items != null)
            {
                Array list = (Array)Parse(items, element, true);
                return (IRange)Activator.CreateInstance(typeof(ItemRange<>).MakeGenericType(element), list);
            }

            if (min != null && max != null)
            {
                return (IRange)Activator.CreateInstance(typeof(MinMaxRange<>).MakeGenericType(element), Parse(min, element, false), Parse(max, element, false), true, true);
            }

            return null;
        }

        private static object Parse(string text, Type element, bool isArray)
        {
            // Array text is split on semicolons and empty parts are dropped. Example: "a;b" gives
            // a string array of length 2, and null gives an empty array.
            if (isArray)
            {
                string[] parts = (text ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                Array array = Array.CreateInstance(element, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    array.SetValue(Parse(parts[i], element, false), i);
                }

                return array;
            }

            if (text == null)
            {
                // A missing scalar gives an empty string, or the type's default such as 0 or
                // false.
                return element == typeof(string) ? string.Empty : Activator.CreateInstance(element);
            }

            // Converted with the invariant culture, so "0.5" parses the same under every locale.
            return Convert.ChangeType(text, element, CultureInfo.InvariantCulture);
        }
    }
}
