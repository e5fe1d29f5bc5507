/*
 * Builds a column-formatted text file from the hardware topology and ends it with a CRC-32
 * computed over the text before it. ExportFile checks the file name, takes the first rack of the
 * topology and fills three row lists in order: a module info area with a header plus one block per
 * board, an I/O routing area with one data row per pin (routed, not routed or dummy filler) and a
 * diagnosis area keyed by module name. In routed-only mode it walks the configured modules and
 * uses only used channels. In complete mode it walks the whole tree recursively and uses every
 * channel. The writer methods render each row as padded columns and copy every written character
 * into a byte buffer; once the file is closed, the checksum of that buffer is appended. The
 * constructor must resolve the topology and configuration first, because the routing-row builders
 * read them.
 */
namespace torneTec.HostCoreServer.CoreFileExport
{
    #region Using Directives

    using torneTec.Common.MessageHandler.MessageWrapper;
    using torneTec.HostCoreServer.HWSystem;
    using torneTec.HostCoreServer.SystemConfiguration;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    #endregion

    /// <summary>
    /// This class is used to export the HWT file.
    /// </summary>
    public class HwtFileExport : ICoreFileExport
    {

        #region Fields

        /// <summary>
        /// Column count of a module info row; WriteCommentRow also uses this count to pick
        /// moduleInfoFormatList, so any comment row with exactly five elements is padded with the
        /// module widths.
        /// </summary>
        private static int noEntriesModInfo = 5;

        /// <summary>
        /// Column count of a routed I/O row and of the I/O heading row; it matches the twelve
        /// RoutedSigIndex positions.
        /// </summary>
        private static int noEntriesRoutedSignal = 12;

        /// <summary>
        /// Column count of not routed and dummy rows, which fill only the first nine of the routed
        /// columns and leave out the signal, label and unit columns.
        /// </summary>
        private static int noEntriesNotRoutedSignal = 9;

        internal MessageWrapper mW;

        /// <summary>
        /// Iterated in routed-only mode, where every item is cast to IModuleBlock, so it must hold
        /// only module blocks.
        /// </summary>
        private IHWConfigCollection config;

        // stores flag, which indicates the the 'complete'-option is active for export
        private bool isCompleteConf;

        /// <summary>
        /// ExportFile returns false while this is null; the row builders use it to look up boards
        /// and routed CN signals.
        /// </summary>
        private ITopology topo;

        /// <summary>
        /// In complete mode, the first tree root of this component is walked recursively.
        /// </summary>
        private ISystemConfigurationComponent hwTopoRoot;

        /// <summary>
        /// Set once in the constructor; an empty file name makes ExportFile return false when it is
        /// set.
        /// </summary>
        private bool isSingleUnit;

        // format for the data to be saved; 
        // helps to adjust the columns in the saved file in a neat way; see the idxInfo1 etc. vars.
        private static int[] dataFormatList =
                new int[] { 4, 8, 16, 15, 10, 15, 11, 8, 32, 32, 24 };

        // format for saving the mod info section
        private static int[] moduleInfoFormatList =
                new int[] { 7, 14, 20, 13 };

        /// <summary>
        /// The invariant number format keeps the digits in the output independent of the current
        /// culture, which matters because the checksum covers this text.
        /// </summary>
        private static NumberFormatInfo format = CultureInfo.InvariantCulture.NumberFormat;

        #endregion

        #region Classes

        /// <summary>
        /// Column positions of a routed row, in the same order as the headings built in
        /// InitSignalArea, from Type to MC Unit, Ch.
        /// </summary>
        private enum RoutedSigIndex
        {
            PinType = 0,
            ConnSigDesc = 1,
            SigType = 2,
            LayerType = 3,
            LayerNo = 4,
            SerialNo = 5,
            SlotNo = 6,
            ModCh = 7,
            ModType = 8,
            SignalName = 9,
            ChanName = 10,
            MCUnit = 11
        }

        /// <summary>
        /// Column positions of a module info row as CreateModInfo fills them.
        /// </summary>
        private enum InfoIndex
        {
            SlotType = 0,
            SlotNo = 1,
            ModType = 2,
            ModVer = 3,
            ModSerNo = 4
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor of this class.
        /// </summary>
        /// <param name="hwTopologyRoot">Component which is used as root for the export.</param>
        /// <param name="isCompleteConfig">True - export will be in complete mode; False - export will be routed only mode</param>
        public HwtFileExport(ISystemConfigurationComponent hwTopologyRoot, bool isCompleteConfig)
        {
            this.mW = MessageMgr.MessageWrapperInstance;
            this.isCompleteConf = isCompleteConfig;
            this.hwTopoRoot = hwTopologyRoot;
            // Resolves the topology, configuration and single-unit flag up front; ExportFile and
            // the row builders rely on these fields.
            this.InitializeClassMembers(hwTopologyRoot);

        }

        #endregion

        #region File output methods

        // Writes a list of rows to a stream writer its using a byte array as output for the CRC
        private static void WriteRowListToFile(StreamWriter sw, List<Row> list, ref byte[] myBuffer)
        {
            // Rows are written in list order, and the buffer grows with exactly the bytes written
            // for each row, so the checksum follows the same sequence.
            foreach (Row row in list)
            {
                // A row type not listed here is skipped and adds nothing to the file or to the
                // buffer.
                switch (row.type)
                {
                    // An empty line still produces a line break and adds CR LF to the buffer.
                    case RowType.emptyline:
                        string emptyLine = "";
                        WriteToFile(sw, emptyLine, ref myBuffer);
                        break;
                    case RowType.direct:
                        // Direct rows print only their first element, with no prefix and no
                        // padding.
                        WriteToFile(sw, row.elems[0], ref myBuffer);
                        break;
                    case RowType.data:
                        WriteDataRow(sw, row, ref myBuffer);
                        break;
                    case RowType.comment:
                        WriteCommentRow(sw, row, ref myBuffer);
                        break;
                }
            }
        }

