/*
 * Builds a fixed catalog of InventoryCategory objects, one per public static readonly field, each
 * made by passing a string to the InventoryCategory constructor. Every string is spelled exactly
 * like its field, so InventorySection.CPU holds an instance made from "CPU" and
 * InventorySection.IOMNET_ADDRESS one made from "IOMNET_ADDRESS". No initializer reads another
 * field and no other code in the class runs. The only state is therefore the set of 421
 * references, each assigned once, in declaration order, when the runtime initializes the class.
 * Callers need no setup or call order: reading any field first triggers initialization of all of
 * them.
 */
using torneTec.Hds.Model.Fasi.FunctionCategory;
using torneTec.HostCoreServer.RTPlatform.BaseTypes;

namespace torneTec.HostCoreServer.FeatureClientWrapper.Constants
{
    /// <summary>
    /// Features of the FASI interface to return board information.
    /// </summary>
    public static class InventorySection
    {
        /// <summary>
        /// The fields are static readonly rather than const because a const may hold only
        /// compile-time values such as numbers, strings or enum members. Each entry here is an
        /// object produced by a constructor call. readonly stops any code from replacing the
        /// reference after initialization, so InventorySection.DUMMY keeps pointing to the instance
        /// created here. It says nothing about whether that instance's own state can change, which
        /// depends on InventoryCategory.
        /// </summary>
        public static readonly InventoryCategory DUMMY = new InventoryCategory("DUMMY");
        /// <summary>
        /// All these initializers are gathered into the single type initializer the compiler builds
        /// for the class. Because there is no explicit static constructor, the runtime may run it
        /// at any point before the first field is read. It guarantees the initializer runs only
        /// once, even when several threads reach the class together. A second thread waits for the
        /// first to finish instead of seeing fields that are still null.
        /// </summary>
        public static readonly InventoryCategory ROOT = new InventoryCategory("ROOT");
        /// <summary>
        /// If the InventoryCategory constructor throws for any one string, the whole type
        /// initializer fails. From then on, every read of any field in the class raises
        /// TypeInitializationException, not just a read of the faulty entry. A new entry must
        /// therefore use a string the constructor accepts, or every entry in the list becomes
        /// unreadable.
        /// </summary>
        public static readonly InventoryCategory CPU = new InventoryCategory("CPU");
        public static readonly InventoryCategory NAME = new InventoryCategory("NAME");
        public static readonly InventoryCategory BIOS = new InventoryCategory("BIOS");
        public static readonly InventoryCategory CN = new InventoryCategory("CN");
        public static readonly InventoryCategory ION = new InventoryCategory("ION");
        /// <summary>
        /// Each call to new creates a separate object, so no two fields share an instance, even
        /// where their strings look related, as SOFTWARE, FIRMWARE and HARDWARE do. Whether two
        /// InventoryCategory objects built from the same text compare equal is decided by
        /// InventoryCategory, not here. The catalog itself never builds the same text twice,
        /// because each string equals its field name and the compiler rejects duplicate field
        /// names.
        /// </summary>
        public static readonly InventoryCategory SOFTWARE = new InventoryCategory("SOFTWARE");
        public static readonly InventoryCategory CONFIGURATION = new InventoryCategory("CONFIGURATION");
        public static readonly InventoryCategory FIRMWARE = new InventoryCategory("FIRMWARE");
        public static readonly InventoryCategory HARDWARE = new InventoryCategory("HARDWARE");
        /// <summary>
        /// TEST_I8 sits apart from the rest of its family, which starts after VERSION further down.
        /// Declaration order decides only the order in which the constructor is invoked during
        /// class initialization. No initializer depends on another field, so moving an entry, for
        /// instance gathering all TEST_ names into one block, leaves every field's constructor
        /// argument unchanged.
        /// </summary>
        public static readonly InventoryCategory TEST_I8 = new InventoryCategory("TEST_I8");
        public static readonly InventoryCategory FREQUENCY = new InventoryCategory("FREQUENCY");
        /// <summary>
        /// UNITID, SYSTEMNAME, RACKNAME and UNITNAME are written without underscores, while many
        /// later multi-word entries such as SIGNAL_NAME or REFERENCE_NAME use them. The string
        /// copies the field name letter for letter in every case. Code that needs a particular text
        /// must therefore use the field with exactly that spelling, because no field maps a
        /// differently spelled name onto another's text.
        /// </summary>
        public static readonly InventoryCategory UNITID = new InventoryCategory("UNITID");
        public static readonly InventoryCategory SYSTEMNAME = new InventoryCategory("SYSTEMNAME");
        public static readonly InventoryCategory RACKNAME = new InventoryCategory("RACKNAME");
        public static readonly InventoryCategory UNITNAME = new InventoryCategory("UNITNAME");
        /// <summary>
        /// IOCNETPORTCOUNT and IOCNETBIDWIDTH are kept exactly as spelled, and their strings match
        /// those spellings. Renaming a field here should go together with changing its string
        /// argument, and the other way round. The compiler checks neither, and nothing in this
        /// class would notice if a name and its text drifted apart.
        /// </summary>
        public static readonly InventoryCategory IOCNETPORTCOUNT = new InventoryCategory("IOCNETPORTCOUNT");
        public static readonly InventoryCategory IOCNETBIDWIDTH = new InventoryCategory("IOCNETBIDWIDTH");
        public static readonly InventoryCategory LIBRARIES = new InventoryCategory("LIBRARIES");
        public static readonly InventoryCategory LOCATION = new InventoryCategory("LOCATION");
        /// <summary>
        /// EDGE_COUNT_MAX here and EDGE_NUMBER_MAX further down are two different entries with two
        /// different strings, not aliases of one another. The class offers no mapping between
        /// near-synonyms and treats every spelling as a category of its own. Code that selects one
        /// of them must pick the exact text it needs.
        /// </summary>
        public static readonly InventoryCategory EDGE_COUNT_MAX = new InventoryCategory("EDGE_COUNT_MAX");
        public static readonly InventoryCategory VERSION = new InventoryCategory("VERSION");
        /// <summary>
        /// TEST_I16 through TEST_V continue the family that TEST_I8 began, with each suffix kept
        /// verbatim in both the field name and the string. Together with TEST and TEST_S further
        /// down, they are ordinary public entries. Nothing in the class marks them as different,
        /// limits where they may be read, or leaves them out of initialization.
        /// </summary>
        public static readonly InventoryCategory TEST_I16 = new InventoryCategory("TEST_I16");
        public static readonly InventoryCategory TEST_I32 = new InventoryCategory("TEST_I32");
        public static readonly InventoryCategory TEST_I64 = new InventoryCategory("TEST_I64");
        public static readonly InventoryCategory TEST_UI8 = new InventoryCategory("TEST_UI8");
        public static readonly InventoryCategory TEST_UI16 = new InventoryCategory("TEST_UI16");
        public static readonly InventoryCategory TEST_UI32 = new InventoryCategory("TEST_UI32");
        public static readonly InventoryCategory TEST_UI64 = new InventoryCategory("TEST_UI64");
        public static readonly InventoryCategory TEST_F32 = new InventoryCategory("TEST_F32");
        public static readonly InventoryCategory TEST_F64 = new InventoryCategory("TEST_F64");
        public static readonly InventoryCategory TEST_V = new InventoryCategory("TEST_V");
        public static readonly InventoryCategory PROGRAMS = new InventoryCategory("PROGRAMS");
        public static readonly InventoryCategory IODRIVERS = new InventoryCategory("IODRIVERS");
        /// <summary>
        /// MCM_TIME_PER_TIC_GLOBAL and MCM_TIME_PER_TIC_LOCAL form a GLOBAL/LOCAL pair, and
        /// SYSTEM_TIME_PER_TIC_GLOBAL and SYSTEM_TIME_PER_TIC_LOCAL repeat it further on with a
        /// different prefix. The four are independent objects with four different strings. Using an
        /// MCM_ field where the SYSTEM_ one is meant passes a different text, even though the
        /// suffixes match.
        /// </summary>
        public static readonly InventoryCategory MCM_TIME_PER_TIC_GLOBAL = new InventoryCategory("MCM_TIME_PER_TIC_GLOBAL");
        public static readonly InventoryCategory MCM_TIME_PER_TIC_LOCAL = new InventoryCategory("MCM_TIME_PER_TIC_LOCAL");
        public static readonly InventoryCategory IOHARDWARE = new InventoryCategory("IOHARDWARE");
        public static readonly InventoryCategory IOCHANNEL = new InventoryCategory("IOCHANNEL");
        /// <summary>
        /// IOCNET_ADDRESS uses an underscore, while IOCNET and IOCNETPORTCOUNT do not.
        /// IOMNET_ADDRESS at the very end of the list differs from it by a single letter. All of
        /// these are separate fields whose strings follow their own spelling, so a typo in a field
        /// reference can compile and still select a different category.
        /// </summary>
        public static readonly InventoryCategory IOCNET_ADDRESS = new InventoryCategory("IOCNET_ADDRESS");
        public static readonly InventoryCategory SIGNAL_NAME = new InventoryCategory("SIGNAL_NAME");
        public static readonly InventoryCategory REFERENCE_NAME = new InventoryCategory("REFERENCE_NAME");
        public static readonly InventoryCategory CHANNEL_NAME_PREFIX = new InventoryCategory("CHANNEL_NAME_PREFIX");
        public static readonly InventoryCategory FLASH = new InventoryCategory("FLASH");
        public static readonly InventoryCategory RAM = new InventoryCategory("RAM");
        /// <summary>
        /// VOLTAGE_MIN puts the bound after the quantity, and VOLTAGE_MAX follows the same pattern.
        /// MIN_VOLTAGE and MAX_VOLTAGE later put the bound first. That gives four distinct fields
        /// and four distinct strings built around one word. None of them is derived from or checked
        /// against another, so code choosing a voltage bound must choose the spelling it means.
        /// </summary>
        public static readonly InventoryCategory VOLTAGE_MIN = new InventoryCategory("VOLTAGE_MIN");
        public static readonly InventoryCategory FLASHDRIVE = new InventoryCategory("FLASHDRIVE");
        public static readonly InventoryCategory RAMDRIVE = new InventoryCategory("RAMDRIVE");
        public static readonly InventoryCategory IOCNET = new InventoryCategory("IOCNET");
        public static readonly InventoryCategory IPADDRESS = new InventoryCategory("IPADDRESS");
        /// <summary>
        /// SERIAL_NUMBER, SERIAL_NUMBER_PLUGON and the bare SERIAL further down share a stem but
        /// produce three unrelated strings. Nothing ties them together: no field is built from
        /// another, and there is no shared prefix constant that the three are composed from.
        /// </summary>
        public static readonly InventoryCategory SERIAL_NUMBER = new InventoryCategory("SERIAL_NUMBER");
        public static readonly InventoryCategory WIRING = new InventoryCategory("WIRING");
        public static readonly InventoryCategory BOARD_WIRING = new InventoryCategory("BOARD_WIRING");
        /// <summary>
        /// LED_CONTROL_UNIT_BASE_ADDRESS belongs to a set of entries ending in BASE_ADDRESS that is
        /// spread through the list. The others are BASE_ADDRESS, CHANNEL_BONDING_BASE_ADDRESS,
        /// RELAY_CONTROL_BASE_ADDRESS, TRANSCEIVER_SELECT_BASE_ADDRESS, IP_CORE_BASE_ADDRESS and
        /// FPGA_CONF_UNIT_BASE_ADDRESS. BASE_ADDRESS_SELECT and BASE_ADDRESS_CONTROL put the words
        /// first instead. The class exposes no array or list of entries, so gathering such a group
        /// means naming each field or reflecting over the public static fields.
        /// </summary>
        public static readonly InventoryCategory LED_CONTROL_UNIT_BASE_ADDRESS = new InventoryCategory("LED_CONTROL_UNIT_BASE_ADDRESS");
        public static readonly InventoryCategory INTERNAL_WIRING = new InventoryCategory("INTERNAL_WIRING");
        public static readonly InventoryCategory PS_WATCHDOG_TIMEOUT = new InventoryCategory("PS_WATCHDOG_TIMEOUT");
        public static readonly InventoryCategory POSLOAD_NAME = new InventoryCategory("POSLOAD_NAME");
        public static readonly InventoryCategory NEGLOAD_NAME = new InventoryCategory("NEGLOAD_NAME");
        public static readonly InventoryCategory MODULE = new InventoryCategory("MODULE");
        /// <summary>
        /// PWM_OUT is one of several PWM-prefixed entries, alongside PWM_IN, PWM_MASK, PWM_SUPPLY
        /// and PWM_SYNCH_ANALOG_IN further down. FREQUENCY_MAX_D2PWM carries the letters only as a
        /// suffix. A search by prefix alone therefore misses that one, while a search by substring
        /// catches it.
        /// </summary>
        public static readonly InventoryCategory PWM_OUT = new InventoryCategory("PWM_OUT");
        public static readonly InventoryCategory UPDATE_COUNTER = new InventoryCategory("UPDATE_COUNTER");
        public static readonly InventoryCategory SYSTEM_TIME_PER_TIC_GLOBAL = new InventoryCategory("SYSTEM_TIME_PER_TIC_GLOBAL");
        public static readonly InventoryCategory SYSTEM_TIME_PER_TIC_LOCAL = new InventoryCategory("SYSTEM_TIME_PER_TIC_LOCAL");
        public static readonly InventoryCategory NETWORK = new InventoryCategory("NETWORK");
        public static readonly InventoryCategory SLOT = new InventoryCategory("SLOT");
        public static readonly InventoryCategory DEADBAND_MAX = new InventoryCategory("DEADBAND_MAX");
        public static readonly InventoryCategory DEADBAND_MIN = new InventoryCategory("DEADBAND_MIN");
        public static readonly InventoryCategory PWM_IN = new InventoryCategory("PWM_IN");
        public static readonly InventoryCategory RSIM = new InventoryCategory("RSIM");
        /// <summary>
        /// DAC_VOLTAGE_GAIN through DAC_CURRENT_OFFSET cover the four combinations of VOLTAGE or
        /// CURRENT with GAIN or OFFSET, each as a separate entry. More DAC entries appear later:
        /// DAC_BIT_WIDTH, DAC_BITWIDTH, DAC_UPDATEPERIOD_MIN, DAC_CORRECTION,
        /// DAC_CORRECTION_POSITIVE and DAC_CORRECTION_NEGATIVE. MIN_DAC and MAX_DAC place the word
        /// last instead.
        /// </summary>
        public static readonly InventoryCategory DAC_VOLTAGE_GAIN = new InventoryCategory("DAC_VOLTAGE_GAIN");
        public static readonly InventoryCategory DAC_VOLTAGE_OFFSET = new InventoryCategory("DAC_VOLTAGE_OFFSET");
        public static readonly InventoryCategory DAC_CURRENT_GAIN = new InventoryCategory("DAC_CURRENT_GAIN");
        public static readonly InventoryCategory DAC_CURRENT_OFFSET = new InventoryCategory("DAC_CURRENT_OFFSET");
        /// <summary>
        /// FPGA has several relatives spread through the list: FPGAFIRMWARE without an underscore,
        /// BUSFPGA, FPGA_TYPE, FPGA_CLOCK, FPGA_CONF_UNIT_BASE_ADDRESS and ACTIVE_FPGA. Each yields
        /// its own string, so the plain FPGA entry stands for none of the others, and looking up
        /// one does not reach the rest.
        /// </summary>
        public static readonly InventoryCategory FPGA = new InventoryCategory("FPGA");
        public static readonly InventoryCategory VOLTAGE_MAX = new InventoryCategory("VOLTAGE_MAX");
        public static readonly InventoryCategory CURRENT_MIN = new InventoryCategory("CURRENT_MIN");
        public static readonly InventoryCategory CURRENT_MAX = new InventoryCategory("CURRENT_MAX");
        public static readonly InventoryCategory PRODUCT = new InventoryCategory("PRODUCT");
        public static readonly InventoryCategory ARCHITECTURE = new InventoryCategory("ARCHITECTURE");
        public static readonly InventoryCategory INTERNAL_LOAD = new InventoryCategory("INTERNAL_LOAD");
        public static readonly InventoryCategory SUBNET_MASK = new InventoryCategory("SUBNET_MASK");
        public static readonly InventoryCategory PORT_RANGE_MIN = new InventoryCategory("PORT_RANGE_MIN");
        public static readonly InventoryCategory PORT_RANGE_MAX = new InventoryCategory("PORT_RANGE_MAX");
        public static readonly InventoryCategory IP_CONFIG_MODE = new InventoryCategory("IP_CONFIG_MODE");
        public static readonly InventoryCategory INTERFACETYPE = new InventoryCategory("INTERFACETYPE");
        public static readonly InventoryCategory PROTOCOLTYPE = new InventoryCategory("PROTOCOLTYPE");
        public static readonly InventoryCategory HOSTINTERFACE = new InventoryCategory("HOSTINTERFACE");
        public static readonly InventoryCategory FPGAFIRMWARE = new InventoryCategory("FPGAFIRMWARE");
        /// <summary>
        /// DIGITAL_WORD_IN has its counterpart DIGITAL_WORD_OUT much further down, as ANALOG_IN and
        /// ANALOG_OUT also sit apart. PWM_IN and PWM_OUT are separated as well. Pairs are not
        /// placed next to each other, so checking that both halves of a pair exist means searching
        /// for each name rather than reading neighbouring lines.
        /// </summary>
        public static readonly InventoryCategory DIGITAL_WORD_IN = new InventoryCategory("DIGITAL_WORD_IN");
        /// <summary>
        /// VERSION_HISTORY is one of several version-related entries. The others are VERSION,
        /// PRODUCT_VERSION, TEMPLATE_VERSION, MCM_CODE_VERSION, CORE_VERSION and IPCTRL_VERSION,
        /// and PCB_VERSION_WRITE_ADDR contains the word in the middle. Each is its own category
        /// with its own string. The class neither relates them nor ranks one above another.
        /// </summary>
        public static readonly InventoryCategory VERSION_HISTORY = new InventoryCategory("VERSION_HISTORY");
        public static readonly InventoryCategory CHANNEL_NUMBER = new InventoryCategory("CHANNEL_NUMBER");
        public static readonly InventoryCategory PRODUCT_VERSION = new InventoryCategory("PRODUCT_VERSION");
        public static readonly InventoryCategory BYTE_ORDER = new InventoryCategory("BYTE_ORDER");
        public static readonly InventoryCategory DISPLAY_NAME = new InventoryCategory("DISPLAY_NAME");
        public static readonly InventoryCategory L1_CACHE = new InventoryCategory("L1_CACHE");
        public static readonly InventoryCategory L2_CACHE = new InventoryCategory("L2_CACHE");
        public static readonly InventoryCategory FLASH_FAMILY = new InventoryCategory("FLASH_FAMILY");
        public static readonly InventoryCategory ADDRESS = new InventoryCategory("ADDRESS");
        public static readonly InventoryCategory SIZE = new InventoryCategory("SIZE");
        public static readonly InventoryCategory PAGE_SIZE = new InventoryCategory("PAGE_SIZE");
        /// <summary>
        /// BIT_WIDTH is the unprefixed form. TIMER_BIT_WIDTH, TIME_STAMP_BIT_WIDTH, DAC_BIT_WIDTH,
        /// ADC_BIT_WIDTH, DIG_FILTER_BIT_WIDTH and DIG_FILTER_COEFF_BIT_WIDTH add a prefix, while
        /// DAC_BITWIDTH and ADC_BITWIDTH drop the underscore. Entries ending in WORD_WIDTH form a
        /// separate family, so a width lookup has to name the exact variant it needs.
        /// </summary>
        public static readonly InventoryCategory BIT_WIDTH = new InventoryCategory("BIT_WIDTH");
        public static readonly InventoryCategory BACKUP_ADDRESS = new InventoryCategory("BACKUP_ADDRESS");
        public static readonly InventoryCategory BOARDHW = new InventoryCategory("BOARDHW");
        public static readonly InventoryCategory GLOBAL = new InventoryCategory("GLOBAL");
        public static readonly InventoryCategory BOARD_PROTECTION = new InventoryCategory("BOARD_PROTECTION");
        public static readonly InventoryCategory POWER_SUPPLY = new InventoryCategory("POWER_SUPPLY");
        public static readonly InventoryCategory IO_RESET = new InventoryCategory("IO_RESET");
        public static readonly InventoryCategory RELAY_CONTROLLER = new InventoryCategory("RELAY_CONTROLLER");
        public static readonly InventoryCategory IO_FUSE = new InventoryCategory("IO_FUSE");
        public static readonly InventoryCategory IO_STROBE = new InventoryCategory("IO_STROBE");
        public static readonly InventoryCategory IO_GLOBAL = new InventoryCategory("IO_GLOBAL");
        public static readonly InventoryCategory IO_ERROR = new InventoryCategory("IO_ERROR");
        public static readonly InventoryCategory MCM = new InventoryCategory("MCM");
        public static readonly InventoryCategory REAL_TIME_MEMORY = new InventoryCategory("REAL_TIME_MEMORY");
        /// <summary>
        /// CURRENT_SINK, VOLTAGE_OUTPUT and PUSH_PULL are created exactly like every other entry;
        /// nothing in the class sorts the list into kinds. PUSHPULL_OFFSET later drops the
        /// underscore between the two words. That entry therefore does not share the PUSH_PULL
        /// prefix, and code that builds one name from the other by appending text would not produce
        /// it.
        /// </summary>
        public static readonly InventoryCategory CURRENT_SINK = new InventoryCategory("CURRENT_SINK");
        public static readonly InventoryCategory VOLTAGE_OUTPUT = new InventoryCategory("VOLTAGE_OUTPUT");
        public static readonly InventoryCategory PUSH_PULL = new InventoryCategory("PUSH_PULL");
        /// <summary>
        /// FUSES, FUSE, IO_FUSE, FUSES_OFFSET, FUSE_MASK, FUSE_TYPE and FUSE_STATE all differ,
        /// including by the plural ending. FUSES and FUSE are distinct objects, and their strings
        /// differ by one trailing letter. Choosing the wrong one compiles without complaint.
        /// </summary>
        public static readonly InventoryCategory FUSES = new InventoryCategory("FUSES");
        /// <summary>
        /// FIU is joined later by FIU_MASK, FIU_MASK_A through FIU_MASK_D, FIU_OFFSET and
        /// FIU_LED_OFFSET. The lettered masks are four independent fields rather than an indexed
        /// set. Code holding a letter such as C must select FIU_MASK_C itself, because the class
        /// offers no lookup from a letter to a field.
        /// </summary>
        public static readonly InventoryCategory FIU = new InventoryCategory("FIU");
        public static readonly InventoryCategory NOISE = new InventoryCategory("NOISE");
        public static readonly InventoryCategory TRIGGER_INPUT = new InventoryCategory("TRIGGER_INPUT");
        public static readonly InventoryCategory IOFUNCTIONS = new InventoryCategory("IOFUNCTIONS");
        public static readonly InventoryCategory ANALOG_OUT = new InventoryCategory("ANALOG_OUT");
        public static readonly InventoryCategory RESISTOR_OUT = new InventoryCategory("RESISTOR_OUT");
        public static readonly InventoryCategory WAVETABLE_OUT = new InventoryCategory("WAVETABLE_OUT");
        public static readonly InventoryCategory ENCODER_OUT = new InventoryCategory("ENCODER_OUT");
        public static readonly InventoryCategory DIGITAL_WORD_OUT = new InventoryCategory("DIGITAL_WORD_OUT");
        public static readonly InventoryCategory TYPE_INFO = new InventoryCategory("TYPE_INFO");
        public static readonly InventoryCategory MAX_BUSCLOCK = new InventoryCategory("MAX_BUSCLOCK");
        /// <summary>
        /// BAUDRATE_MIN and BAUDRATE_MAX put the bound after the word, while MIN_BAUDRATE and
        /// MAX_BAUDRATE further down put it first. That makes four separate categories. None is
        /// built from another, and the class does not treat the two spellings as the same bound.
        /// </summary>
        public static readonly InventoryCategory BAUDRATE_MIN = new InventoryCategory("BAUDRATE_MIN");
        public static readonly InventoryCategory BAUDRATE_MAX = new InventoryCategory("BAUDRATE_MAX");
        public static readonly InventoryCategory SAMPLE_POINT_MIN = new InventoryCategory("SAMPLE_POINT_MIN");
        public static readonly InventoryCategory SAMPLE_POINT_MAX = new InventoryCategory("SAMPLE_POINT_MAX");
        /// <summary>
        /// HAS_SILENT_MODE and the other entries beginning with HAS_ read like yes-or-no questions.
        /// Each is still only an InventoryCategory made from its own name. No field in the class
        /// stores an answer, a flag, a number or a limit, so MIN, MAX and HAS in a name describe
        /// the category, never a value held here.
        /// </summary>
        public static readonly InventoryCategory HAS_SILENT_MODE = new InventoryCategory("HAS_SILENT_MODE");
        public static readonly InventoryCategory HAS_HW_TIMESTAMPING = new InventoryCategory("HAS_HW_TIMESTAMPING");
        public static readonly InventoryCategory HAS_AUTO_BUS_OFF_RECOVERY = new InventoryCategory("HAS_AUTO_BUS_OFF_RECOVERY");
        public static readonly InventoryCategory HAS_LOOPBACK_MODE = new InventoryCategory("HAS_LOOPBACK_MODE");
        /// <summary>
        /// NUM_TX_MAILBOXES and NUM_ERROR_FRAME_GENERATORS start with NUM_, while MAX_NUM_RX_BUFFER
        /// and MAX_NUM_TX_BUFFER near the end start with MAX_NUM_, and NUMBER_OF_CHANNELS spells
        /// the word out. These prefixes are part of each string as written. Nothing shortens or
        /// normalizes them when the objects are created.
        /// </summary>
        public static readonly InventoryCategory NUM_TX_MAILBOXES = new InventoryCategory("NUM_TX_MAILBOXES");
        public static readonly InventoryCategory TX_FIFO_DEPTH = new InventoryCategory("TX_FIFO_DEPTH");
        public static readonly InventoryCategory RX_FIFO_DEPTH = new InventoryCategory("RX_FIFO_DEPTH");
        public static readonly InventoryCategory TIME_TRIGGERED_TRANSMISSION_AVAILABLE = new InventoryCategory("TIME_TRIGGERED_TRANSMISSION_AVAILABLE");
        public static readonly InventoryCategory NUM_ERROR_FRAME_GENERATORS = new InventoryCategory("NUM_ERROR_FRAME_GENERATORS");
        public static readonly InventoryCategory HAS_BUS_STATISTIC = new InventoryCategory("HAS_BUS_STATISTIC");
        public static readonly InventoryCategory HAS_BAUDRATE_DETECTION = new InventoryCategory("HAS_BAUDRATE_DETECTION");
        public static readonly InventoryCategory HAS_AUTOMATIC_DRIVER_ENABLE = new InventoryCategory("HAS_AUTOMATIC_DRIVER_ENABLE");
        /// <summary>
        /// HAS_ENHANCED_RX_FIFO_TRIGGER_MODE sits here, while its TX counterpart,
        /// HAS_ENHANCED_TX_FIFO_TRIGGER_MODE, appears much later in the list. Position has no
        /// effect on either value. Each field is still created from its own name, whatever lies
        /// between them.
        /// </summary>
        public static readonly InventoryCategory HAS_ENHANCED_RX_FIFO_TRIGGER_MODE = new InventoryCategory("HAS_ENHANCED_RX_FIFO_TRIGGER_MODE");
        public static readonly InventoryCategory HAS_ENHANCED_RX_FIFO = new InventoryCategory("HAS_ENHANCED_RX_FIFO");
        public static readonly InventoryCategory HAS_ENHANCED_TX_FIFO = new InventoryCategory("HAS_ENHANCED_TX_FIFO");
        public static readonly InventoryCategory ADDRESS_OFFSET = new InventoryCategory("ADDRESS_OFFSET");
        public static readonly InventoryCategory BOARD_TYPE = new InventoryCategory("BOARD_TYPE");
        public static readonly InventoryCategory PLL = new InventoryCategory("PLL");
        public static readonly InventoryCategory EXTERNAL_CLOCK = new InventoryCategory("EXTERNAL_CLOCK");
        /// <summary>
        /// Frequency bounds come in many spellings: MIN_OUTPUT_FREQUENCY, MAX_OUTPUT_FREQUENCY,
        /// OUTPUT_FREQUENCY_MAX, FREQUENCY_MIN, FREQUENCY_MAX, INPUT_FREQUENCY_MAX,
        /// FREQUENCY_MAX_D2PWM, MINIMUM_FREQUENCY_MIN and MINIMUM_FREQUENCY_MAX. Each is a separate
        /// object and string. For example, MAX_OUTPUT_FREQUENCY and OUTPUT_FREQUENCY_MAX contain
        /// the same words in a different order and still yield different texts.
        /// </summary>
        public static readonly InventoryCategory MIN_OUTPUT_FREQUENCY = new InventoryCategory("MIN_OUTPUT_FREQUENCY");
        public static readonly InventoryCategory MAX_OUTPUT_FREQUENCY = new InventoryCategory("MAX_OUTPUT_FREQUENCY");
        public static readonly InventoryCategory ADJUST_FEATURE_AVAILABLE = new InventoryCategory("ADJUST_FEATURE_AVAILABLE");
        public static readonly InventoryCategory ADJUST_FEATURE_RANGE = new InventoryCategory("ADJUST_FEATURE_RANGE");
        public static readonly InventoryCategory PLL_IC = new InventoryCategory("PLL_IC");
        /// <summary>
        /// TRANSCEIVER_FTCAN starts a family that continues with TRANSCEIVER_IC, TRANSCEIVER_HSCAN,
        /// TRANSCEIVER_RS232, TRANSCEIVER_RS422, TRANSCEIVER_RS485, TRANSCEIVER_LIN,
        /// TRANSCEIVER_TTL, TRANSCEIVER_FLEXRAY and, much later, TRANSCEIVER_PIGGYBACK_IF.
        /// TRCV_OUT_CONF_DEFAULT and TRCV_OUT_STATE_DEFAULT use a shortened prefix instead. A
        /// prefix search for TRANSCEIVER_ does not find those two.
        /// </summary>
        public static readonly InventoryCategory TRANSCEIVER_FTCAN = new InventoryCategory("TRANSCEIVER_FTCAN");
        public static readonly InventoryCategory MIN_VOLTAGE = new InventoryCategory("MIN_VOLTAGE");
        public static readonly InventoryCategory MAX_VOLTAGE = new InventoryCategory("MAX_VOLTAGE");
        public static readonly InventoryCategory MIN_BAUDRATE = new InventoryCategory("MIN_BAUDRATE");
        public static readonly InventoryCategory MAX_BAUDRATE = new InventoryCategory("MAX_BAUDRATE");
        public static readonly InventoryCategory TRANSCEIVER_IC = new InventoryCategory("TRANSCEIVER_IC");
        public static readonly InventoryCategory SELECTABLE_TERMINATION = new InventoryCategory("SELECTABLE_TERMINATION");
        /// <summary>
        /// PARALLELTERM_AB and PARALLELTERM_CD join their words, while PARALLEL_TERMINATION much
        /// further down splits them and spells the second word in full. The three are unrelated as
        /// far as this class is concerned. The two lettered entries are separate fields, not parts
        /// of one value.
        /// </summary>
        public static readonly InventoryCategory PARALLELTERM_AB = new InventoryCategory("PARALLELTERM_AB");
        public static readonly InventoryCategory PARALLELTERM_CD = new InventoryCategory("PARALLELTERM_CD");
        public static readonly InventoryCategory TERM_OVERCURRENT = new InventoryCategory("TERM_OVERCURRENT");
        public static readonly InventoryCategory OVERVOLTAGE_PROTECTION = new InventoryCategory("OVERVOLTAGE_PROTECTION");
        public static readonly InventoryCategory TRANSCEIVER_HSCAN = new InventoryCategory("TRANSCEIVER_HSCAN");
        public static readonly InventoryCategory TRANSCEIVER_RS232 = new InventoryCategory("TRANSCEIVER_RS232");
        public static readonly InventoryCategory TRANSCEIVER_RS422 = new InventoryCategory("TRANSCEIVER_RS422");
        public static readonly InventoryCategory TRANSCEIVER_RS485 = new InventoryCategory("TRANSCEIVER_RS485");
        public static readonly InventoryCategory TRANSCEIVER_LIN = new InventoryCategory("TRANSCEIVER_LIN");
        public static readonly InventoryCategory TRANSCEIVER_TTL = new InventoryCategory("TRANSCEIVER_TTL");
        public static readonly InventoryCategory TRANSCEIVER_FLEXRAY = new InventoryCategory("TRANSCEIVER_FLEXRAY");
        public static readonly InventoryCategory SYSTEM_CLOCK_FREQUENCY = new InventoryCategory("SYSTEM_CLOCK_FREQUENCY");
        public static readonly InventoryCategory SERIAL_NUMBER_PLUGON = new InventoryCategory("SERIAL_NUMBER_PLUGON");
        public static readonly InventoryCategory SLOT_COUNT = new InventoryCategory("SLOT_COUNT");
        public static readonly InventoryCategory TIMER_BIT_WIDTH = new InventoryCategory("TIMER_BIT_WIDTH");
        /// <summary>
        /// TIME_STAMP_BIT_WIDTH, TIME_STAMP_MAX and TIME_STAMP_MEM write the words separately,
        /// while TIMESTAMP and HAS_HW_TIMESTAMPING join them. ANGLE_STAMP_MEM follows the split
        /// form. Code that builds a name by adding a suffix to one stem reaches only half of these
        /// entries.
        /// </summary>
        public static readonly InventoryCategory TIME_STAMP_BIT_WIDTH = new InventoryCategory("TIME_STAMP_BIT_WIDTH");
        public static readonly InventoryCategory PROTECTION_VOLTAGE = new InventoryCategory("PROTECTION_VOLTAGE");
        public static readonly InventoryCategory PROTECTION_CURRENT = new InventoryCategory("PROTECTION_CURRENT");
        public static readonly InventoryCategory CHANNEL_DOUBLING_FACTOR = new InventoryCategory("CHANNEL_DOUBLING_FACTOR");
        public static readonly InventoryCategory MEMORY_ADDRESS = new InventoryCategory("MEMORY_ADDRESS");
        public static readonly InventoryCategory MEMORY_SIZE = new InventoryCategory("MEMORY_SIZE");
        public static readonly InventoryCategory SUPPLY_MASK = new InventoryCategory("SUPPLY_MASK");
        public static readonly InventoryCategory PWM_MASK = new InventoryCategory("PWM_MASK");
        /// <summary>
        /// SETTLE_TIME here and SETTLING_TIME further down are two entries with two strings.
        /// TIME_OUT here and TIMEOUT further down are likewise separate. Each of these pairs
        /// differs only in spelling, so picking the wrong field of a pair silently passes the other
        /// text.
        /// </summary>
        public static readonly InventoryCategory SETTLE_TIME = new InventoryCategory("SETTLE_TIME");
        public static readonly InventoryCategory TIME_OUT = new InventoryCategory("TIME_OUT");
        public static readonly InventoryCategory GLOBAL_RESET_MASK = new InventoryCategory("GLOBAL_RESET_MASK");
        public static readonly InventoryCategory CHANNEL_MASK = new InventoryCategory("CHANNEL_MASK");
        public static readonly InventoryCategory BASE_ADDRESS = new InventoryCategory("BASE_ADDRESS");
        public static readonly InventoryCategory EVENT_BUS_WIDTH = new InventoryCategory("EVENT_BUS_WIDTH");
        public static readonly InventoryCategory EVENT_MASK_CONFIG_COUNT = new InventoryCategory("EVENT_MASK_CONFIG_COUNT");
        /// <summary>
        /// DATA_MEMORY, TIME_MEMORY and ANGLE_MEMORY each come with a SIZE and a WORD_WIDTH entry.
        /// ANGLE_WIN_MEMORY_SIZE and ANGLE_WIN_MEMORY_WORD_WIDTH later repeat the pattern.
        /// OUTPUT_REGISTER_WORD_WIDTH and the plain WORD_WIDTH stand alone. MEMORY_SIZE,
        /// MEMORY_ADDRESS and MEMORY_OFFSET carry no prefix at all.
        /// </summary>
        public static readonly InventoryCategory DATA_MEMORY_SIZE = new InventoryCategory("DATA_MEMORY_SIZE");
        public static readonly InventoryCategory DATA_MEMORY_WORD_WIDTH = new InventoryCategory("DATA_MEMORY_WORD_WIDTH");
        public static readonly InventoryCategory TIME_MEMORY_SIZE = new InventoryCategory("TIME_MEMORY_SIZE");
        public static readonly InventoryCategory TIME_MEMORY_WORD_WIDTH = new InventoryCategory("TIME_MEMORY_WORD_WIDTH");
        public static readonly InventoryCategory ANGLE_MEMORY_SIZE = new InventoryCategory("ANGLE_MEMORY_SIZE");
        public static readonly InventoryCategory ANGLE_MEMORY_WORD_WIDTH = new InventoryCategory("ANGLE_MEMORY_WORD_WIDTH");
        public static readonly InventoryCategory OUTPUT_REGISTER_WORD_WIDTH = new InventoryCategory("OUTPUT_REGISTER_WORD_WIDTH");
        public static readonly InventoryCategory RESOLUTION = new InventoryCategory("RESOLUTION");
        public static readonly InventoryCategory UPDATE_PERIOD_MIN = new InventoryCategory("UPDATE_PERIOD_MIN");
        public static readonly InventoryCategory OUTPUT_FREQUENCY_MAX = new InventoryCategory("OUTPUT_FREQUENCY_MAX");
        /// <summary>
        /// RESISTANCE is joined by RESISTANCE_MIN, RESISTANCE_MAX and, later, RESISTANCE_VALUE,
        /// while OFFSET_RESISTANCE puts its qualifier first. The five strings all differ. The bound
        /// entries are ordinary categories and impose no ordering or check on any other entry.
        /// </summary>
        public static readonly InventoryCategory RESISTANCE = new InventoryCategory("RESISTANCE");
        public static readonly InventoryCategory WORD_WIDTH = new InventoryCategory("WORD_WIDTH");
        public static readonly InventoryCategory RESISTANCE_MIN = new InventoryCategory("RESISTANCE_MIN");
        public static readonly InventoryCategory RESISTANCE_MAX = new InventoryCategory("RESISTANCE_MAX");
        public static readonly InventoryCategory OFFSET_RESISTANCE = new InventoryCategory("OFFSET_RESISTANCE");
        public static readonly InventoryCategory FIU_MASK = new InventoryCategory("FIU_MASK");
        public static readonly InventoryCategory SCALING_FACTOR = new InventoryCategory("SCALING_FACTOR");
        public static readonly InventoryCategory TRIGGER_LEVEL = new InventoryCategory("TRIGGER_LEVEL");
        /// <summary>
        /// UPDATE_PERIOD_VOLTAGE_MIN and UPDATE_PERIOD_CURRENT_MIN extend the UPDATE_PERIOD_MIN
        /// form with a middle word, and UPDATE_PERIOD_SWITCH_MIN follows the same shape.
        /// UPDATE_PERIOD_MAX appears much later, and DAC_UPDATEPERIOD_MIN joins the two words. The
        /// joined form breaks a search for UPDATE_PERIOD.
        /// </summary>
        public static readonly InventoryCategory UPDATE_PERIOD_VOLTAGE_MIN = new InventoryCategory("UPDATE_PERIOD_VOLTAGE_MIN");
        public static readonly InventoryCategory UPDATE_PERIOD_CURRENT_MIN = new InventoryCategory("UPDATE_PERIOD_CURRENT_MIN");
        public static readonly InventoryCategory FREQUENCY_MIN = new InventoryCategory("FREQUENCY_MIN");
        public static readonly InventoryCategory UPDATE_PERIOD_SWITCH_MIN = new InventoryCategory("UPDATE_PERIOD_SWITCH_MIN");
        public static readonly InventoryCategory TEMPLATE_VERSION = new InventoryCategory("TEMPLATE_VERSION");
        public static readonly InventoryCategory CPLD = new InventoryCategory("CPLD");
        public static readonly InventoryCategory TIMESTAMP = new InventoryCategory("TIMESTAMP");
        public static readonly InventoryCategory MCM_EVENT = new InventoryCategory("MCM_EVENT");
        public static readonly InventoryCategory MCM_CODE_VERSION = new InventoryCategory("MCM_CODE_VERSION");
        public static readonly InventoryCategory WAVETABLE_REPEATS_MAX = new InventoryCategory("WAVETABLE_REPEATS_MAX");
        public static readonly InventoryCategory TIMEOUT = new InventoryCategory("TIMEOUT");
        public static readonly InventoryCategory TIME_UNIT = new InventoryCategory("TIME_UNIT");
        /// <summary>
        /// DAC_BIT_WIDTH is distinct from DAC_BITWIDTH further down, just as ADC_BIT_WIDTH is
        /// distinct from ADC_BITWIDTH. Each pair differs by one underscore, and each field passes
        /// its own spelling. Choosing between them decides which exact text the created object
        /// carries.
        /// </summary>
        public static readonly InventoryCategory DAC_BIT_WIDTH = new InventoryCategory("DAC_BIT_WIDTH");
        public static readonly InventoryCategory VOLTAGE_CORRECTION_VALUE = new InventoryCategory("VOLTAGE_CORRECTION_VALUE");
        public static readonly InventoryCategory CURRENT_CORRECTION_VALUE = new InventoryCategory("CURRENT_CORRECTION_VALUE");
        public static readonly InventoryCategory SETTLING_TIME = new InventoryCategory("SETTLING_TIME");
        public static readonly InventoryCategory VOLTAGE_HYSTERESIS_TYPICAL = new InventoryCategory("VOLTAGE_HYSTERESIS_TYPICAL");
        public static readonly InventoryCategory CURRENT_HYSTERESIS_TYPICAL = new InventoryCategory("CURRENT_HYSTERESIS_TYPICAL");
        public static readonly InventoryCategory PULSE_WIDTH_MIN = new InventoryCategory("PULSE_WIDTH_MIN");
        public static readonly InventoryCategory DIGITAL_FILTER = new InventoryCategory("DIGITAL_FILTER");
        /// <summary>
        /// Digital filter entries use several prefixes: DIGITAL_FILTER, DIG_FILTER_, COEFF_,
        /// IO_DIGITAL_FILTER, IO_DF_COERAM, DIG_FILT_CONFIGURATION_OFFSET and
        /// DIGITAL_FILTER_OFFSET. DIG_FILTER_INTEGER_PLACES, DIG_FILTER_FRACTIONAL_PLACES and
        /// DIG_FILTER_SIGNBIT_MASK appear near the end. A search on any single prefix misses part
        /// of this family.
        /// </summary>
        public static readonly InventoryCategory DIG_FILTER_TYPE = new InventoryCategory("DIG_FILTER_TYPE");
        public static readonly InventoryCategory DIG_FILTER_BLOCK_COUNT = new InventoryCategory("DIG_FILTER_BLOCK_COUNT");
        public static readonly InventoryCategory COEFF_COUNT_PER_DIG_FILTER_BLOCK = new InventoryCategory("COEFF_COUNT_PER_DIG_FILTER_BLOCK");
        public static readonly InventoryCategory DIG_FILTER_COEFF_BIT_WIDTH = new InventoryCategory("DIG_FILTER_COEFF_BIT_WIDTH");
        public static readonly InventoryCategory DIG_FILTER_BIT_WIDTH = new InventoryCategory("DIG_FILTER_BIT_WIDTH");
        public static readonly InventoryCategory ANALOG_FILTER = new InventoryCategory("ANALOG_FILTER");
        public static readonly InventoryCategory ANTIALIASING_FILTER_TYPE = new InventoryCategory("ANTIALIASING_FILTER_TYPE");
        public static readonly InventoryCategory ANTIALIASING_FILTER_BANDWIDTH = new InventoryCategory("ANTIALIASING_FILTER_BANDWIDTH");
        public static readonly InventoryCategory ANTIALIASING_FILTER_ORDER = new InventoryCategory("ANTIALIASING_FILTER_ORDER");
        public static readonly InventoryCategory ANALOG_IN = new InventoryCategory("ANALOG_IN");
        /// <summary>
        /// ADC_SAMPLE_TIME and ADC_SAMPLETIME_MIN, added later, split and join the same words
        /// differently. The ADC_ block here is followed later by ADC_RESOLUTION_GAIN1,
        /// ADC_CORRECTION_GAIN1, ADC_BITWIDTH, ADC_OFFSET and ADC_CORRECTION. Members of one family
        /// are therefore not all declared together.
        /// </summary>
        public static readonly InventoryCategory ADC_SAMPLE_TIME = new InventoryCategory("ADC_SAMPLE_TIME");
        public static readonly InventoryCategory ADC_PROCESSING_TIME = new InventoryCategory("ADC_PROCESSING_TIME");
        public static readonly InventoryCategory ADC_DELAY_TIME_OFFSET = new InventoryCategory("ADC_DELAY_TIME_OFFSET");
        public static readonly InventoryCategory ADC_BIT_WIDTH = new InventoryCategory("ADC_BIT_WIDTH");
        public static readonly InventoryCategory ADC_VOLTAGE_LIMIT = new InventoryCategory("ADC_VOLTAGE_LIMIT");
        public static readonly InventoryCategory ADC_CURRENT_LIMIT = new InventoryCategory("ADC_CURRENT_LIMIT");
        public static readonly InventoryCategory ADC_VOLTAGE_INPUT_MAX = new InventoryCategory("ADC_VOLTAGE_INPUT_MAX");
        public static readonly InventoryCategory ADC_VOLTAGE_INPUT_MIN = new InventoryCategory("ADC_VOLTAGE_INPUT_MIN");
        public static readonly InventoryCategory ADC_CURRENT_INPUT_MAX = new InventoryCategory("ADC_CURRENT_INPUT_MAX");
        public static readonly InventoryCategory ADC_CURRENT_INPUT_MIN = new InventoryCategory("ADC_CURRENT_INPUT_MIN");
        /// <summary>
        /// VOLTAGE_ADC_FILTER_CORRECTION and its three neighbours place the quantity first and ADC
        /// second. ADC_CORRECTION and ADC_CORRECTION_GAIN1 place ADC first, and
        /// VOLTAGE_CORRECTION_VALUE and CURRENT_CORRECTION_VALUE omit it. These seven correction
        /// strings share words but not structure, so each has to be referenced by its exact field.
        /// </summary>
        public static readonly InventoryCategory VOLTAGE_ADC_FILTER_CORRECTION = new InventoryCategory("VOLTAGE_ADC_FILTER_CORRECTION");
        public static readonly InventoryCategory VOLTAGE_ADC_CORRECTION = new InventoryCategory("VOLTAGE_ADC_CORRECTION");
        public static readonly InventoryCategory CURRENT_ADC_FILTER_CORRECTION = new InventoryCategory("CURRENT_ADC_FILTER_CORRECTION");
        public static readonly InventoryCategory CURRENT_ADC_CORRECTION = new InventoryCategory("CURRENT_ADC_CORRECTION");
        public static readonly InventoryCategory TIME_STAMP_MAX = new InventoryCategory("TIME_STAMP_MAX");
        public static readonly InventoryCategory MEASURE_DELAY_TIME_MAX = new InventoryCategory("MEASURE_DELAY_TIME_MAX");
        public static readonly InventoryCategory MEASURE_DELAY_TIME_MIN = new InventoryCategory("MEASURE_DELAY_TIME_MIN");
        public static readonly InventoryCategory MINIMUM_FREQUENCY_MAX = new InventoryCategory("MINIMUM_FREQUENCY_MAX");
        public static readonly InventoryCategory MINIMUM_FREQUENCY_MIN = new InventoryCategory("MINIMUM_FREQUENCY_MIN");
        public static readonly InventoryCategory FREQUENCY_MAX = new InventoryCategory("FREQUENCY_MAX");
        public static readonly InventoryCategory PWM_SYNCH_ANALOG_IN = new InventoryCategory("PWM_SYNCH_ANALOG_IN");
        public static readonly InventoryCategory PARALLEL_TERMINATION = new InventoryCategory("PARALLEL_TERMINATION");
        public static readonly InventoryCategory HAS_ENHANCED_TX_FIFO_TRIGGER_MODE = new InventoryCategory("HAS_ENHANCED_TX_FIFO_TRIGGER_MODE");
        public static readonly InventoryCategory IO_STATUS_LED_PLUGON = new InventoryCategory("IO_STATUS_LED_PLUGON");
        public static readonly InventoryCategory IO_DF_COERAM = new InventoryCategory("IO_DF_COERAM");
        public static readonly InventoryCategory THRESHOLD_FOR_DIGITAL_IN_FUNCTIONALITIES = new InventoryCategory("THRESHOLD_FOR_DIGITAL_IN_FUNCTIONALITIES");
        public static readonly InventoryCategory POWER_SWITCH = new InventoryCategory("POWER_SWITCH");
        public static readonly InventoryCategory MCM_REGISTER = new InventoryCategory("MCM_REGISTER");
        public static readonly InventoryCategory CONFIGURATION_REGISTER = new InventoryCategory("CONFIGURATION_REGISTER");
        public static readonly InventoryCategory CURRENT_IN_MAX = new InventoryCategory("CURRENT_IN_MAX");
        /// <summary>
        /// ADC_RESOLUTION_GAIN1, ADC_RESOLUTION_GAIN24 and the matching ADC_CORRECTION pair keep
        /// the digits as part of the string. They are not parameters. Supporting another gain would
        /// need a new field with its own name and text, because nothing here builds a category from
        /// a number.
        /// </summary>
        public static readonly InventoryCategory ADC_RESOLUTION_GAIN1 = new InventoryCategory("ADC_RESOLUTION_GAIN1");
        public static readonly InventoryCategory ADC_RESOLUTION_GAIN24 = new InventoryCategory("ADC_RESOLUTION_GAIN24");
        public static readonly InventoryCategory ADC_CORRECTION_GAIN1 = new InventoryCategory("ADC_CORRECTION_GAIN1");
        public static readonly InventoryCategory ADC_CORRECTION_GAIN24 = new InventoryCategory("ADC_CORRECTION_GAIN24");
        public static readonly InventoryCategory CHANNEL_BONDING_BASE_ADDRESS = new InventoryCategory("CHANNEL_BONDING_BASE_ADDRESS");
        public static readonly InventoryCategory RELAY_CONTROL_BASE_ADDRESS = new InventoryCategory("RELAY_CONTROL_BASE_ADDRESS");
        public static readonly InventoryCategory TRANSCEIVER_SELECT_BASE_ADDRESS = new InventoryCategory("TRANSCEIVER_SELECT_BASE_ADDRESS");
        public static readonly InventoryCategory BASE_ADDRESS_SELECT = new InventoryCategory("BASE_ADDRESS_SELECT");
        public static readonly InventoryCategory BASE_ADDRESS_CONTROL = new InventoryCategory("BASE_ADDRESS_CONTROL");
        public static readonly InventoryCategory SUPPORTED_FAILURE_CLASSES = new InventoryCategory("SUPPORTED_FAILURE_CLASSES");
        public static readonly InventoryCategory IO_DIGITAL_FILTER = new InventoryCategory("IO_DIGITAL_FILTER");
        public static readonly InventoryCategory PULSE_IN = new InventoryCategory("PULSE_IN");
        public static readonly InventoryCategory EDGE_NUMBER_MAX = new InventoryCategory("EDGE_NUMBER_MAX");
        /// <summary>
        /// REAL_TIME_MEM_CONFIGURATION_OFFSET, GAIN_CONFIGURATION_OFFSET and
        /// ANGLE_CONFIGURATION_OFFSET use the long suffix. REAL_TIME_MEM_OFFSET, GAIN_OFFSET and
        /// ANGLE_CONF_OFFSET appear later with shorter ones. Each long and short pair is two
        /// entries, so switching a caller from one spelling to the other changes the text it
        /// passes.
        /// </summary>
        public static readonly InventoryCategory REAL_TIME_MEM_CONFIGURATION_OFFSET = new InventoryCategory("REAL_TIME_MEM_CONFIGURATION_OFFSET");
        public static readonly InventoryCategory GAIN_CONFIGURATION_OFFSET = new InventoryCategory("GAIN_CONFIGURATION_OFFSET");
        public static readonly InventoryCategory ANGLE_CONFIGURATION_OFFSET = new InventoryCategory("ANGLE_CONFIGURATION_OFFSET");
        /// <summary>
        /// RT_ANGLE_MEM, RT_DATA_MEM and RT_TIME_MEM use an abbreviated prefix. REAL_TIME_MEMORY,
        /// REAL_TIME_MEM_CONFIGURATION_OFFSET and REAL_TIME_MEM_OFFSET spell it differently again.
        /// None of these strings is derived from another, and the class groups none of them.
        /// </summary>
        public static readonly InventoryCategory RT_ANGLE_MEM = new InventoryCategory("RT_ANGLE_MEM");
        public static readonly InventoryCategory POWER_SUPPLY_CONTROL = new InventoryCategory("POWER_SUPPLY_CONTROL");
        public static readonly InventoryCategory GAIN_OP = new InventoryCategory("GAIN_OP");
        public static readonly InventoryCategory DAC_BITWIDTH = new InventoryCategory("DAC_BITWIDTH");
        public static readonly InventoryCategory DAC_UPDATEPERIOD_MIN = new InventoryCategory("DAC_UPDATEPERIOD_MIN");
        public static readonly InventoryCategory DAC_CORRECTION = new InventoryCategory("DAC_CORRECTION");
        /// <summary>
        /// TIME_UNIT_CONFIGURATION_OFFSET pairs by spelling with TIME_UNIT_OFFSET near the end, and
        /// DIG_FILT_CONFIGURATION_OFFSET pairs with DIGITAL_FILTER_OFFSET. In each case two
        /// separate categories exist side by side. Nothing marks one as preferred or links one to
        /// the other.
        /// </summary>
        public static readonly InventoryCategory TIME_UNIT_CONFIGURATION_OFFSET = new InventoryCategory("TIME_UNIT_CONFIGURATION_OFFSET");
        public static readonly InventoryCategory DIG_FILT_CONFIGURATION_OFFSET = new InventoryCategory("DIG_FILT_CONFIGURATION_OFFSET");
        public static readonly InventoryCategory TIME_STAMP_MEM = new InventoryCategory("TIME_STAMP_MEM");
        public static readonly InventoryCategory ANGLE_STAMP_MEM = new InventoryCategory("ANGLE_STAMP_MEM");
        public static readonly InventoryCategory ANGLE_UNIT_WIN = new InventoryCategory("ANGLE_UNIT_WIN");
        public static readonly InventoryCategory ADC_BITWIDTH = new InventoryCategory("ADC_BITWIDTH");
        public static readonly InventoryCategory ADC_SAMPLETIME_MIN = new InventoryCategory("ADC_SAMPLETIME_MIN");
        public static readonly InventoryCategory CHANNEL_LED = new InventoryCategory("CHANNEL_LED");
        public static readonly InventoryCategory POWER_SWITCH_OFFSET = new InventoryCategory("POWER_SWITCH_OFFSET");
        public static readonly InventoryCategory ADC_OFFSET = new InventoryCategory("ADC_OFFSET");
        public static readonly InventoryCategory NOISE_OFFSET = new InventoryCategory("NOISE_OFFSET");
        public static readonly InventoryCategory PUSHPULL_OFFSET = new InventoryCategory("PUSHPULL_OFFSET");
        public static readonly InventoryCategory GAIN_OFFSET = new InventoryCategory("GAIN_OFFSET");
        public static readonly InventoryCategory ANGLE_CONF_OFFSET = new InventoryCategory("ANGLE_CONF_OFFSET");
        public static readonly InventoryCategory CHANNEL_CONF_OFFSET = new InventoryCategory("CHANNEL_CONF_OFFSET");
        public static readonly InventoryCategory GAIN = new InventoryCategory("GAIN");
        public static readonly InventoryCategory UPDATE_PERIOD_MAX = new InventoryCategory("UPDATE_PERIOD_MAX");
        public static readonly InventoryCategory SPECIFIC_ENCODER_SPEED_MAX = new InventoryCategory("SPECIFIC_ENCODER_SPEED_MAX");
        public static readonly InventoryCategory NUMBER_OF_CHANNELS = new InventoryCategory("NUMBER_OF_CHANNELS");
        public static readonly InventoryCategory FIU_OFFSET = new InventoryCategory("FIU_OFFSET");
        public static readonly InventoryCategory DIAGNOSTIC_OFFSET = new InventoryCategory("DIAGNOSTIC_OFFSET");
        public static readonly InventoryCategory FUSES_OFFSET = new InventoryCategory("FUSES_OFFSET");
        public static readonly InventoryCategory REAL_TIME_MEM_OFFSET = new InventoryCategory("REAL_TIME_MEM_OFFSET");
        public static readonly InventoryCategory ADC_CORRECTION = new InventoryCategory("ADC_CORRECTION");
        public static readonly InventoryCategory RT_DATA_MEM = new InventoryCategory("RT_DATA_MEM");
        public static readonly InventoryCategory RT_TIME_MEM = new InventoryCategory("RT_TIME_MEM");
        public static readonly InventoryCategory SWITCH = new InventoryCategory("SWITCH");
        public static readonly InventoryCategory PWM_SUPPLY = new InventoryCategory("PWM_SUPPLY");
        public static readonly InventoryCategory PULSE = new InventoryCategory("PULSE");
        /// <summary>
        /// BLANK, TEST, PROM and TEST_S are declared like every other entry. They get the same
        /// public static readonly treatment and take part in the same single initialization. Code
        /// that must exclude some entries, for example when listing categories by reflection, has
        /// to filter them by name itself.
        /// </summary>
        public static readonly InventoryCategory BLANK = new InventoryCategory("BLANK");
        public static readonly InventoryCategory TEST = new InventoryCategory("TEST");
        public static readonly InventoryCategory PROM = new InventoryCategory("PROM");
        public static readonly InventoryCategory TEST_S = new InventoryCategory("TEST_S");
        public static readonly InventoryCategory GATEWAY_ADDRESS = new InventoryCategory("GATEWAY_ADDRESS");
        public static readonly InventoryCategory ADDRESS_RANGE = new InventoryCategory("ADDRESS_RANGE");
        public static readonly InventoryCategory CONFIGURATION_REGISTER_OFFSET = new InventoryCategory("CONFIGURATION_REGISTER_OFFSET");
        public static readonly InventoryCategory MEMORY_OFFSET = new InventoryCategory("MEMORY_OFFSET");
        public static readonly InventoryCategory INTERNAL_RESOLUTION = new InventoryCategory("INTERNAL_RESOLUTION");
        public static readonly InventoryCategory SWITCH_TIME_MAXIMUM = new InventoryCategory("SWITCH_TIME_MAXIMUM");
        /// <summary>
        /// FUSE, FUSE_MASK, FUSE_TYPE and FUSE_STATE use the singular form, unlike FUSES and
        /// FUSES_OFFSET earlier. TRIP_VALUE_DEFAULT sits among them, and the other TRIP_VALUE_
        /// entries follow a few lines later.
        /// </summary>
        public static readonly InventoryCategory FUSE = new InventoryCategory("FUSE");
        public static readonly InventoryCategory FUSE_MASK = new InventoryCategory("FUSE_MASK");
        public static readonly InventoryCategory FUSE_TYPE = new InventoryCategory("FUSE_TYPE");
        public static readonly InventoryCategory TRIP_VALUE_DEFAULT = new InventoryCategory("TRIP_VALUE_DEFAULT");
        public static readonly InventoryCategory FUSE_STATE = new InventoryCategory("FUSE_STATE");
        public static readonly InventoryCategory SIGNAL_DELAY = new InventoryCategory("SIGNAL_DELAY");
        public static readonly InventoryCategory SIGNAL_HYSTERESIS = new InventoryCategory("SIGNAL_HYSTERESIS");
        public static readonly InventoryCategory ANGLE_MEMORY_PER_BOARD = new InventoryCategory("ANGLE_MEMORY_PER_BOARD");
        public static readonly InventoryCategory DAC_CORRECTION_POSITIVE = new InventoryCategory("DAC_CORRECTION_POSITIVE");
        public static readonly InventoryCategory DAC_CORRECTION_NEGATIVE = new InventoryCategory("DAC_CORRECTION_NEGATIVE");
        /// <summary>
        /// TRIP_VALUE_MIN, TRIP_VALUE_MAX, TRIP_VALUE_GAIN and TRIP_VALUE_OFFSET complete, with
        /// TRIP_VALUE_DEFAULT above, a five-entry family under one prefix. This is one of the few
        /// families declared close together. Even here, a prefix search is the only grouping
        /// available, because the class has no nested type or collection for it.
        /// </summary>
        public static readonly InventoryCategory TRIP_VALUE_MIN = new InventoryCategory("TRIP_VALUE_MIN");
        public static readonly InventoryCategory TRIP_VALUE_MAX = new InventoryCategory("TRIP_VALUE_MAX");
        public static readonly InventoryCategory TRIP_VALUE_GAIN = new InventoryCategory("TRIP_VALUE_GAIN");
        public static readonly InventoryCategory TRIP_VALUE_OFFSET = new InventoryCategory("TRIP_VALUE_OFFSET");
        public static readonly InventoryCategory IO_FRU_RELAY_POWER_CONTROL = new InventoryCategory("IO_FRU_RELAY_POWER_CONTROL");
        public static readonly InventoryCategory NUMBER_OF_ANGLE_WIN_MEMORIES = new InventoryCategory("NUMBER_OF_ANGLE_WIN_MEMORIES");
        public static readonly InventoryCategory ANGLE_WIN_MEMORY_SIZE = new InventoryCategory("ANGLE_WIN_MEMORY_SIZE");
        public static readonly InventoryCategory ANGLE_WIN_MEMORY_WORD_WIDTH = new InventoryCategory("ANGLE_WIN_MEMORY_WORD_WIDTH");
        public static readonly InventoryCategory DIG_FILTER_COEFF_ENTRIES_TYPE = new InventoryCategory("DIG_FILTER_COEFF_ENTRIES_TYPE");
        public static readonly InventoryCategory COEFF_ENTRIES_PER_DIG_FILTER = new InventoryCategory("COEFF_ENTRIES_PER_DIG_FILTER");
        public static readonly InventoryCategory TIMEOUT_COMPLETION_MIN = new InventoryCategory("TIMEOUT_COMPLETION_MIN");
        /// <summary>
        /// FIU_MASK_A through FIU_MASK_D differ only in their final letter. Each letter is baked
        /// into a separate string, so a caller that works from a letter must map it to the field
        /// itself. For example, it picks FIU_MASK_B for B; the plain FIU_MASK is a fifth, separate
        /// entry.
        /// </summary>
        public static readonly InventoryCategory FIU_MASK_A = new InventoryCategory("FIU_MASK_A");
        public static readonly InventoryCategory FIU_MASK_B = new InventoryCategory("FIU_MASK_B");
        public static readonly InventoryCategory FIU_MASK_C = new InventoryCategory("FIU_MASK_C");
        public static readonly InventoryCategory FIU_MASK_D = new InventoryCategory("FIU_MASK_D");
        /// <summary>
        /// PS_MODEL, PS_VOLTAGE_MAX and PS_CURRENT_MAX share the PS_ prefix with
        /// PS_WATCHDOG_TIMEOUT near the top. POWER_SUPPLY and POWER_SUPPLY_CONTROL spell the words
        /// out. Code that selects power-supply entries by prefix must therefore check both forms.
        /// </summary>
        public static readonly InventoryCategory PS_MODEL = new InventoryCategory("PS_MODEL");
        public static readonly InventoryCategory INTERNAL_LOAD_REJECTION = new InventoryCategory("INTERNAL_LOAD_REJECTION");
        public static readonly InventoryCategory FIU_LED_OFFSET = new InventoryCategory("FIU_LED_OFFSET");
        public static readonly InventoryCategory PCB_VERSION_WRITE_ADDR = new InventoryCategory("PCB_VERSION_WRITE_ADDR");
        public static readonly InventoryCategory PS_VOLTAGE_MAX = new InventoryCategory("PS_VOLTAGE_MAX");
        public static readonly InventoryCategory PS_CURRENT_MAX = new InventoryCategory("PS_CURRENT_MAX");
        public static readonly InventoryCategory MCM_STEPS_MIN = new InventoryCategory("MCM_STEPS_MIN");
        public static readonly InventoryCategory HAS_AUTOFLOW_MODE = new InventoryCategory("HAS_AUTOFLOW_MODE");
        public static readonly InventoryCategory BUSFPGA = new InventoryCategory("BUSFPGA");
        public static readonly InventoryCategory FPGA_TYPE = new InventoryCategory("FPGA_TYPE");
        public static readonly InventoryCategory FREQUENCY_MAX_D2PWM = new InventoryCategory("FREQUENCY_MAX_D2PWM");
        public static readonly InventoryCategory IP_CORE_BASE_ADDRESS = new InventoryCategory("IP_CORE_BASE_ADDRESS");
        /// <summary>
        /// PIN_1 through PIN_4 are four separate fields and offer no indexer or array. Code
        /// starting from a number such as 3 must select PIN_3 itself, for example with a switch. A
        /// number outside 1 to 4 has no matching entry, because no PIN_0 or PIN_5 is declared.
        /// </summary>
        public static readonly InventoryCategory PIN_1 = new InventoryCategory("PIN_1");
        public static readonly InventoryCategory PIN_2 = new InventoryCategory("PIN_2");
        public static readonly InventoryCategory PIN_3 = new InventoryCategory("PIN_3");
        public static readonly InventoryCategory PIN_4 = new InventoryCategory("PIN_4");
        public static readonly InventoryCategory TRANSCEIVER_PIGGYBACK_IF = new InventoryCategory("TRANSCEIVER_PIGGYBACK_IF");
        public static readonly InventoryCategory VBAT_SEL_DEFAULT = new InventoryCategory("VBAT_SEL_DEFAULT");
        public static readonly InventoryCategory GND_SEL_DEFAULT = new InventoryCategory("GND_SEL_DEFAULT");
        public static readonly InventoryCategory TRCV_OUT_CONF_DEFAULT = new InventoryCategory("TRCV_OUT_CONF_DEFAULT");
        public static readonly InventoryCategory TRCV_OUT_STATE_DEFAULT = new InventoryCategory("TRCV_OUT_STATE_DEFAULT");
        public static readonly InventoryCategory INPUT_FREQUENCY_MAX = new InventoryCategory("INPUT_FREQUENCY_MAX");
        /// <summary>
        /// HCN stands alone, and USER_MIN with USER_MAX and PHYS_MIN with PHYS_MAX each form a
        /// MIN/MAX pair. As everywhere in the list, the pairs are just two named objects. Nothing
        /// checks that both halves are used together.
        /// </summary>
        public static readonly InventoryCategory HCN = new InventoryCategory("HCN");
        public static readonly InventoryCategory USER_MIN = new InventoryCategory("USER_MIN");
        public static readonly InventoryCategory USER_MAX = new InventoryCategory("USER_MAX");
        public static readonly InventoryCategory WHEELSPEED_OUT = new InventoryCategory("WHEELSPEED_OUT");
        public static readonly InventoryCategory SPEED = new InventoryCategory("SPEED");
        public static readonly InventoryCategory PHYS_MIN = new InventoryCategory("PHYS_MIN");
        public static readonly InventoryCategory PHYS_MAX = new InventoryCategory("PHYS_MAX");
        public static readonly InventoryCategory SERIAL = new InventoryCategory("SERIAL");
        public static readonly InventoryCategory BUS_PROTOCOL_TYPE = new InventoryCategory("BUS_PROTOCOL_TYPE");
        public static readonly InventoryCategory PIGGYBACK_MODULE = new InventoryCategory("PIGGYBACK_MODULE");
        public static readonly InventoryCategory TIME_UNIT_OFFSET = new InventoryCategory("TIME_UNIT_OFFSET");
        public static readonly InventoryCategory PULSE_FILTER_OFFSET = new InventoryCategory("PULSE_FILTER_OFFSET");
        public static readonly InventoryCategory DIGITAL_FILTER_OFFSET = new InventoryCategory("DIGITAL_FILTER_OFFSET");
        public static readonly InventoryCategory FPGA_CONF_UNIT_BASE_ADDRESS = new InventoryCategory("FPGA_CONF_UNIT_BASE_ADDRESS");
        /// <summary>
        /// DIG_OUT_STATE_DEFAULT belongs to a scattered set ending in DEFAULT. The set includes
        /// VBAT_SEL_DEFAULT, GND_SEL_DEFAULT, TRCV_OUT_CONF_DEFAULT, TRCV_OUT_STATE_DEFAULT and
        /// TRIP_VALUE_DEFAULT. Despite the suffix, none of these holds a default value. Each is a
        /// category object named by its string.
        /// </summary>
        public static readonly InventoryCategory DIG_OUT_STATE_DEFAULT = new InventoryCategory("DIG_OUT_STATE_DEFAULT");
        public static readonly InventoryCategory DIG_FILTER_INTEGER_PLACES = new InventoryCategory("DIG_FILTER_INTEGER_PLACES");
        public static readonly InventoryCategory DIG_FILTER_FRACTIONAL_PLACES = new InventoryCategory("DIG_FILTER_FRACTIONAL_PLACES");
        public static readonly InventoryCategory DIG_FILTER_SIGNBIT_MASK = new InventoryCategory("DIG_FILTER_SIGNBIT_MASK");
        public static readonly InventoryCategory FPGA_CLOCK = new InventoryCategory("FPGA_CLOCK");
        /// <summary>
        /// ACTIVE_FPGA and ACTIVE_FIRMWARE are separate from FPGA and FIRMWARE declared near the
        /// top. Adding the ACTIVE_ prefix yields a different category, not a variant or view of the
        /// unprefixed one.
        /// </summary>
        public static readonly InventoryCategory ACTIVE_FPGA = new InventoryCategory("ACTIVE_FPGA");
        public static readonly InventoryCategory ACTIVE_FIRMWARE = new InventoryCategory("ACTIVE_FIRMWARE");
        public static readonly InventoryCategory TEMP_COEF = new InventoryCategory("TEMP_COEF");
        public static readonly InventoryCategory CLASSID = new InventoryCategory("CLASSID");
        public static readonly InventoryCategory CHIP_TYPE = new InventoryCategory("CHIP_TYPE");
        public static readonly InventoryCategory PAL_ID = new InventoryCategory("PAL_ID");
        public static readonly InventoryCategory MIN_DAC = new InventoryCategory("MIN_DAC");
        public static readonly InventoryCategory MAX_DAC = new InventoryCategory("MAX_DAC");
        public static readonly InventoryCategory CURRENT_IN_MAX_PRECISE = new InventoryCategory("CURRENT_IN_MAX_PRECISE");
        /// <summary>
        /// CORE_MANUFACTURER, CORE_TYPE and CORE_VERSION form a short block under one prefix.
        /// CHIP_TYPE, BOARD_TYPE, FPGA_TYPE and FUSE_TYPE elsewhere end in the same word without
        /// sharing a prefix. A search on the word TYPE reaches all of them, while a search on CORE_
        /// reaches only this block.
        /// </summary>
        public static readonly InventoryCategory CORE_MANUFACTURER = new InventoryCategory("CORE_MANUFACTURER");
        public static readonly InventoryCategory CORE_TYPE = new InventoryCategory("CORE_TYPE");
        public static readonly InventoryCategory CORE_VERSION = new InventoryCategory("CORE_VERSION");
        /// <summary>
        /// SIZE_OF_MSG_RAM and SIZE_OF_RX_RAM include OF, while SIZE_CMD_FIFO1 and SIZE_CMD_FIFO2
        /// leave it out. The trailing digits of the FIFO pair are part of the text, so each FIFO
        /// count would need its own field.
        /// </summary>
        public static readonly InventoryCategory SIZE_OF_MSG_RAM = new InventoryCategory("SIZE_OF_MSG_RAM");
        public static readonly InventoryCategory MAX_NUM_RX_BUFFER = new InventoryCategory("MAX_NUM_RX_BUFFER");
        public static readonly InventoryCategory MAX_NUM_TX_BUFFER = new InventoryCategory("MAX_NUM_TX_BUFFER");
        public static readonly InventoryCategory IPCTRL_VERSION = new InventoryCategory("IPCTRL_VERSION");
        public static readonly InventoryCategory SIZE_OF_RX_RAM = new InventoryCategory("SIZE_OF_RX_RAM");
        public static readonly InventoryCategory SIZE_CMD_FIFO1 = new InventoryCategory("SIZE_CMD_FIFO1");
        public static readonly InventoryCategory SIZE_CMD_FIFO2 = new InventoryCategory("SIZE_CMD_FIFO2");
        public static readonly InventoryCategory RESISTANCE_VALUE = new InventoryCategory("RESISTANCE_VALUE");
        public static readonly InventoryCategory PULSE_WIDTH = new InventoryCategory("PULSE_WIDTH");
        /// <summary>
        /// IOMNET_ADDRESS is the last entry and so the last one the type initializer creates.
        /// Appending new entries below it changes nothing for existing fields. Each must follow the
        /// same pattern, a field whose string repeats its name, so the one-to-one match between
        /// names and texts continues to hold.
        /// </summary>
        public static readonly InventoryCategory IOMNET_ADDRESS = new InventoryCategory("IOMNET_ADDRESS");
    }
}
