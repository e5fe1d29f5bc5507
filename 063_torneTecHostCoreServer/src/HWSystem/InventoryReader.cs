/*
 * Turns a flat buffer of 32-bit words describing a hardware inventory into a tree of hardware
 * objects, built through a topology builder. CreateTopology starts the walk at word 0. For each
 * entry, a nested EntryPtr follows byte pointers in the buffer to the entry's class record and
 * special record. When the entry has a class record, it builds an object for it plus a data-model
 * node of display values, then recurses into the child entries listed in its pointer table.
 * Modules that span several slots arrive as separate parts; they wait in one list shared by the
 * whole walk and are merged into one module once every part has been seen. A set of entry indices
 * on the current recursion path, used under the reader's lock, stops a walk that loops back on
 * itself.
 */
using Dds.Api.Assemblies;
using System;
using torneTec.HostCoreServer.DsimTypes;
using torneTec.HostCoreServer.HWSystem.Frame.Builder;
using torneTec.HostCoreServer.HWSystem.Frame;
using System.Text;
using torneTec.HostCoreServer.HWSystem.Interfaces;
using torneTec.HostCoreServer.HWSystem.RapidProPlugin;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace torneTec.HostCoreServer.HWSystem
{
    /// <summary>
    /// Reads one inventory buffer; the builder and node creator are made once in the constructor
    /// and reused by every entry of every walk.
    /// </summary>
    public class InventoryReader : IInventoryReader
    {
        /// <summary>
        /// Factory for topology, rack, board, module and connector objects; loaded by type name, so
        /// a wrong name fails here in the constructor.
        /// </summary>
        private readonly ITopologyBuilder builder;
        private readonly INodeCreator nodeCreator;
        /// <summary>
        /// Inventory image as 32-bit words; entries, class records and special records all live in
        /// it and point at each other by byte offsets.
        /// </summary>
        private uint[] mB;
        private readonly object syncRoot = new object();
        /// <summary>
        /// Word indices of the entries between the root and the entry being expanded; cleared entry
        /// by entry as recursion unwinds.
        /// </summary>
        private readonly HashSet<int> entryPath = new HashSet<int>();

        /// <summary>
        /// The buffer is kept by reference, so any change to it before CreateTopology is seen by
        /// the walk.
        /// </summary>
        public InventoryReader(uint[] buffer)
        {
            mB = buffer;
            builder = AssemblyLoader.CreateObject<ITopologyBuilder>(
                "torneTec.HostCoreServer.HWSystem.Frame.Builder.TopologyBuilder");
            nodeCreator = builder.GetNodeCreator("DataModel");
            // The system type is set before any walk, so every object the builder creates during
            // CreateTopology sees it.
            builder.SetSystemType("RapidPro");
        }

        public ITopology CreateTopology()
        {
            // The lock keeps two walks from sharing the entryPath set at the same time.
            lock(syncRoot)
            {
                // The root entry sits at word 0 and has no parent, topology or pending-part list;
                // the constructor does the whole recursive walk before returning. If the root has
                // no class record, its object is the null parent and the result is null.
                EntryPtr entryPtr = new EntryPtr(mB, 0, null, null, null, this);
                return (ITopology)entryPtr.Object;
            }
        }

        /// <summary>
        /// Wraps one entry of the buffer; all the work happens in the constructor, and Object
        /// exposes what it built.
        /// </summary>
        private class EntryPtr
        {
            private const double OneMByte = 1048576;
            private const double OneMillion = 1000000;
            private readonly INode dmData;
            private readonly InventoryReader inventoryReader;
            private readonly List<SCModulePart> listSCModulePart;
            private readonly uint[] mB;
            private readonly int mEntryIdx;
            private readonly IHardwareObject mObject;
            private readonly string name;
            private readonly ITopology topology;

            /// <summary>
            /// Holds the part to match so that its method can serve as a List.FindAll predicate.
            /// </summary>
            private struct FindHelper
            {
                private SCModulePart wanted;

                public FindHelper(SCModulePart part) { wanted = part; }
                
                /// <summary>
                /// Parts belong to the same physical module when DS number, slot count, hardware
                /// version, variant and serial all agree; name and position are not compared.
                /// </summary>
                public bool FindSCModulePart(SCModulePart part)
                {
                    return wanted.DsNumber == part.DsNumber &&
                        wanted.SlotCnt == part.SlotCnt &&
                        wanted.HwVer == part.HwVer &&
                        wanted.VariantVer == part.VariantVer &&
                        wanted.Serial == part.Serial;
                }
            }

            /// <summary>
            /// One slot's share of a module that spans several slots, held until its sibling parts
            /// are found.
            /// </summary>
            internal struct SCModulePart
            {
                internal uint[] AnaChnlMap;
                internal int ChnlCnt;
                internal INode Data;
                internal int DiagInfoMask;
                internal uint[] DigChnlMap;
                internal int DigInMask;
                internal int DigOutMask;
                internal uint DsNumber;
                internal int GenericFlags;
                internal string HwVer;
                internal uint[] IopChnlMap;
                internal string Name;
                internal IHardwareObject Parent;
                internal RapidProPosition Pos;
                internal uint Serial;
                internal int SlotCnt;
                internal ITopology Topology;
                internal uint VariantVer;
                internal int VirClassId;

                /// <summary>
                /// Only stores the arguments; the struct has no behavior of its own.
                /// </summary>
                internal SCModulePart(string name, uint dsNumber, int slotCnt, int virClassId, int chnlCnt, uint[] anaChnlMap, uint[] digChanlMap, uint[] iopChnlMap, RapidProPosition pos, INode data, IHardwareObject parent, int digInMask, int digOutMask, ITopology topology, string hwVer, uint serial, uint variantVer, int genericFlags, int diagInfoMask)
                {
                    Name = name;
                    DsNumber = dsNumber;
                    SlotCnt = slotCnt;
                    VirClassId = virClassId;
                    ChnlCnt = chnlCnt;
                    AnaChnlMap = anaChnlMap;
                    DigChnlMap = digChanlMap;
                    IopChnlMap = iopChnlMap;
                    DigInMask = digInMask;
                    DigOutMask = digOutMask;
                    Pos = pos;
                    Data = data;
                    Parent = parent;
                    Topology = topology;
                    HwVer = hwVer;
                    Serial = serial;
                    VariantVer = variantVer;
                    GenericFlags = genericFlags;
                    DiagInfoMask = diagInfoMask;
                }
            }

            /// <summary>
            /// The child entries are read from the same buffer and get the same reader, so every
            /// level shares the builder, node creator and entryPath set.
            /// </summary>
            internal EntryPtr(uint[] buffer, int idx, IHardwareObject parent, ITopology topology, List<SCModulePart> stack, InventoryReader reader)
            {
                inventoryReader = reader;
                mB = buffer;
                mEntryIdx = idx;
                this.topology = topology;
                // The name pointer in the class record is a byte offset, so dividing by 4 gives
                // the word where the characters start; the size field gives the number of
                // characters.
                name = getString(classLookup(dsim_system_t.pName) / 4, classLookup(dsim_system_t.NameSize));
                dmData = inventoryReader.nodeCreator.CreateNode(name);

                // Only the root creates the part list; every descendant receives the same list, so
                // parts found under different parents can still be matched.
                if (stack == null)
                {
                    listSCModulePart = new List<SCModulePart>();
                }
                else
                {
                    listSCModulePart = stack;
                }

                // A zero class pointer marks an entry with no object of its own: its children
                // attach straight to the parent.
                if (lookup(dsim_entry_t.pClass) != 0)
                {
                    mObject = createObject(parent);

                    // The system entry becomes the topology passed to all descendants; this must
                    // happen before createSubObjects runs, because rack creation reads
                    // topology.ModulePosition.
                    if ((ID)classLookup(dsim_entry_t.structID) == ID.DSIM_SYSTEM_STRUCT_ID)
                    {
                        this.topology = (ITopology)mObject;
                    }
                }
                else
                {
                    mObject = parent;
                }

                // Entries with no child pointers end the recursion here.
                if (lookup(dsim_entry_t.PtrCnt) != 0)
                {
                    createSubObjects(mObject);
                }
            }

            /// <summary>
            /// Returns the merged module only when this part completes its set, and null otherwise.
            /// For example, with SlotCnt 3 the first part finds 0 matches and the second finds 1,
            /// so both are stored and null is returned; the third finds 2, and 2+1 equals 3, so all
            /// three are combined.
            /// </summary>
            private IHWModule AddAndCombine(SCModulePart part)
            {
                List<SCModulePart> list = listSCModulePart.FindAll(new FindHelper(part).FindSCModulePart);

                // Uses equality rather than greater-or-equal: an extra matching part after a set
                // is complete starts a new set.
                if (list.Count + 1 == part.SlotCnt)
                {
                    foreach (SCModulePart module in list)
                    {
                        listSCModulePart.Remove(module);
                    }

                    // The current part goes last, so the merged module takes its name and position
                    // from the earliest part found.
                    list.Add(part);

                    return Combine(list.ToArray());
                }

                // Parts whose set never completes stay in the list, and no module is created for
                // them.
                listSCModulePart.Add(part);

                return null;
            }

            /// <summary>
            /// Builds one module from all the parts of a multi-slot module. Scalar properties come
            /// from the first part, while channel maps, masks, channel counts and addresses are
            /// kept per part, in the same order as the parts.
            /// </summary>
            private IHWModule Combine(SCModulePart[] scModules)
            {
                SCModulePart part;
                // The struct is filled field by field because it is not built through its
                // constructor; every field read later must be assigned here.
                part.Name = scModules[0].Name;
                part.VirClassId = scModules[0].VirClassId;
                part.Pos = scModules[0].Pos;
                part.Parent = scModules[0].Parent;
                part.AnaChnlMap = new uint[0];
                part.DigChnlMap = new uint[0];
                part.IopChnlMap = new uint[0];
                part.SlotCnt = scModules[0].SlotCnt;
                part.Topology = scModules[0].Topology;
                part.GenericFlags = scModules[0].GenericFlags;
                part.DiagInfoMask = scModules[0].DiagInfoMask;
                // Null lets the first addNodeContents call adopt the first part's node; the later
                // parts are then merged into that same node object.
                part.Data = null;

                uint[][] anaChnlMap = new uint[scModules.Length][];
                uint[][] digChlnMap = new uint[scModules.Length][];
                int[] digInMask = new int[scModules.Length];
                int[] digOutMask = new int[scModules.Length];
                uint[][] iopChnlMap = new uint[scModules.Length][];
                uint[] address = new uint[scModules.Length];
                int[] chnlCnt = new int[scModules.Length];

                for (int i = 0; i < scModules.Length; i++)
                {
                    anaChnlMap[i] = scModules[i].AnaChnlMap;
                    digChlnMap[i] = scModules[i].DigChnlMap;
                    digInMask[i] = scModules[i].DigInMask;
                    digOutMask[i] = scModules[i].DigOutMask;
                    iopChnlMap[i] = scModules[i].IopChnlMap;
                    chnlCnt[i] = scModules[i].ChnlCnt;
                    // Only the first address of each part is kept, giving one address per slot in
                    // the combined position.
                    address[i] = scModules[i].Pos.Address[0];
                    addNodeContents(ref part.Data, scModules[i].Data);
                }

                // Same keys as the single-slot path in CreatePSSCModule, but each array here has
                // one element per part instead of exactly one.
                Dictionary<string, object> parameters = new Dictionary<string, object>(8)
                {
                    { "AnaChnlMap", anaChnlMap},
                    { "DigChnlMap", digChlnMap },
                    { "IopChnlMap", iopChnlMap },
                    { "DigInMask", digInMask },
                    { "ChnlCnt", chnlCnt },
                    { "GenericFlags", scModules[0].GenericFlags },
                    { "DiagInfoMask", scModules[0].DiagInfoMask },
                    { "DigOutMask", digOutMask }
                };

                // Copies the first part's position and swaps in the per-part address list.
                part.Pos = new RapidProPosition(part.Pos.System, part.Pos.Rack, part.Pos.Layer, part.Pos.Board,
                    part.Pos.Slot, address, part.Pos.DSNumber, part.Pos.Variant, part.Pos.BoardType, part.Pos.ModuleType);

                return inventoryReader.builder.CreateHWModule(part.Name, part.Data, part.Pos, parameters);
            }

            /// <summary>
            /// Merges source into target. Values with the same name but different text are joined,
            /// so "12" and "13" become "12, 13"; values missing from target are added; child nodes
            /// with the same name are merged recursively.
            /// </summary>
            private static void addNodeContents(ref INode target, INode source)
            {
                // When target is null, source itself becomes the target and the merge below
                // compares it with itself, which leaves it unchanged.
                if (target == null)
                {
                    target = source;
                }

                foreach (IValue value in source.Values)
                {
                    IValue oldValue;
                    if (target.TryGetValue(value.Name, out oldValue))
                    {
                        // Values are compared as strings, so equal values are not duplicated. The
                        // joined text grows with each part: "1", then "2", then "1" gives "1, 2,
                        // 1".
                        if (value.Value.ToString() != oldValue.Value.ToString())
                        {
                            oldValue.SetValue(oldValue.Value.ToString() + ", " + value.Value.ToString());
                        }
                    }
                    else
                    {
                        target.Add(value);
                    }
                }

                // Child nodes are looked up by name in target and merged with the same rules.
                foreach (INode node in source.Nodes)
                {
                    INode oldNode = target.GetNode(node.Name);
                    addNodeContents(ref oldNode, node);
                }
            }

            private static void AddDmValue(INode data, string dmName, object dmValue)
            {
                data.AddValue(dmName, dmValue);
            }

            private static void AddDmValue(INode data, string dmName, object dmValue, string unit)
            {
                data.AddValue(dmName, dmValue, unit);
            }

            /// <summary>
            /// Writes the global and channel error masks as strings of seven flags per mask byte;
            /// the counts come from the special record, and the bytes are read through the pointers
            /// stored there.
            /// </summary>
            private void AddErrorPatterns(INode data)
            {
                bool[] bitarray = specialArrayPointerLookup(dsim_sc_ps_module_t.pGlobalMask,
                    specialLookup(dsim_sc_ps_module_t.GlobalMaskCnt));
                AddDmValue(data, "GlobalErrorPattern", unpackErrorMask(bitarray));
                bitarray = specialArrayPointerLookup(dsim_sc_ps_module_t.pChnlMask,
                    specialLookup(dsim_sc_ps_module_t.ChnlMaskCnt));

                AddDmValue(data, "ChannelErrorPattern", unpackErrorMask(bitarray));
            }

            /// <summary>
            /// A zero version means no version is present, so no value is added at all.
            /// </summary>
            private static void AddVersionToDm(INode data, string dmName, int version)
            {
                if(version != 0)
                {
                    data.AddValue(dmName, new torneTecVersion(version).ToString());
                }
            }

            /// <summary>
            /// Joins the inner arrays with ';', and each inner array is joined with ','; for
            /// example, {{1,2},{3}} gives "1,2;3". An empty inner array still adds its separator,
            /// so {{1},{}} gives "1;".
            /// </summary>
            private static string ConvertArrayTo(uint[][] array)
            {
                if (array == null || array.Length == 0)
                {
                    return "";
                }
                
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < array.Length; i++)
                {
                    builder.Append(ConvertArrayTo(array[i]));
                    builder.Append(';');
                }
                // Removes the trailing separator; the check above guarantees at least one was
                // written.
                builder.Remove(builder.Length - 1, 1);
                
                return builder.ToString();
            }

            /// <summary>
            /// Null and empty input both give an empty string.
            /// </summary>
            private static string ConvertArrayTo(uint[] array)
            {
                if (array == null || array.Length == 0)
                {
                    return "";
                }
                
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < array.Length; i++)
                {
                    builder.Append(array[i]);
                    builder.Append(',');
                }
                builder.Remove(builder.Length - 1, 1);
                
                return builder.ToString();
            }

            /// <summary>
            /// Copies every field of the position and replaces only the module-type string.
            /// </summary>
            private static RapidProPosition CopyModulePosition(RapidProPosition pos, string s)
            {
                return new RapidProPosition(pos.System, pos.Rack, pos.Layer, pos.Board, pos.Slot, pos.Address, pos.DSNumber, pos.Variant, pos.BoardType, s);
            }

            /// <summary>
            /// Builds a board object with its general and version values and its digital and analog
            /// pin routing tables.
            /// </summary>
            private IHardwareObject CreateBoard(IHardwareObject parent)
            {
                INode data = inventoryReader.nodeCreator.CreateNode("General");
                dmData.Add(data);

                // The board's layer field fills different parts of the position, depending on the
                // parent's layer; see below.
                uint boardLayer = (uint) classLookup(dsim_board_t.Layer);

                uint dsNumber = (uint)classLookup(dsim_board_t.DsNumber);

                AddDmValue(data, "UnitType", name);
                AddDmValue(data, "Layer", classLookup(dsim_board_t.Layer).ToString(CultureInfo.InvariantCulture));
                AddDmValue(data, "DSNumber", String.Format("DS{0}", dsNumber));
                AddDmValue(data, "Serial", classLookup(dsim_board_t.SerialNo).ToString(CultureInfo.InvariantCulture));
                AddDmValue(data, "#SC Slots", classLookup(dsim_board_t.ScSlotCnt).ToString(CultureInfo.InvariantCulture));
                AddDmValue(data, "#PS Slots", classLookup(dsim_board_t.PsSlotCnt).ToString(CultureInfo.InvariantCulture));
                AddDmValue(data, "#COM Slots", classLookup(dsim_board_t.ComSlotCnt).ToString(CultureInfo.InvariantCulture));
                AddDmValue(data, "#MC Slots", classLookup(dsim_board_t.McSlotCnt).ToString(CultureInfo.InvariantCulture));

                INode version = inventoryReader.nodeCreator.CreateNode("Version");
                dmData.Add(version);

                AddVersionToDm(version, "HWVer", classLookup(dsim_board_t.HWVer));
                AddVersionToDm(version, "SWVer", classLookup(dsim_board_t.ConfigMCVer));
                AddVersionToDm(version, "BfwVer", classLookup(dsim_board_t.ConfigMCBfwVer));
                AddVersionToDm(version, "PICVer", classLookup(dsim_board_t.ConfigMCApplVer));

                // Pin counts per slot, used to cut the flat routing byte lists into one row per
                // slot.
                int rinCnt = classLookup(dsim_board_t.DigRoutPinCnt);
                int routCnt = classLookup(dsim_board_t.AnaRoutPinCnt);

                // The routing sizes are given in bytes, and each byte of the packed words becomes
                // one element.
                uint[] digitalRout = arrayByteLookup(dsim_board_t.pDigRout, classLookup(dsim_board_t.DigRoutSize), true);
                uint[] analogRout = arrayByteLookup(dsim_board_t.pAnaRout, classLookup(dsim_board_t.AnaRoutSize), true);

                uint[][] digitRouting;
                // With a pin count of 4 and 12 routing bytes, this gives 3 rows of 4.
                CreateSlotSignalArray(rinCnt, digitalRout, out digitRouting);
                uint[][] anaRouting;
                CreateSlotSignalArray(routCnt, analogRout, out anaRouting);

                ModulePosition pos;

                // Under a parent with layer 0, the board's layer fills the layer field and the
                // board field is 1. Otherwise the parent's layer is kept and the board's layer
                // value fills the board field. For example, parent layer 0 and board layer 2 give
                // layer 2, board 1, while parent layer 2 and board layer 3 give layer 2, board 3.
                if (parent.ModulePosition.Layer == 0)
                {
                    pos = new RapidProPosition(parent.ModulePosition.System, parent.ModulePosition.Rack, boardLayer, 1u, 0u, new uint[1], dsNumber, 0u, specialLookup(dsim_entry_t.structID), "Board");
                }
                else
                {
                    pos = new RapidProPosition(parent.ModulePosition.System, parent.ModulePosition.Rack, parent.ModulePosition.Layer, boardLayer, 0u, new uint[1], dsNumber, 0u, specialLookup(dsim_entry_t.structID), "Board");
                }

                // Must run after the "Version" node is added above, because it finds that node by
                // name.
                ReadSpecificBoardInformation();

                Dictionary<string, object> parameters = new Dictionary<string, object>(2)
                {
                    { "AnalogRouting", anaRouting },
                    { "DigitalRouting", digitRouting }
                };

                // dmData now holds the "General" and "Version" nodes filled above.
                return inventoryReader.builder.CreateBoard(name, pos, dmData, parameters);
            }

            /// <summary>
            /// Adds the extra version values that only one board subtype carries; its special
            /// record's struct ID picks it.
            /// </summary>
            private void ReadSpecificBoardInformation()
            {
                INode version = dmData.GetNode("Version");

                if ((ID)specialLookup(dsim_entry_t.structID) == ID.DSIM_RPCU_BOARD_STRUCT_ID)
                {
                    AddVersionToDm(version, "IoPlFwVer", specialLookup(dsim_rpcu_board_t.IoPlFwVer));
                    AddVersionToDm(version, "IoPlHwVer", specialLookup(dsim_rpcu_board_t.IoPlHwVer));
                }
            }

            /// <summary>
            /// Fills the microcontroller values into the "Info" and "Version" nodes that
            /// CreateModule added before it got here.
            /// </summary>
            private IHardwareObject CreateMCModule(IHardwareObject parent, RapidProPosition pos)
            {
                INode data = dmData.GetNode("Info");
                AddDmValue(data, "ModuleType", "MC");

                pos = CopyModulePosition(pos, "MC");

                // The clock rate is stored in Hz; for example, 66000000 becomes "66" with unit
                // MHz.
                AddDmValue(data, "Clock rate", (specialLookup(dsim_mc_module_t.ClockRate) / OneMillion).ToString(CultureInfo.InvariantCulture), "MHz");
                AddDmValue(data, "MCType", "MPC" + specialLookup(dsim_mc_module_t.MCType).ToString(CultureInfo.InvariantCulture));
                // Sizes are stored in bytes and divided by 1048576; for example, 33554432 becomes
                // "32" with unit MByte.
                AddDmValue(data, "RamMemSize", (specialLookup(dsim_mc_module_t.RamMemSize) / OneMByte).ToString(CultureInfo.InvariantCulture), "MByte");
                AddDmValue(data, "FlashMemSize", (specialLookup(dsim_mc_module_t.FlashMemSize) / OneMByte).ToString(CultureInfo.InvariantCulture), "MByte");
                // Only the first word of the application type field is read.
                AddDmValue(data, "AppType", getAppType(specialArrayLookup(dsim_mc_module_t.ApplType, 1)));
                AddDmValue(data, "TrxSlotCount", specialLookup(dsim_mc_module_t.TrxSlotCnt).ToString());

                INode version = dmData.GetNode("Version");

                AddVersionToDm(version, "MCBfWVer", specialLookup(dsim_mc_module_t.BfwVer));
                AddVersionToDm(version, "ApplVer", specialLookup(dsim_mc_module_t.ApplVer));
                AddVersionToDm(version, "IOPLHWVer", specialLookup(dsim_mc_module_t.IoPLHwVer));
                AddVersionToDm(version, "IoPLVer", specialLookup(dsim_mc_module_t.IoPLVer));
                AddVersionToDm(version, "SysPlVer", specialLookup(dsim_mc_module_t.SysPLVer));
                AddVersionToDm(version, "ChipMaskRev", specialLookup(dsim_mc_module_t.ChipMaskRev));

                return inventoryReader.builder.CreateIONode(name, pos, dmData);
            }

            /// <summary>
            /// Handles every module entry. Common fields are read first, then the special record's
            /// struct ID picks the subtype, which chooses the builder method and module-type label.
            /// Unknown subtypes give null.
            /// </summary>
            private IHardwareObject CreateModule(IHardwareObject parent)
            {
                torneTecVersion structVersion = new torneTecVersion(classLookup(dsim_module_t.structVer));
                uint address = 0;
                // The address field exists only from structure version 0.2 on, and generic flags
                // only from 0.3 on; older records keep 0 for each.
                if (structVersion >= new torneTecVersion(new Version(0, 2)))
                {
                    address = (uint) classLookup(dsim_module_t.Address);
                }

                int genericFlags = 0;
                if (structVersion >= new torneTecVersion(new Version(0, 3)))
                {
                    genericFlags = classLookup(dsim_module_t.GenericFlags);
                }

                INode data = inventoryReader.nodeCreator.CreateNode("Info");
                dmData.Add(data);
                AddDmValue(data, "Name", name);

                INode version = inventoryReader.nodeCreator.CreateNode("Version");
                dmData.Add(version);

                // Layer goes on the top-level node of the entry, not under "Info".
                AddDmValue(dmData, "Layer", parent.ModulePosition.Layer);

                uint dsNumber;
                int slot;
                uint serial;
                string hwVer;
                uint variantVer;

                // Must follow the creation of "Info" and "Version", because GetModuleInfos looks
                // both nodes up by name.
                GetModuleInfos(out dsNumber, out slot, out variantVer, out hwVer, out serial);

                // Slot comes from the module record, and the single address element is 0 for
                // records older than version 0.2. The module-type string stays null until a
                // subtype sets it, and the parent's position must be of this position type for the
                // cast to work.
                RapidProPosition pos = new RapidProPosition(parent.ModulePosition.System, parent.ModulePosition.Rack, parent.ModulePosition.Layer, parent.ModulePosition.Board, (uint)classLookup(dsim_module_t.Slot), new uint[] { address }, dsNumber, variantVer, ((RapidProPosition)parent.ModulePosition).BoardType, null);

                // The class record's struct ID has already said "module"; the special record's
                // struct ID gives the exact kind.
                switch ((DsimTypes.ID) specialLookup(dsim_entry_t.structID))
                {
                    case DsimTypes.ID.DSIM_SC_PS_MODULE_STRUCT_ID:
                        return CreatePSSCModule(parent, genericFlags, variantVer, hwVer, serial, dsNumber, pos);
                    case DsimTypes.ID.DSIM_MC_MODULE_STRUCT_ID:
                        return CreateMCModule(parent, pos);
                    case DsimTypes.ID.DSIM_CON_MODULE_STRUCT_ID:
                        AddDmValue(data, "ModuleType", "CON");
                        pos = CopyModulePosition(pos, "CON");
                        return inventoryReader.builder.CreateConnector(name, pos, dmData);
                    case DsimTypes.ID.DSIM_COM_MODULE_STRUCT_ID:
                        pos = CopyModulePosition(pos, "COM");
                        AddDmValue(data, "ModuleType", "COM");
                        return inventoryReader.builder.CreateHardwareObject(name, pos, dmData);
                    case DsimTypes.ID.DSIM_SUP_MODULE_STRUCT_ID:
                        AddDmValue(data, "ModuleType", "SUP");
                        pos = CopyModulePosition(pos, "SUP");
                        return inventoryReader.builder.CreateHardwareObject(name, pos, dmData);
                    // Unknown module kinds create no object, so their child entries get a null
                    // parent.
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Builds a signal-conditioning or power-supply module. Single-slot modules are created
            /// at once; parts of multi-slot modules go through AddAndCombine and may give null.
            /// </summary>
            private IHardwareObject CreatePSSCModule(
                IHardwareObject parent,
                int genericFlags,
                uint variantVer,
                string hwVer,
                uint serial,
                uint dsNumber,
                RapidProPosition pos)
            {
                torneTecVersion structVersion = new torneTecVersion(
                    classLookup(dsim_sc_ps_module_t.structVer));

                int slotCnt = specialLookup(dsim_sc_ps_module_t.SlotCnt);
                int virClassId = classLookup(dsim_sc_ps_module_t.VirClassID);

                int chnlCnt = specialLookup(dsim_sc_ps_module_t.ChnlCntSlot);
                int analogPinCnt = specialLookup(dsim_sc_ps_module_t.AnaPinCnt);

                int digInMask = specialLookup(dsim_sc_ps_module_t.DigInMask);
                int digOutMask = specialLookup(dsim_sc_ps_module_t.DigOutMask);

                int diagInfoMask = specialLookup(dsim_sc_ps_module_t.DiagInfoMask);

                if (slotCnt == 1)
                {
                    int chnlCntModule = specialLookup(dsim_sc_ps_module_t.ChnlCnt);
                }

                uint[] anaChnlMap = null;
                uint[] digChnlMap = null;
                uint[] iopChnlMap = null;

                // Channel maps exist only from structure version 0.2 on; for older records, all
                // three maps stay null.
                if (structVersion >= new torneTecVersion(new Version(0, 2)))
                {
                    anaChnlMap = specialArrayLookup(
                        dsim_sc_ps_module_t.AnaChnlMap, analogPinCnt);
                    // The digital map is always read as 8 words and the I/O map as 9 words,
                    // whatever the channel count.
                    digChnlMap = specialArrayLookup(
                        dsim_sc_ps_module_t.DigChnlMap, 8);
                    iopChnlMap = specialArrayLookup(
                        dsim_sc_ps_module_t.IopChnlMap, 9);
                }

                // Error patterns go on the entry's top-level node, not under "Info".
                AddErrorPatterns(dmData);
                INode data = dmData.GetNode("Info");

                AddDmValue(data, "#Channels", chnlCnt.ToString(CultureInfo.InvariantCulture));

                // A class ID that is neither PS nor SC leaves the module type null and adds no
                // ModuleType value.
                if ((ID)virClassId == ID.DSIM_MODULE_PS_VIR_CLASS_ID)
                {
                    pos = CopyModulePosition(pos, "PS");
                    AddDmValue(data, "ModuleType", "PS");
                }
                else if ((ID)virClassId == ID.DSIM_MODULE_SC_VIR_CLASS_ID)
                {
                    pos = CopyModulePosition(pos, "SC");
                    AddDmValue(data, "ModuleType", "SC");
                }

                // Each array is wrapped as a one-part list, so it matches the per-part layout that
                // Combine produces for multi-slot modules.
                Dictionary<string, object> parameters = new Dictionary<string, object>(8)
                {
                    { "AnaChnlMap" ,new uint[][]{ anaChnlMap }},
                    { "DigChnlMap" ,new uint[][]{ digChnlMap }},
                    { "IopChnlMap" ,new uint[][]{ iopChnlMap }},
                    { "DigInMask",    new uint[] { (uint)digInMask }},
                    { "ChnlCnt",      new uint[] { (uint)chnlCnt }},
                    { "GenericFlags", genericFlags},
                    { "DiagInfoMask", diagInfoMask},
                    { "DigOutMask",   new uint[] { (uint)digOutMask }}
                };

                // A single-slot module needs no matching, so the parameters built above are used
                // directly.
                if (slotCnt == 1)
                {
                    return inventoryReader.builder.CreateHWModule(name, dmData, pos, parameters);
                }

                // For multi-slot parts, the parameters dictionary above is not used; Combine
                // builds its own from the stored parts.
                SCModulePart part = new SCModulePart(
                    name,
                    dsNumber,
                    slotCnt,
                    virClassId,
                    chnlCnt,
                    anaChnlMap,
                    digChnlMap,
                    iopChnlMap,
                    pos,
                    dmData,
                    parent,
                    digInMask,
                    digOutMask,
                    topology,
                    hwVer,
                    serial,
                    variantVer,
                    genericFlags,
                    diagInfoMask);

                // Returns null until the last part of the set arrives, so the entries for earlier
                // parts produce no object.
                return AddAndCombine(part);
            }

            /// <summary>
            /// Cuts a flat list into rows of pinCount values, one row per slot. Values left over
            /// after the last full row are dropped: 10 values with pinCount 4 give 2 rows. pinCount
            /// must be non-zero.
            /// </summary>
            private static void CreateSlotSignalArray(int pinCount, uint[] rout, out uint[][] routing)
            {
                // Integer division sets the row count, so a partial final row is never made.
                routing = new uint[rout.Length / pinCount][];

                for (int i = 0; i < routing.Length; i++)
                {
                    routing[i] = new uint[pinCount];
                    Array.Copy(rout, i * pinCount, routing[i], 0, pinCount);
                }
            }

            /// <summary>
            /// Creates the data nodes and reads the common submodule fields; CreateTrxSubModule
            /// then builds the object.
            /// </summary>
            private IHardwareObject CreateSubModule(IHardwareObject parent, ID type)
            {
                INode data = inventoryReader.nodeCreator.CreateNode("Info");
                dmData.Add(data);
                INode version = inventoryReader.nodeCreator.CreateNode("Version");
                dmData.Add(version);

                torneTecVersion structVersion = new torneTecVersion(
                    classLookup(dsim_submodule_t.structVer));

                uint subModAddress = 0;
                // Both the address and the generic flags depend on structure version 0.3; they are
                // read through the module-record field offsets.
                if (structVersion >= new torneTecVersion(new Version(0, 3)))
                {
                    subModAddress = (uint) classLookup(dsim_module_t.Address);
                }

                int subGenericFlags = 0;
                if (structVersion >= new torneTecVersion(new Version(0, 3)))
                {
                    subGenericFlags = classLookup(dsim_module_t.GenericFlags);
                }

                uint dsNumber;
                int slot;
                uint serial;
                string hwVer;
                uint variantVer;

                // Must follow the creation of "Info" and "Version", because GetSubModuleInfos
                // looks them up by name.
                GetSubModuleInfos(out dsNumber, out slot, out variantVer, out hwVer, out serial);

                return CreateTrxSubModule(parent, type, dsNumber, slot, variantVer, subModAddress, subGenericFlags);
            }

            /// <summary>
            /// Builds a transceiver submodule when the special record says so, and a plain hardware
            /// object otherwise.
            /// </summary>
            private IHardwareObject CreateTrxSubModule(
                IHardwareObject parent,
                ID type,
                uint dsNumber,
                int slot,
                uint variantVer,
                uint subModAddress,
                int subGenericFlags)
            {
                INode data = dmData.GetNode("Info");
                AddDmValue(data, "ModuleType", "TRX");

                AddDmValue(data, "Name", name);

                // The TRX ModuleType and Name values are written before this check, so the generic
                // object below carries them too.
                if ((ID)specialLookup(dsim_entry_t.structID) == ID.DSIM_TRX_SUBMODULE_STRUCT_ID)
                {
                    int baudRateMin = specialLookup(dsim_trx_submodule_t.BaudRateMin);
                    AddDmValue(data, "Baudrate Min", baudRateMin.ToString(CultureInfo.InvariantCulture), "bit/s");

                    int baudRateMax = specialLookup(dsim_trx_submodule_t.BaudRateMax);
                    AddDmValue(data, "Baudrate Max", baudRateMax.ToString(CultureInfo.InvariantCulture), "bit/s");

                    // The raw mask is shown by enum name; bits without a name appear as a number.
                    TrxModes modeMask = (TrxModes)specialLookup(dsim_trx_submodule_t.ModeMask);
                    AddDmValue(data, "Mode Mask", modeMask.ToString());

                    TrxType trxType = (TrxType)specialLookup(dsim_trx_submodule_t.TrxType);
                    AddDmValue(data, "Trx Type", trxType.ToString());

                    AddDmValue(dmData, "Layer", parent.ModulePosition.Layer);

                    return inventoryReader.builder.CreateHWModule(name, dmData, new RapidProPosition(
                        parent.ModulePosition.System,
                        parent.ModulePosition.Rack,
                        parent.ModulePosition.Layer,
                        parent.ModulePosition.Board,
                        (uint)slot,
                        new uint[] { subModAddress },
                        dsNumber,
                        variantVer,
                        ((RapidProPosition)parent.ModulePosition).BoardType, "TRX"));
                }

                // The generic object gets variant 0 and no module-type string.
                return inventoryReader.builder.CreateHardwareObject(name,
                    new RapidProPosition(
                        parent.ModulePosition.System,
                        parent.ModulePosition.Rack,
                        parent.ModulePosition.Layer,
                        parent.ModulePosition.Board,
                        (uint)slot,
                        new uint[] { subModAddress },
                        dsNumber,
                        0u,
                        ((RapidProPosition)parent.ModulePosition).BoardType, null),
                        dmData);
            }

            /// <summary>
            /// Reads identity and version fields from the module record into the out parameters and
            /// also records them under "Info" and "Version".
            /// </summary>
            private void GetModuleInfos(out uint dsNumber, out int slot, out uint variantVer, out string hwVer, out uint serial)
            {
                INode data = dmData.GetNode("Info");

                dsNumber = (uint)classLookup(dsim_module_t.DsNumber);

                AddDmValue(data, "DSNumber", String.Format("DS{0}", dsNumber));
                slot = classLookup(dsim_module_t.Slot);

                AddDmValue(data, "Slot", slot.ToString(CultureInfo.InvariantCulture));
                serial = (uint) classLookup(dsim_module_t.SerialNo);

                AddDmValue(data, "Serial", serial.ToString(CultureInfo.InvariantCulture));
                variantVer = (uint)classLookup(dsim_module_t.VariantVer);

                // Only the low byte of the variant is shown; for example, 0x0203 is displayed as
                // "3", while the full value is still returned.
                AddDmValue(data, "VariantVer", (variantVer & 0xFF).ToString());
                INode version = dmData.GetNode("Version");

                // Hardware and software versions are recorded even when zero, while the two
                // versions below go through AddVersionToDm and are skipped when zero.
                hwVer = new torneTecVersion(classLookup(dsim_module_t.HWVer)).ToString();
                AddDmValue(version, "HWVer", hwVer);
                string swVer = new torneTecVersion(classLookup(dsim_module_t.SWVer)).ToString();
                AddDmValue(version, "SWVer", swVer);

                // AddVersionToDm skips these two versions when the field is zero.
                AddVersionToDm(version, "PLVer", classLookup(dsim_module_t.PLVer));
                AddVersionToDm(version, "BfWVer", classLookup(dsim_module_t.BFWVer));
            }

            /// <summary>
            /// Same as GetModuleInfos, but most fields come from submodule-record offsets. The DS
            /// number is still read at the module-record offset.
            /// </summary>
            private void GetSubModuleInfos(out uint dsNumber, out int slot, out uint variantVer, out string hwVer, out uint serial)
            {
                INode data = dmData.GetNode("Info");
                INode version = dmData.GetNode("Version");

                dsNumber = (uint)classLookup(dsim_module_t.DsNumber);

                AddDmValue(data, "DSNumber", String.Format("DS{0}", dsNumber));
                slot = classLookup(dsim_submodule_t.Slot);

                AddDmValue(data, "Slot", slot.ToString(CultureInfo.InvariantCulture));
                serial = (uint) classLookup(dsim_submodule_t.SerialNo);

                AddDmValue(data, "Serial", serial.ToString(CultureInfo.InvariantCulture));

                hwVer = new torneTecVersion(classLookup(dsim_submodule_t.HWVer)).ToString();
                AddDmValue(version, "HWVer", hwVer);
                string swVer = new torneTecVersion(classLookup(dsim_submodule_t.SWVer)).ToString();
                AddDmValue(version, "SWVer", swVer);
                AddVersionToDm(version, "PLVer", classLookup(dsim_submodule_t.PLVer));
                AddVersionToDm(version, "BfWVer", classLookup(dsim_submodule_t.BFWVer));

                variantVer = (uint)classLookup(dsim_submodule_t.VariantVer);
                AddDmValue(data, "VariantVer", (variantVer & 0xFF).ToString(CultureInfo.InvariantCulture));
            }

            /// <summary>
            /// Picks the object kind from the class record's struct ID. The system and rack entries
            /// build their own positions, while boards, modules and submodules derive theirs from
            /// the parent. Any other ID gives null.
            /// </summary>
            private IHardwareObject createObject(IHardwareObject parent)
            {
                // This is the class record's struct ID; board and module code later reads the
                // special record's struct ID to choose a subtype.
                ID type = (ID)classLookup(dsim_entry_t.structID);
                switch (type)
                {
                    case DsimTypes.ID.DSIM_SYSTEM_STRUCT_ID:
                        // The system position uses system number 1 and zero for every other field.
                        return inventoryReader.builder.CreateTopology(name,
                            new RapidProPosition(1u, 0u, 0u, 0u, 0u, null, 0u, 0u, 0, "System"));
                    case DsimTypes.ID.DSIM_RACK_STRUCT_ID:
                        INode data = inventoryReader.nodeCreator.CreateNode("General");
                        dmData.Add(data);

                        AddDmValue(data, "ConfigID", classLookup(dsim_rack_t.ConfigID));
                        // Only the low 16 bits of the routing ID are kept; for example, 0x00120034
                        // is recorded as 52.
                        AddDmValue(data, "RoutingID", classLookup(dsim_rack_t.RoutingID) & 0xFFFF);

                        // The topology must already be set by a system entry above the rack; the
                        // rack takes the topology's system number and uses rack 1.
                        return inventoryReader.builder.CreateRack(
                            name,
                            new RapidProPosition(
                                topology.ModulePosition.System,
                                1u, 0u, 0u, 0u, null, 0u, 0u, 0, "Rack"),
                            dmData);
                    case DsimTypes.ID.DSIM_BOARD_STRUCT_ID:
                        return CreateBoard(parent);
                    case DsimTypes.ID.DSIM_MODULE_STRUCT_ID:
                        return CreateModule(parent);
                    case DsimTypes.ID.DSIM_SUBMODULE_STRUCT_ID:
                        return CreateSubModule(parent, type);
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Builds every child entry listed in this entry's pointer table, passing o as the
            /// parent and sharing the topology and pending-part list.
            /// </summary>
            private void createSubObjects(IHardwareObject o)
            {
                int cnt = lookup(dsim_entry_t.PtrCnt);

                // Adding an index that is already on the current path means a child pointer leads
                // back to an ancestor.
                if (!inventoryReader.entryPath.Add(mEntryIdx))
                {
                    throw new InvalidDataException("Inventory entries reference each other in a cycle.");
                }

                try
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        // The table and its elements hold byte offsets; each is divided by 4 to
                        // get word indices. For example, pPtr 40 starts the table at word 10, and
                        // if that word holds 128, the child entry begins at word 32.
                        int idx = (int)mB[lookup(dsim_entry_t.pPtr) / 4 + i] / 4;

                        // The child does all its work in its constructor, and its object is not
                        // kept here.
                        new EntryPtr(mB, idx, o, topology, listSCModulePart, inventoryReader);
                    }
                }
                finally
                {
                    // The index is removed even when a child throws, so the set matches the
                    // recursion path again.
                    inventoryReader.entryPath.Remove(mEntryIdx);
                }
            }

            /// <summary>
            /// Start and count are in words; long arithmetic keeps start plus count from wrapping.
            /// </summary>
            private void checkRange(long start, long count)
            {
                if (start < 0 || count < 0 || start + count > mB.Length)
                {
                    throw new InvalidDataException("Inventory data exceeds the buffer.");
                }
            }

            /// <summary>
            /// Writes the flags as "1" and "0" separated by spaces; for example, true, false, true
            /// gives "1 0 1". An empty array gives "0".
            /// </summary>
            private static string unpackErrorMask(bool[] bitarray)
            {
                if (bitarray.Length == 0)
                {
                    return "0";
                }

                StringBuilder stringBuilder = new StringBuilder();
                bool mask = false;

                foreach (bool bit in bitarray)
                {
                    if (mask)
                    {
                        stringBuilder.Append(" ");
                    }
                    else
                    {
                        mask = true;
                    }

                    if (bit)
                    {
                        stringBuilder.Append("1");
                    }
                    else
                    {
                        stringBuilder.Append("0");
                    }
                }

                return stringBuilder.ToString();
            }

            internal IHardwareObject Object
            {
                get { return mObject; }
            }

            /// <summary>
            /// Reads size bytes from the byte pointer at a class-record field, unpacking each word
            /// most significant byte first. Every caller here passes sizeInBytes true.
            /// </summary>
            internal uint[] arrayByteLookup<T>(T offset, int size, bool sizeInBytes) where T : IConvertible
            {
                // The class field holds a byte offset, and dividing by 4 gives a word index.
                uint realOffset = (uint)classLookup(offset) / 4;
                checkRange(realOffset, sizeInBytes ? size / 4 : size);
                uint[] result = new uint[size];

                // With a byte size that is not a multiple of 4, the extra result elements stay 0;
                // size 6 reads one word and leaves elements 4 and 5 at 0.
                if (sizeInBytes)
                {
                    size = size / 4;
                }

                for (int i = 0; i < size; i++)
                {
                    uint x = mB[realOffset + i];
                    // A word of 0x01020304 becomes the bytes 1, 2, 3 and 4, in that order.
                    result[i * 4] = (x & 0xFF000000) >> 24;
                    result[i * 4 + 1] = (x & 0xFF0000) >> 16;
                    result[i * 4 + 2] = (x & 0xFF00) >> 8;
                    result[i * 4 + 3] = (x & 0xFF);
                }

                return result;
            }

            /// <summary>
            /// The entry's pClass word is a byte offset to the class record; field offsets inside
            /// that record are counted in words.
            /// </summary>
            internal int classLookup<T>(T offset) where T : IConvertible
            {
                uint realOffset = Convert.ToUInt32(offset, CultureInfo.InvariantCulture);
                return (int)mB[lookup(dsim_entry_t.pClass) / 4 + realOffset];
            }

            /// <summary>
            /// Maps the first word of the application type to a label; values other than the two
            /// listed give an empty string.
            /// </summary>
            internal string getAppType(uint[] appType)
            {
                switch (appType[0])
                {
                    case 1768390757:
                        return ("ECP");
                    case 2187821157:
                        return ("PSSC");
                }
                return ("");
            }

            /// <summary>
            /// Reads length characters starting at a word offset, taking bytes most significant
            /// first; each byte becomes one char, so byte values map straight to char codes 0–255.
            /// </summary>
            internal string getString(int offset, int length)
            {
                StringBuilder result = new StringBuilder();

                for (int i = 0; i < length; i++)
                {
                    // For i = 0 the mask is 0xFF000000 with a shift of 24; for i = 3 the mask is
                    // 0xFF with a shift of 0.
                    uint
                        val = mB[offset + i / 4],
                        mask = (uint)(0xFF << (3 - (i % 4)) * 8);
                    int rshift = (3 - (i % 4)) * 8;

                    char c = (char)((val & mask) >> rshift);

                    result = result.Append(c);
                }
                return result.ToString();
            }

            /// <summary>
            /// Entry fields are words counted from the entry's own index, unlike the class and
            /// special lookups, which follow pointers.
            /// </summary>
            internal int lookup<T>(T offset) where T : IConvertible
            {
                uint realOffset = Convert.ToUInt32(offset, CultureInfo.InvariantCulture);
                return (int)mB[mEntryIdx + realOffset];
            }

            /// <summary>
            /// Reads size consecutive words at a word offset inside the special record.
            /// </summary>
            internal uint[] specialArrayLookup<T>(T offset, int size) where T : IConvertible
            {
                uint realOffset = Convert.ToUInt32(offset, CultureInfo.InvariantCulture);
                // The special record is found through the pSpecial byte pointer in the class
                // record.
                checkRange(classLookup(dsim_system_t.pSpecial) / 4 + (long)realOffset, size);
                uint[] result = new uint[size];

                for (int i = 0; i < size; i++)
                {
                    result[i] = mB[classLookup(dsim_system_t.pSpecial) / 4 + realOffset + i];
                }

                return result;
            }

            /// <summary>
            /// Reads count mask bytes, packed four to a word, from the byte pointer stored at a
            /// special-record field, and expands the low 7 bits of each byte into seven flags.
            /// </summary>
            internal bool[] specialArrayPointerLookup<T>(T offset, int count) where T : IConvertible
            {
                // count bytes cover (count + 3) / 4 words; for example, 5 bytes need 2 words.
                checkRange(specialLookup(offset) / 4, ((long)count + 3) / 4);
                bool[] result = new bool[count * 7];

                for (int i = 0; i < count; i++)
                {
                    uint temp = mB[specialLookup(offset) / 4 + i / 4];
                    int rshift = 3 - i % 4;
                    // Byte i is taken from the most significant end of its word: with count 2 and
                    // a first word of 0x05030000, byte 0 is 0x05 and byte 1 is 0x03.
                    byte pointers = (byte)((temp & (0xFF << (rshift * 8))) >> (rshift * 8));

                    // Bit j of byte i sets flag i*7+j, and bit 7 is ignored. In the example above,
                    // 0x05 sets flags 0 and 2, and 0x03 sets flags 7 and 8.
                    for (int j = 0; j < 7; j++)
                    {
                        if ((pointers & (1 << j)) != 0)
                        {
                            result[i * 7 + j] = true;
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// Reads one word of the special record, which is found through the pSpecial byte
            /// pointer in the class record.
            /// </summary>
            internal int specialLookup<T>(T offset) where T : IConvertible
            {
                uint realOffset = Convert.ToUInt32(offset, CultureInfo.InvariantCulture);
                return (int)mB[classLookup(dsim_system_t.pSpecial) / 4 + realOffset];
            }
        }
    }
}