        private static void WriteCommentRow(StreamWriter sw, Row row, ref byte[] myBuffer)
        {
            // Comment rows start with a percent sign; each word gets a leading space and, unless
            // it is the last word, is followed by the separator and then padding up to its column
            // width.
            StringBuilder output = new StringBuilder("%");
            int currWordIndex = 0;
            int[] currFormatList = dataFormatList;
            // Five-element rows are module info rows and use the four-entry width list; four
            // widths are enough because the last word is never padded.
            if (row.elems.Length == noEntriesModInfo)
            {
                currFormatList = moduleInfoFormatList;
            }

            foreach (string word in row.elems)
            {
                output.Append(" " + word);
                if (currWordIndex + 1 < row.elems.Length)
                {
                    string spaceString = "";
                    // A word longer than its width gets no padding, so the columns shift right and
                    // nothing is truncated. Example: width 14 at index 1 and the word 'Slot 3' (6
                    // chars) give 8 spaces after the separator.
                    if ((currFormatList[currWordIndex] - word.Length) >= 0)
                    {
                        spaceString = new string(' ', currFormatList[currWordIndex] - word.Length);
                    }
                    // The separator comes directly after the word and the padding after the
                    // separator; the I/O heading uses a single space as its separator.
                    output.Append(row.separator + spaceString);
                }
                currWordIndex++;
            }

            WriteToFile(sw, output.ToString(), ref myBuffer);
        }

        private static void WriteDataRow(StreamWriter sw, Row row, ref byte[] myBuffer)
        {
            StringBuilder output = new StringBuilder();

            // Data rows start with a colon and otherwise use the comment-row layout, but always
            // with dataFormatList; its 11 widths cover the 12 routed columns and the 9 not routed
            // ones, because the last column is never padded.
            output.Append(":");

            int currWordIndex = 0;

            foreach (string word in row.elems)
            {
                output.Append(" ");
                output.Append(word);
                if (currWordIndex + 1 < row.elems.Length)
                {
                    string spaceString = "";
                    // Example: 'MSP' at index 0 with width 4 gets one space after the comma, so a
                    // row reads ': MSP,' and then two spaces before the pin name, because each
                    // word also brings its own leading space.
                    if ((dataFormatList[currWordIndex] - word.Length) >= 0)
                    {
                        spaceString = new string(' ', dataFormatList[currWordIndex] - word.Length);
                    }
                    output.Append(row.separator);
                    output.Append(spaceString);
                }
                currWordIndex++;
            }

            WriteToFile(sw, output.ToString(), ref myBuffer);
        }
        #endregion

        #region Conversion methods for dynamic data extraction

        // converts character to byte
        private static byte CastChar2Byte(char myChar)
        {
            // An explicit char-to-byte cast keeps only the low 8 bits in an unchecked context, so
            // each character adds exactly one byte to the checksum buffer.
            return (byte)myChar;
        }

        // converts a string to a row object
        private static Row ConvertString2Row(string input, RowType myRowType)
        {
            // One-element row; its empty separator is never used, because a single word is also
            // the last word.
            Row output = new Row(1, myRowType, "");
            output.elems[0] = input;
            return output;
        }

        #endregion

        #region Extract meta data methods

        // returns meta data
        private static string GetDmData(ITreeItem obj, string name)
        {
            IConsistentElement output;

            // A missing property yields an empty string instead of an exception, and callers
            // format that string, e.g. FormatSerNo turns it into 'SN: 0000000000'.
            if (!obj.Properties.TryGetElement(name, out output))
            {
                return "";
            }
            else
            {
                // The element found must be an IConsistentValue, otherwise the cast throws.
                return ((IConsistentValue)output).Value.ToString();
            }
        }

        // serial numbers need a special format so we need to format it here
        private static string FormatSerNo(string number)
        {
            // Left-pads with zeros to ten digits, so '4711' gives 'SN: 0000004711'; the input must
            // be at most ten characters, since a negative count is rejected by the string
            // constructor.
            string zeroStr = new string('0', 10 - number.Length);
            return "SN: " + zeroStr + number;
        }

        // returns a concatenated pin name with a MSP prefix, which is used in the HWT- file.
        private static string FormatPinName(string name)
        {
            // The name needs at least three characters and its last three must parse as a 16-bit
            // integer; the first two characters become the prefix and leading zeros are dropped,
            // so 'AB012' gives 'AB-12'.
            Int16 zahl = Convert.ToInt16(name.Substring(name.Length - 3, 3), NumberFormatInfo.InvariantInfo);
            return name.Substring(0, 2) + "-" + zahl.ToString(format);
        }
        #endregion

        #region Output file methods

        // creates the CRC and writes it to file
        private static void CreateCheckSum(string fileName, byte[] myBuffer)
        {
            // CRC is calculated for all file parts(it starts always with buffer 0)
            uint CRC = dscrc32_calculation(myBuffer, (uint)myBuffer.Length, 0x00000000);

            // write CRC to file
            WriteCheckSumToFile(fileName, CRC);
        }

        private static void WriteCheckSumToFile(string fileName, uint CRC)
        {
            // Hex digits are upper case with no leading zeros, e.g. a CRC of 0x0000ABCD is written
            // as ': 0XABCD'.
            string CRCStr = ": 0X" + CRC.ToString("X", format);
            // Opens the file in append mode, so the CRC line follows the closed areas and is not
            // part of the buffer it was computed from.
            StreamWriter sw = new StreamWriter(fileName, true);

            sw.Write(CRCStr);
            sw.WriteLine();

            sw.Close();
        }

        private static void WriteAllAreasToFile(string fileName, List<Row> modInfoArea, List<Row> signalArea, List<Row> diagnosisArea, ref byte[] myBuffer)
        {
            // Opening with append set to false replaces an existing file; the three areas are
            // written in this fixed order while the buffer collects the same text.
            StreamWriter sw = new StreamWriter(fileName, false);
            WriteRowListToFile(sw, modInfoArea, ref myBuffer);
            WriteRowListToFile(sw, signalArea, ref myBuffer);
            WriteRowListToFile(sw, diagnosisArea, ref myBuffer);
            // The writer must be closed before CreateCheckSum opens the same file again for
            // appending.
            sw.Close();
            sw.Dispose();
        }

        // writes a string to a stream writer and appends its characters as bytes to the buffer.
        private static void WriteToFile(StreamWriter sw, string output, ref byte[] buffer)
        {
            // An empty string is not written, but the line break is written in every case.
            if (output.Length != 0)
            {
                sw.Write(output);
            }
            sw.WriteLine();

            // CR LF is added to the buffer for each line whatever newline and encoding the writer
            // uses, so the checksum covers one byte per character plus CR LF per line.
            output += "\r";
            output += "\n";

            byte[] myArray = new byte[0];

            // conversion of a string into a byte array by casting each character
            myArray = Array.ConvertAll<char, byte>(output.ToCharArray(0, output.Length), new Converter<char, byte>(CastChar2Byte));
            // Grows the buffer by exactly this line's length and copies the new bytes to its end,
            // keeping the earlier content.
            int lenBefore = buffer.Length;
            Array.Resize<byte>(ref buffer, buffer.Length + myArray.Length);
            myArray.CopyTo(buffer, lenBefore);
        }

        #endregion

        #region Initialization methods

        // terminates the diagnosis area
        private static void TerminateDiagnosisArea(List<Row> diagnosisArea, Dictionary<string, Row> diagnosisEntries)
        {
            // The diagnosis rows follow the dictionary's enumeration order; the FileCRC heading
            // follows, and WriteCheckSumToFile appends the CRC value later, after the final blank
            // line.
            diagnosisArea.AddRange(diagnosisEntries.Values);
            diagnosisArea.Add(new Row(0, RowType.emptyline, ""));
            diagnosisArea.Add(ConvertString2Row("[FileCRC]:", RowType.direct));
            diagnosisArea.Add(new Row(0, RowType.emptyline, ""));
        }

        private static void CollectModInfo(IRack rack, List<Row> modInfoArea)
        {
            // Each board gets its header block followed by one row per module; every sub item of
            // the rack must be an IBoard, because foreach casts it.
            foreach (IBoard currBoard in rack.SubTreeItems)
            {
                CreateModInfoHeader(currBoard, modInfoArea);
                CreateModInfo(currBoard, modInfoArea);
            }
        }
        #endregion

        /// <summary>
        /// Table-driven CRC-32 in reflected form; the 256-entry table is rebuilt on every call, and
        /// len decides how many bytes from the start of the buffer are used.
        /// </summary>
        private static uint dscrc32_calculation(byte[] buffer, uint len, uint oldCRC)
        {
            uint CRC;

            uint[] dscrc32tab = new uint[256];    /* 32-bit CRC lookup table */

            uint POLYNOMIAL = 0x04c11db7;
            uint polynomial = POLYNOMIAL;
            uint loopCount;
            uint currByte;
            uint cntr;
            uint pos;
            polynomial = 0;
            // Reverses the 32 bits of POLYNOMIAL one at a time into polynomial, so 0x04C11DB7
            // becomes 0xEDB88320, the form a right-shifting CRC needs.
            for (loopCount = 0; loopCount < 32; loopCount++)
            {
                polynomial <<= 1;
                if ((POLYNOMIAL & 0x00000001) != 0)
                {
                    polynomial++;
                }
                POLYNOMIAL >>= 1;
            }

            // Each table entry is its byte value shifted right eight times, with the reversed
            // polynomial XORed in whenever a 1 bit drops out.
            for (cntr = 0; cntr < (uint)256; cntr++)
            {
                CRC = cntr;
                for (currByte = 8; currByte > 0; currByte--)
                {
                    if ((CRC & 0x00000001) != 0)
                        CRC = (CRC >> 1) ^ polynomial;
                    else
                        CRC >>= 1;
                }
                dscrc32tab[cntr] = CRC;
            }

            // With oldCRC 0 the running value starts at 0xFFFFFFFF; because the result is inverted
            // again at the end, an earlier result can be passed in to continue a computation.
            CRC = oldCRC ^ 0xffffffff;

            pos = 0;
            while (len-- > 0)
            {
                // Shifting left by 24 and back right by 24 leaves the byte unchanged, since >>
                // binds tighter than ^; the table index is the low byte of CRC XOR the input byte.
                currByte = ((uint)buffer[pos]) << 24;
                pos++;
                CRC = (CRC >> 8) ^ dscrc32tab[(CRC ^ currByte >> 24) & 0xff];
            }

            // Final inversion; for an empty buffer and oldCRC 0 the result is 0xFFFFFFFF ^
            // 0xFFFFFFFF = 0.
            return CRC ^ 0xffffffff;

        }

        #region Methods for hardware topology components


        // returns if any connector port of a channel specific port is routed to cn system signal
        private static bool IsRouted(IModuleChannel ch, ITopology topo)
        {
            bool isRouted = false;

            // Becomes true once any HW signal of any inner port of the channel has a routed CN
            // signal; break only leaves the inner loop, but the result cannot return to false.
            foreach (IModulePort modPort in ch.InnerPorts)
            {
                IHWSignal[] hwSigArr = modPort.GetHWSignals();

                if (hwSigArr.Length > 0)
                {
                    for (int i = 0; i < hwSigArr.Length; i++)
                    {
                        IHWSignal currHWSig = hwSigArr[i];
                        if (topo.GetRoutedCNSignal(currHWSig) != null)
                        {
                            isRouted = true;
                            break;
                        }
                    }
                }
            }

            return isRouted;
        }

        // returns if any connector port of a channel specific port is routed to cn system signal
        private static bool IsRouted(IModuleBlock module, ITopology topo)
        {
            bool isRouted = false;

            // Same check as the channel overload, applied to the inner ports of the whole module.
            foreach (IModulePort modPort in module.InnerPorts)
            {
                IHWSignal[] hwSigArr = modPort.GetHWSignals();

                if (hwSigArr.Length > 0)
                {
                    for (int i = 0; i < hwSigArr.Length; i++)
                    {
                        IHWSignal currHWSig = hwSigArr[i];
                        if (topo.GetRoutedCNSignal(currHWSig) != null)
                        {
                            isRouted = true;
                            break;
                        }
                    }
                }
            }

            return isRouted;
        }

        #endregion

        #region Additional component related method calls

        // initializes the mod info area
        private static List<Row> InitModInfoArea(IRack rack)
        {
            List<Row> modInfo = new List<Row>();
            // The config ID is read twice, for the title and for the Config ID section; a missing
            // property leaves both empty.
            string title = "Hardware Topology File of RapidPro Rack System with ConfigID " + GetDmData(rack, "General\\ConfigID");
            modInfo.Add(ConvertString2Row(title, RowType.comment));
            // The underline has the same length as the title.
            modInfo.Add(ConvertString2Row(new string('=', title.Length), RowType.comment));
            modInfo.Add(new Row(0, RowType.emptyline, ""));
            modInfo.Add(ConvertString2Row("[Config ID]", RowType.direct));
            modInfo.Add(ConvertString2Row(":" + GetDmData(rack, "General\\ConfigID"), RowType.direct));
            modInfo.Add(new Row(0, RowType.emptyline, ""));
            modInfo.Add(ConvertString2Row("[File Version]", RowType.direct));
            modInfo.Add(ConvertString2Row(":2.0", RowType.direct));
            modInfo.Add(new Row(0, RowType.emptyline, ""));
            modInfo.Add(ConvertString2Row("[Routing ID]", RowType.direct));
            // Only the low 16 bits of the routing ID are written: 0x00012345 gives 0x2345, printed
            // in decimal as 9029; the property must parse as an unsigned 32-bit number.
            modInfo.Add(ConvertString2Row(":" + (Convert.ToUInt32(GetDmData(rack, "General\\RoutingID")) & 0xffff), RowType.direct));
            modInfo.Add(new Row(0, RowType.emptyline, ""));
            modInfo.Add(new Row(0, RowType.emptyline, ""));
            return modInfo;
        }

        // initialies the diagnosis area
        private static List<Row> InitDiagnosisArea()
        {
            // Heading of the diagnosis area; TerminateDiagnosisArea appends the entries and the
            // CRC section afterwards.
            return new List<Row>
                       {
                           new Row(0, RowType.emptyline, ""),
                           new Row(0, RowType.emptyline, ""),
                           ConvertString2Row("[Diagnosis]:", RowType.direct),
                           new Row(0, RowType.emptyline, "")
                       };
        }

        private static void SetRoutedPinsPerSlotInfo(
                                     Dictionary<uint, uint> slotEntries,
                                     IModuleBlock mod,
                                     IModuleChannel modChan)
        {
            // Counts rows per absolute slot, so module slot 2 with a channel at relative slot 1
            // increments key 3; CreateDummyEntries later pads each counted slot up to the
            // connector pin count.
            uint slotNo = mod.ModulePosition.Slot + modChan.RelativeSlot;
            if (!slotEntries.ContainsKey(slotNo))
            {
                slotEntries.Add(slotNo, 1);
            }
            else
            {
                slotEntries[slotNo] += 1;
            }
        }
        private static List<Row> InitSignalArea()
        {
            List<Row> signal = new List<Row>
                                   {
                                       new Row(0, RowType.emptyline, ""),
                                       new Row(0, RowType.emptyline, ""),
                                       ConvertString2Row("[I/O Routing]", RowType.direct),
                                       new Row(0, RowType.emptyline, "")
                                   };

            // The twelve-column heading is a comment row with a space separator, so dataFormatList
            // pads it like the data rows below it.
            Row ioHeaderRow = new Row(noEntriesRoutedSignal, RowType.comment, " ");
            ioHeaderRow.elems[0] = "Type";
            ioHeaderRow.elems[1] = "Pin";
            ioHeaderRow.elems[2] = "SigType";
            ioHeaderRow.elems[3] = "LayerType";
            ioHeaderRow.elems[4] = "LayerNo";
            ioHeaderRow.elems[5] = "Serial No";
            ioHeaderRow.elems[6] = "SlotNo";
            ioHeaderRow.elems[7] = "SlotCh";
            ioHeaderRow.elems[8] = "ModuleType";
            ioHeaderRow.elems[9] = "MC Signal";
            ioHeaderRow.elems[10] = "UserLabel";
            ioHeaderRow.elems[11] = "MC Unit, Ch";
            signal.Add(ioHeaderRow);

            signal.Add(new Row(0, RowType.emptyline, ""));
            return signal;
        }
        #endregion

        #region ICoreFileExport Members

        /// <summary>
        /// Generates HWT file format from hardware topology.
        /// </summary>
        /// <param name="fileName">File name of HWT file.</param>
        /// <returns>Success of method.</returns>
        public bool ExportFile(string fileName)
        {
            // A null name submits a FileNameEqualsNull message; the early exits that follow,
            // before CheckFile, return false without a message.
            if (fileName == null)
            {
                Messages.FileNameEqualsNull mes = new Messages.FileNameEqualsNull("HWT");
                this.mW.Submit(mes);
                return false;
            }

            if (this.topo == null)
            {
                return false;
            }

            // An empty file name exports nothing and only answers whether an export is possible:
            // false for a single unit, false when the first computation node has DSNumber 1603,
            // true otherwise.
            if (fileName.Length == 0)
            {
                if (this.isSingleUnit == true)
                {
                    return false;
                }

                System.Collections.IEnumerator iterMCMod = this.topo.MCModules.GetEnumerator();
                // Only the first MC module is inspected.
                iterMCMod.MoveNext();
                if (((IComputationNode)iterMCMod.Current).DSNumber == 1603)
                {
                    return false;
                }

                return true;
            }

            if (!Helper.CheckFile("HWT", fileName, this.mW))
            {
                return false;
            }

            // Only the first sub item of the topology is used, and it must be a rack; anything
            // else ends with false before this method opens the file for writing.
            IRack rack = Helper.GetFirstElement(topo.SubTreeItems) as IRack;

            if (rack == null)
            {
                return false;
            }

            List<Row> modInfoArea = InitModInfoArea(rack);

            List<Row> signalArea = InitSignalArea();

            List<Row> diagnosisArea = InitDiagnosisArea();

            // Diagnosis rows are keyed by module name, so a module reached through several blocks
            // produces one row.
            Dictionary<string, Row> diagnosisEntries = new Dictionary<string, Row>();

            // The module info area covers every board of the rack in both export modes.
            CollectModInfo(rack, modInfoArea);

            // Passing isCompleteConf, which is false here, means only channels marked as used
            // produce rows.
            if (!this.isCompleteConf)//Routed Modules Only
            {
                System.Collections.IEnumerator iterModules = this.config.GetEnumerator();
                while (iterModules.MoveNext())
                {
                    Dictionary<uint, uint> slotEntries = new Dictionary<uint, uint>();
                    IModuleBlock mod = (IModuleBlock)iterModules.Current;
                    if (null != mod.FindSCModule())
                    {
                        foreach (IModuleChannel modChan in mod.Channels)
                        {
                            // Not routed rows are tried only when the channel produced no routed
                            // row; slotEntries is new for each module, so dummy padding counts
                            // only this module's rows.
                            if (!CreateRoutedEntries(signalArea, slotEntries, mod, modChan, this.isCompleteConf))
                            {
                                CreateNotRoutedEntries(signalArea, slotEntries, mod, modChan, this.isCompleteConf);
                            }
                        }
                        // Dummy padding, the trailing blank line and the diagnosis row follow the
                        // module's channel rows.
                        CreateDummyEntries(signalArea, slotEntries, mod);
                        CreateDiagnosisEntry(diagnosisEntries, mod);
                    }
                }
            }
            else
            {
                // Starts the recursive walk at the first tree root; with isCompleteConf true,
                // every channel is included whether used or not.
                CreateEntries(signalArea, diagnosisEntries, (ITreeItem)hwTopoRoot.TreeRoots[0]);
            }
            TerminateDiagnosisArea(diagnosisArea, diagnosisEntries);
            // The buffer starts empty and collects each line written before the CRC; the checksum
            // is computed from it after the file is closed.
            byte[] myBuffer = new byte[0];
            WriteAllAreasToFile(fileName, modInfoArea, signalArea, diagnosisArea, ref myBuffer);
            CreateCheckSum(fileName, myBuffer);
            return true;
        }

        private void CreateEntries(List<Row> signalArea, Dictionary<string, Row> diagnosisEntries, ITreeItem item)
        {
            // Only the first existing block is considered; items without blocks are only descended
            // into.
            IBlock block = (item.ExistingBlocks.Count > 0) ? (IBlock)item.ExistingBlocks[0] : null;

            if (block != null)
            {
                switch (item.TreeItemType)
                {
                    // SC and PS items are handled the same way: their block is cast to
                    // IModuleBlock and processed as in routed-only mode, but with isCompleteConf
                    // true.
                    case "SC":
                    case "PS":
                        IModuleBlock mod = (IModuleBlock)block;
                        System.Collections.Generic.Dictionary<uint, uint> slotEntries = new System.Collections.Generic.Dictionary<uint, uint>();
                        if (null != mod.FindSCModule())
                        {
                            foreach (IModuleChannel modChan in mod.Channels)
                            {
                                if (!CreateRoutedEntries(signalArea, slotEntries, mod, modChan, this.isCompleteConf))
                                {
                                    CreateNotRoutedEntries(signalArea, slotEntries, mod, modChan, this.isCompleteConf);
                                }
                            }
                            CreateDummyEntries(signalArea, slotEntries, mod);
                            CreateDiagnosisEntry(diagnosisEntries, mod);
                        }

                        break;
                    default:
                        break;
                }
            }

            // The recursion goes into every child whatever the item's type, so modules below other
            // items are still found.
            if (item.SubTreeItems != null)
            {
                foreach (ITreeItem subItem in item.SubTreeItems)
                {
                    this.CreateEntries(signalArea, diagnosisEntries, subItem);
                }
            }
        }

        #endregion

        #region Initialization method calls

        private void InitializeClassMembers(ISystemConfigurationComponent hwTopologyRoot)
        {
            // Casts the root to IHWSystem, so a root of any other kind throws here and not at
            // export time.
            IHWSystem hwSys = (IHWSystem)hwTopologyRoot;

            this.topo = hwSys.Topology;
            this.config = hwSys.HWConfig;
            this.isSingleUnit = Helper.CreateSingleUnitInfo(this.topo);
        }

        #endregion

        #region Create dynamic data methods

        private static string GetMCName(ITopology topo, IHWSignal hwSig, IModulePort modPort)
        {
            string mcSig = "";
            // Without a routed CN signal the column stays empty.
            ICNSignal cnSig = topo.GetRoutedCNSignal(hwSig);
            if (cnSig != null)
            {
                mcSig = cnSig.Name;

                // Names starting with BIT or SER get the upper-cased port direction inserted after
                // the prefix: with a direction named Dir, 'BIT7' becomes 'BITDIR7'. Names shorter
                // than three characters make Substring throw.
                if ((mcSig.Substring(0, 3) == "BIT") || (mcSig.Substring(0, 3) == "SER"))
                {
                    mcSig = mcSig.Substring(0, 3) + modPort.Direction.ToString().ToUpper() + mcSig.Substring(3, mcSig.Length - 3);
                }
            }
            return (mcSig);
        }

        #region Diagnosis

        private static void CreateDiagnosisEntry(Dictionary<string,
                                                        Row> diagnosisEntries,
                                                        IModuleBlock mod)
        {
            // A module counts as deactivated only when all bits of DisabledWithLinks are set in
            // its block state.
            bool isModDeactivated = ((mod.BlockState & BlockState.DisabledWithLinks) == BlockState.DisabledWithLinks);
            // The key check keeps the row of the first module when several blocks share the same
            // FindSCModule name.
            if (ModuleSupportsDiagnosis(mod) && !isModDeactivated && !diagnosisEntries.ContainsKey(mod.FindSCModule().Name))
            {
                diagnosisEntries.Add(mod.FindSCModule().Name, CreateDiagnosisInfo(mod.FindSCModule()));
            }
        }

        private static bool ModuleSupportsDiagnosis(IModuleBlock mod)
        {
            const string channelEP = "ChannelErrorPattern";
            const string globalEP = "GlobalErrorPattern";
            // A pattern that is present but equals '0' means no diagnosis, so at least one of the
            // two patterns must be present and non-zero.
            if (mod.Properties.Contains(channelEP) || mod.Properties.Contains(globalEP))
            {
                // Only the properties that exist are read.
                if ((mod.Properties.Contains(channelEP) && mod.Properties.GetValue(channelEP).Value.ToString() != "0")
                    || (mod.Properties.Contains(globalEP) && mod.Properties.GetValue(globalEP).Value.ToString() != "0"))
                {
                    return true;
                }
            }
            return false;
        }

        private static Row CreateDiagnosisInfo(IHWModule mod)
        {
            Row infoRow = new Row(1, RowType.direct, "");
            // Row text: ': name, channel pattern, global pattern, channel counts per slot', where
            // a missing pattern prints as '0'.
            infoRow.elems[0] = ": " + mod.Name + ", ";
            StringBuilder infoStr = new StringBuilder("");

            // Channel Error Pattern
            if (!mod.Properties.Contains("ChannelErrorPattern"))
            {
                infoStr.Append("0");
            }
            else
            {
                infoStr.Append(mod.Properties.GetValue("ChannelErrorPattern").Value.ToString());
            }
            infoStr.Append(", ");

            // Common Signals Error Pattern
            if (!mod.Properties.Contains("GlobalErrorPattern"))
            {
                infoStr.Append("0");
            }
            else
            {
                infoStr.Append(mod.Properties.GetValue("GlobalErrorPattern").Value.ToString());
            }
            infoStr.Append(", ");

            // Channels per slot
            int[] slots = new int[4];

            // Counts channels per relative slot in a four-entry array, so RelativeSlot must be
            // below 4.
            foreach (IHWChannel ch in mod.Channels)
            {
                slots[ch.RelativeSlot]++;
            }
            // One count is printed per address entry, joined by ' ,'; a module at address [3,4]
            // with channels at relative slots 0, 0 and 1 prints '2 ,1'. The address must have at
            // most four entries.
            for (int i = 0; i < mod.ModulePosition.Address.Length; i++)
            {
                infoStr.Append(slots[i].ToString(format) + (i < mod.ModulePosition.Address.Length - 1 ? " ," : ""));
            }

            infoRow.elems[0] += infoStr.ToString();

            return infoRow;
        }
        #endregion

        #region Module Information Area-

        private static void CreateModInfo(IBoard board, List<Row> modInfoArea)
        {
            foreach (ITreeItem mod in board.SubTreeItems)
            {
                // Five elements, so WriteCommentRow pads this row with moduleInfoFormatList.
                Row modInfoRow = new Row(noEntriesModInfo, RowType.comment, " ");

                // Each sub item of the board must be an IHardwareObject for the position cast.
                modInfoRow.elems[(int)InfoIndex.SlotType] = ((IHardwareObject)mod).ModulePosition.ModuleType.ToString();
                modInfoRow.elems[(int)InfoIndex.SlotNo] = "Slot " + FormatSlots(mod);
                modInfoRow.elems[(int)InfoIndex.ModType] = mod.Name;
                // A missing version leaves nothing after 'Ver.  ', and a missing serial gives 'SN:
                // 0000000000'.
                modInfoRow.elems[(int)InfoIndex.ModVer] = "Ver.  " + GetDmData(mod, "Version\\HWVer");
                modInfoRow.elems[(int)InfoIndex.ModSerNo] = FormatSerNo(GetDmData(mod, "Info\\Serial"));
                modInfoArea.Add(modInfoRow);
            }
        }

        private static string FormatSlots(ITreeItem obj)
        {
            // Joins the address entries with '+': [3,4] gives '3+4' and a single slot [5] gives
            // '5'.
            uint[] slotInfo = ((IHardwareObject)obj).ModulePosition.Address;

            string str = String.Empty;

            foreach (uint slot in slotInfo)
            {
                str += slot.ToString();
                // Compares each value with the value of the last entry, not its position, so an
                // earlier entry equal to the last one is also written without a following '+'.
                if (slotInfo[slotInfo.Length - 1] != slot)
                {
                    str += "+";
                }
            }

            return str;
        }

        private static void CreateModInfoHeader(IBoard board, List<Row> modInfoArea)
        {
            modInfoArea.Add(new Row(0, RowType.emptyline, ""));
            // Board heading 'Layer n: <BoardType> Unit', underlined below with dashes of the same
            // length.
            string boardHeaderStr = "Layer " + ((IHardwareObject)board).ModulePosition.Layer.ToString(format) + ": " + board.BoardType + " Unit";

            modInfoArea.Add(ConvertString2Row(boardHeaderStr, RowType.comment));
            modInfoArea.Add(ConvertString2Row(new string('-', boardHeaderStr.Length), RowType.comment));

            // Carrier board line with fixed spacing; the board serial is read from General\Serial,
            // while module serials come from Info\Serial.
            modInfoArea.Add(ConvertString2Row("  Carrier Board                                 Ver.  " + GetDmData(board, "Version\\HWVer") + "  " + FormatSerNo(GetDmData(board, "General\\Serial")), RowType.comment));
            modInfoArea.Add(new Row(0, RowType.emptyline, ""));

            string modHeaderStr = "  Modules on " + board.BoardType + " Unit";
            modInfoArea.Add(ConvertString2Row(modHeaderStr, RowType.comment));
            // The underline is indented by two and shortened by two, so it ends where the heading
            // ends.
            modInfoArea.Add(ConvertString2Row("  " + new string('-', modHeaderStr.Length - 2), RowType.comment));
            modInfoArea.Add(new Row(0, RowType.emptyline, ""));
        }
        #endregion

        #region I/O Routing Area-

        /// <summary>
        /// Creates entries in dummy mode for the not used pins.
        /// </summary>
        private void CreateDummyEntries(List<Row> signalArea, Dictionary<uint, uint> usedPinsPerSlot, IModuleBlock mod)
        {
            // Deactivated modules get no dummy rows but still get the trailing blank line.
            bool isModDeactivated = ((mod.BlockState & BlockState.DisabledWithLinks) == BlockState.DisabledWithLinks);

            if (!isModDeactivated)
            {
                foreach (uint usedSlot in usedPinsPerSlot.Keys)
                {
                    // Slots missing from the dictionary get no dummies; with a pin count of 8 and
                    // five rows counted for slot 3, pins 5, 6 and 7 get dummy rows.
                    if (usedPinsPerSlot[usedSlot] < mod.FindSCModule().ConnPinCount)
                    {
                        // create remaining unused pin entries for the dummy slot
                        for (uint j = usedPinsPerSlot[usedSlot]; j < mod.FindSCModule().ConnPinCount; j++)
                        {
                            // Dummy pin numbers continue from the number of rows already counted
                            // for the slot, not from the pin names actually written.
                            Row dummyRow = CreateDummyRow(mod, usedSlot, j);
                            signalArea.Add(dummyRow);
                        }
                    }
                }
            }

            // empty line afters each module
            signalArea.Add(new Row(noEntriesRoutedSignal, RowType.emptyline, ""));
        }

        /// <summary>
        /// This method writes the entries of signals not to cn system signals routed to connector ports in the signal area list
        /// </summary>
        private void CreateNotRoutedEntries(List<Row> signalArea, Dictionary<uint, uint> usedPinsPerSlot, IModuleBlock mod, IModuleChannel modChan, bool selectAll)
        {
            bool isModDeactivated = ((mod.BlockState & BlockState.DisabledWithLinks) == BlockState.DisabledWithLinks);

            // The non-short-circuit | evaluates both operands; the channel qualifies when it is
            // used or when every channel is selected.
            if (modChan.IsUsed | selectAll)
            {
                // Rows are added only when neither the channel's nor the module's inner ports
                // reach a CN signal, which is the case where CreateRoutedEntries returned false.
                if (!(isModDeactivated) && !IsRouted(modChan, this.topo) && !IsRouted(mod, this.topo))
                {
                    foreach (IConnectorPort connPort in modChan.ConnectorPorts)
                    {
                        // One row per connector port of the channel, each counted under the
                        // channel's absolute slot.
                        Row notRoutedRow = CreateNotRoutedRow(mod, modChan, connPort);
                        signalArea.Add(notRoutedRow);
                        SetRoutedPinsPerSlotInfo(usedPinsPerSlot, mod, modChan);
                    }
                }
            }
        }

        /// <summary>
        /// This method writes entries of signals which are routed to a cn system signal in the sig routing area list.
        /// </summary>
        private bool CreateRoutedEntries(List<Row> signalArea, Dictionary<uint, uint> usedPinsPerSlot, IModuleBlock mod, IModuleChannel modChan, bool selectAll)
        {
            bool isModDeactivated = ((mod.BlockState & BlockState.DisabledWithLinks) == BlockState.DisabledWithLinks);
            bool isRouteSpecPortFound = false;

            if (modChan.IsUsed | selectAll)
            {
                if (!(isModDeactivated))
                {
                    // Channel routing: each HW signal of each channel module port yields one row
                    // per channel connector port and one per module connector port.
                    if (IsRouted(modChan, this.topo))
                    {
                        foreach (IModulePort chanSpecModPort in modChan.ModulePorts)
                        {
                            foreach (IHWSignal hwSig in chanSpecModPort.GetHWSignals())
                            {
                                foreach (IConnectorPort connPort in modChan.ConnectorPorts)
                                {
                                    Row routedRow = CreateRoutedRow(mod, modChan, chanSpecModPort, connPort, hwSig);
                                    signalArea.Add(routedRow);
                                    SetRoutedPinsPerSlotInfo(usedPinsPerSlot, mod, modChan);
                                }
                                foreach (IConnectorPort connPort in mod.ConnectorPorts)
                                {
                                    Row routedRow = CreateRoutedRow(mod, modChan, chanSpecModPort, connPort, hwSig);
                                    signalArea.Add(routedRow);
                                    SetRoutedPinsPerSlotInfo(usedPinsPerSlot, mod, modChan);
                                }
                            }
                        }
                        isRouteSpecPortFound = true;
                    }

                    // Module routing is checked separately, so a channel can get rows from both
                    // blocks; because this runs once per channel, the module-level signals are
                    // repeated for each qualifying channel.
                    if (IsRouted(mod, this.topo))
                    {
                        List<IModulePort> modPortList = new List<IModulePort>();
                        modPortList.AddRange(mod.ModulePorts);
                        foreach (IModulePort chanUnspecModPort in modPortList)
                        {
                            foreach (IHWSignal hwSig in chanUnspecModPort.GetHWSignals())
                            {
                                foreach (IConnectorPort connPort in modChan.ConnectorPorts)
                                {
                                    Row routedRow = CreateRoutedRow(mod, modChan, chanUnspecModPort, connPort, hwSig);
                                    signalArea.Add(routedRow);
                                    SetRoutedPinsPerSlotInfo(usedPinsPerSlot, mod, modChan);
                                }
                            }
                        }
                        // A true result tells the caller to skip CreateNotRoutedEntries for this
                        // channel.
                        isRouteSpecPortFound = true;
                    }
                }
            }
            return isRouteSpecPortFound;
        }

        #endregion

        #region Create row entry methods

        // creates a dummy entry and returns it
        private Row CreateDummyRow(IModuleBlock mod, uint slot, uint unusedPinNo)
        {
            Row dummyRow = new Row(noEntriesNotRoutedSignal, RowType.data, ",");

            // The board is looked up from the module position to fill the unit and layer columns.
            IBoard board = this.topo.GetBoard(mod.ModulePosition);
            dummyRow.elems[0] = "MSP";
            // Pin 5 gives 'FX-05' and 'FCPIN_5': D2 pads to two digits, while the second form is
            // not padded.
            dummyRow.elems[1] = "FX-" + unusedPinNo.ToString("D2", format);
            dummyRow.elems[2] = "FCPIN_" + unusedPinNo.ToString(format);
            dummyRow.elems[3] = board.BoardType + " Unit";
            dummyRow.elems[4] = "Layer " + ((IHardwareObject)board).ModulePosition.Layer.ToString(format);
            dummyRow.elems[5] = FormatSerNo(GetDmData(mod, "Info\\Serial"));
            String modType = mod.ModulePosition.ModuleType.ToString();
            dummyRow.elems[6] = modType + " Slot " + slot.ToString(format);
            // Dummy rows always report channel 0.
            dummyRow.elems[7] = "Ch0";
            dummyRow.elems[8] = mod.FindSCModule().Name;
            return dummyRow;
        }

        // creates a not routed entry and returns it
        private Row CreateNotRoutedRow(IModuleBlock mod, IModuleChannel ch, IConnectorPort connPort)
        {
            Row notRoutedRow = new Row(noEntriesNotRoutedSignal, RowType.data, ",");
            IBoard board = this.topo.GetBoard(mod.ModulePosition);
            IConnectorPin connPin = connPort.GetConnectorPin();
            notRoutedRow.elems[0] = "MSP";
            notRoutedRow.elems[1] = FormatPinName(connPin.Name);
            notRoutedRow.elems[2] = connPort.Properties.GetValue("Name").Value.ToString();
            notRoutedRow.elems[3] = board.BoardType + " Unit";
            notRoutedRow.elems[4] = "Layer " + ((IHardwareObject)board).ModulePosition.Layer.ToString(format);
            notRoutedRow.elems[5] = FormatSerNo(GetDmData(mod, "Info\\Serial"));
            string modType = mod.ModulePosition.ModuleType.ToString();
            // The slot is the module slot plus the channel's relative slot, the same key that
            // SetRoutedPinsPerSlotInfo counts.
            notRoutedRow.elems[6] = modType + " Slot " + ((int)(mod.ModulePosition.Slot + ch.RelativeSlot)).ToString(format);
            notRoutedRow.elems[7] = "Ch" + ch.ChannelNo.ToString(format);
            notRoutedRow.elems[8] = mod.FindSCModule().Name;
            return notRoutedRow;
        }

        // creates a routed entry and returns it
        private Row CreateRoutedRow(
                                    IModuleBlock mod,
                                    IModuleChannel modChan,
                                    IModulePort chanSpecModPort,
                                    IConnectorPort connPort,
                                    IHWSignal hwSig)
        {
            Row routedRow = new Row(noEntriesRoutedSignal, RowType.data, ",");
            IBoard board = this.topo.GetBoard(mod.ModulePosition);
            IConnectorPin connPin = connPort.GetConnectorPin();
            // The type comes from the module port's HwtType property, which must exist, as must
            // the Name properties read below.
            routedRow.elems[(int)RoutedSigIndex.PinType] = chanSpecModPort.Properties.GetValue("HwtType").Value.ToString();
            routedRow.elems[(int)RoutedSigIndex.ConnSigDesc] = FormatPinName(connPin.Name);
            routedRow.elems[(int)RoutedSigIndex.SigType] = connPort.Properties.GetValue("Name").Value.ToString();
            routedRow.elems[(int)RoutedSigIndex.LayerType] = board.BoardType + " Unit";
            routedRow.elems[(int)RoutedSigIndex.LayerNo] = "Layer " + ((IHardwareObject)board).ModulePosition.Layer.ToString(format);
            routedRow.elems[(int)RoutedSigIndex.SerialNo] = FormatSerNo(GetDmData(mod, "Info\\Serial"));
            String modType = mod.ModulePosition.ModuleType;
            // Here the slot adds the connector port's own position slot, whereas the pin count per
            // slot uses the channel's relative slot.
            routedRow.elems[(int)RoutedSigIndex.SlotNo] = modType + " Slot " + ((int)(mod.ModulePosition.Slot + connPort.Position.Slot)).ToString(format);
            routedRow.elems[(int)RoutedSigIndex.ModCh] = "Ch" + modChan.ChannelNo.ToString(format);
            routedRow.elems[(int)RoutedSigIndex.ModType] = mod.FindSCModule().Name;
            routedRow.elems[(int)RoutedSigIndex.SignalName] = chanSpecModPort.Properties.GetValue("Name").Value.ToString();
            routedRow.elems[(int)RoutedSigIndex.ChanName] = Helper.FormatChanName(modChan);
            // Empty when this HW signal has no routed CN signal, which can happen for other
            // signals of a routed port.
            routedRow.elems[(int)RoutedSigIndex.MCUnit] = GetMCName(this.topo, hwSig, chanSpecModPort);
            return routedRow;
        }
        #endregion
        #endregion
    }
}
