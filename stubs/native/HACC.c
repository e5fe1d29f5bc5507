/* Stand-in for HACC.dll, the native access layer of the RapidPro real-time hardware that
 * 011 (torneTec.HostCoreServer.HWAccess) calls. It holds one plugged device (type 44) with a
 * small rack: a processor board, an IO board, a control board and a power board with the
 * modules and connectors of the plugins the parts provide. Each module has a memory that reads
 * back what was written; the inventory describes the rack. */
#include <string.h>
#include <stdint.h>

#define DEVICE_TYPE 44u
#define DEVICE_PID 1u
#define DEVICE_SERIAL "HACC-0001"
#define SYSTEM_SERIAL 4711u
#define FIRMWARE_VERSION "1.0.0"
#define MODULES 7
#define MODULE_MEMORY 8192
#define LAYERS 5
#define ERR_NO_DEVICE 4356
#define ERR_RANGE 5

typedef struct { uint32_t type, errorCodeLow, timestampHigh, timestampLow, identification[7]; } me_device_message;

static int opened;
static int processorMode = 1; /* idle; run is 8 (RAM run), sleep 2 */
static int locked;
static uint8_t memory[LAYERS][MODULES][MODULE_MEMORY]; /* per layer (unit) and slot */

/* The inventory: DSIM structures in 32 bit words, pointers are byte offsets into it. Each node is
 * an entry (structID 0x100, ClassID, VirClassID, pClass, PtrCnt, pPtr, NodeSize) pointing at its
 * class structure (system 0x200, rack 0x300, board 0x500, module 0x600), whose words 4..6 are
 * pSpecial, NameSize and pName; the special structure names the kind (0x501 processor or control
 * board, 0x502 IO (signal conditioning) board, 0x503 power board, 0x601 processor module, 0x602
 * signal conditioning or power stage module, 0x603 COM module, 0x605 connector module). */
#define INVENTORY_WORDS 2048
static uint32_t inventory[INVENTORY_WORDS];
static int inventoryLength;

static int put(int count) { int at = inventoryLength; inventoryLength += count; return at; }

static uint32_t name(const char *text)
{
    int n = (int)strlen(text), at = put((n + 3) / 4);
    for (int i = 0; i < n; i++) inventory[at + i / 4] |= (uint32_t)(unsigned char)text[i] << (3 - i % 4) * 8;
    return (uint32_t)at * 4;
}

/* a class structure of the given size with its name and special structure */
static int klass(uint32_t structId, int words, const char *text, uint32_t specialId, int specialWords)
{
    int at = put(words), special = put(specialWords);
    inventory[at] = structId;
    inventory[at + 1] = 1;
    inventory[special] = specialId;
    inventory[special + 1] = 1;
    inventory[at + 4] = (uint32_t)special * 4;
    inventory[at + 5] = (uint32_t)strlen(text);
    inventory[at + 6] = name(text);
    return at;
}

/* an entry with its class and room for the given number of children */
static int entry(int classAt, int children)
{
    int at = put(8), ptrs = put(children);
    inventory[at] = 0x100;
    inventory[at + 1] = 1;
    inventory[at + 4] = (uint32_t)classAt * 4;
    inventory[at + 5] = 0;
    inventory[at + 6] = (uint32_t)ptrs * 4;
    inventory[at + 7] = 8;
    return at;
}

static void child(int parentAt, int childAt)
{
    inventory[inventory[parentAt + 6] / 4 + inventory[parentAt + 5]++] = (uint32_t)childAt * 4;
}

/* the header of a module's memory (its first 32 bytes), which the access layer reads for the bases of the
 * module's regions, 16 bit little endian: specific at 6, user at 10, specific read/write at 12, virtual
 * (channel names) at 28; each region has its own base, so no region overlaps another */
static void header(uint32_t layer, uint32_t index)
{
    static const uint16_t bases[][2] = { { 6, 0x100 }, { 10, 0x200 }, { 12, 0x300 }, { 28, 0x400 } };
    if (layer >= LAYERS || index >= MODULES) return;
    for (int i = 0; i < 4; i++)
    {
        memory[layer][index][bases[i][0]] = (uint8_t)bases[i][1];
        memory[layer][index][bases[i][0] + 1] = (uint8_t)(bases[i][1] >> 8);
    }
}

static int module(int boardEntry, const char *text, uint32_t specialId, uint32_t dsNumber, uint32_t slot)
{
    int m = klass(0x600, 17, text, specialId, 43);
    inventory[m + 7] = dsNumber;
    inventory[m + 8] = slot;
    inventory[m + 9] = 1000 + slot;
    inventory[m + 1] = 0x0200;    /* structVer 0.2, which carries the address */
    inventory[m + 11] = 0x010400; /* SWVer 1.4 */
    inventory[m + 14] = 1;        /* VariantVer */
    inventory[m + 15] = slot + 1; /* Address: the module's memory on its layer */
    header(inventory[inventory[boardEntry + 4] / 4 + 8], slot + 1); /* on the layer of its board */
    int e = entry(m, 0);
    child(boardEntry, e);
    return e;
}

/* the routing tables of a board (digital, analog): for each of six slots eight digital and four
 * analog pins, each byte the processor signal (backplane pin) that pin is routed to */
static void routing(int boardClass, uint32_t first)
{
    int dig = put(12), ana = put(6);
    for (int i = 0; i < 48; i++) inventory[dig + i / 4] |= (first + i) << (3 - i % 4) * 8;
    for (int i = 0; i < 24; i++) inventory[ana + i / 4] |= (first + 32 + i) << (3 - i % 4) * 8;
    inventory[boardClass + 24] = 8; inventory[boardClass + 25] = 48; inventory[boardClass + 26] = (uint32_t)dig * 4;
    inventory[boardClass + 27] = 4; inventory[boardClass + 28] = 24; inventory[boardClass + 29] = (uint32_t)ana * 4;
}

/* a board of the rack on its layer with its routing tables and room for the given number of modules */
static int board(int rack, const char *text, uint32_t specialId, int specialWords, uint32_t dsNumber, uint32_t layer, uint32_t first, int modules)
{
    int c = klass(0x500, 31, text, specialId, specialWords);
    inventory[c + 7] = dsNumber;
    inventory[c + 8] = layer;
    inventory[c + 9] = 2000 + layer; /* SerialNo */
    routing(c, first);
    int e = entry(c, modules);
    child(rack, e);
    return e;
}

/* a signal conditioning (VirClassID SC) or power stage (PS) module of one slot with its channels on as many
 * digital input and IO pins and the given number of analog pins (per-pin channel maps: the channel of the
 * pin, counted from 1; 0 for a pin that carries no channel) */
static void channels(int board, const char *text, uint32_t virClass, uint32_t dsNumber, uint32_t slot, int count, int analogPins)
{
    int m = module(board, text, 0x602, dsNumber, slot), c = (int)inventory[m + 4] / 4, special = (int)inventory[c + 4] / 4;
    inventory[c + 3] = virClass;
    inventory[special + 9] = 1;                      /* SlotCnt */
    inventory[special + 10] = (uint32_t)count;       /* ChnlCnt */
    inventory[special + 11] = (uint32_t)analogPins;  /* AnaPinCnt */
    inventory[special + 12] = (1u << count) - 1;     /* DigInMask */
    inventory[special + 14] = (uint32_t)count;       /* ChnlCntSlot */
    for (int i = 0; i < 9; i++)
    {
        if (i < analogPins) inventory[special + 15 + i] = (uint32_t)i + 1; /* AnaChnlMap */
        if (i < 8) inventory[special + 23 + i] = i < count ? (uint32_t)i + 1 : 0; /* DigChnlMap */
        inventory[special + 31 + i] = i < count ? (uint32_t)i + 1 : 0;        /* IopChnlMap */
    }
}

static void buildInventory(void)
{
    if (inventoryLength) return;
    int system = entry(0, 1); /* the root entry is the inventory's first word, where the reader starts */
    inventory[system + 4] = (uint32_t)klass(0x200, 10, "RapidPro", 0x200, 2) * 4;
    int rackClass = klass(0x300, 12, "Rack", 0x300, 2);
    inventory[rackClass + 7] = 1; /* ConfigID */
    inventory[rackClass + 8] = 4; /* MaxUnitCnt */
    inventory[rackClass + 11] = 4; /* RealUnitCnt */
    int rack = entry(rackClass, 4);
    child(system, rack);

    int cpu = board(rack, "ProcessorBoard", 0x501, 10, 1401, 1, 0, 3);
    module(cpu, "ProcessorModule", 0x601, 1603, 0);
    module(cpu, "ComModule", 0x603, 1512, 1);
    module(cpu, "RearConnector", 0x605, 1693, 2); /* the processor's rear connector */

    int io = board(rack, "IOBoard", 0x502, 5, 1621, 2, 8, 5);
    /* signal conditioning modules: in slot 2 4 channels on 4 analog, 4 digital input and 4 IO pins; the others
     * with their plugins' channels; the connector of the board's backplane in slot 1 */
    channels(io, "SCModule", 65792, 1626, 2, 4, 4);
    channels(io, "SCModule2", 65792, 1631, 3, 2, 0);
    channels(io, "SCModule3", 65792, 1635, 4, 2, 0);
    channels(io, "SCModule4", 65792, 1638, 5, 8, 0);
    module(io, "ConnectorModule", 0x605, 1672, 1);

    /* a control board with a second processor module, a signal conditioning module and its screw connector */
    int control = board(rack, "ControlBoard", 0x501, 10, 1601, 3, 56, 3);
    module(control, "ProcessorModule2", 0x601, 1602, 0);
    channels(control, "SCModule5", 65792, 1615, 2, 2, 0);
    module(control, "ConnectorModule2", 0x605, 1671, 1);

    /* a power board with a power stage module (VirClassID PS) and its power connector */
    int power = board(rack, "PowerBoard", 0x503, 5, 1651, 4, 64, 2);
    channels(power, "PSModule", 66048, 1662, 2, 6, 0);
    module(power, "ConnectorModule3", 0x605, 1673, 1);
}

int HACC_getDeviceCount(void) { return 1; }

int HACC_getDeviceOptions(int index, char *serial, int size, uint32_t *type, uint32_t *pid)
{
    if (index != 0 || size < (int)sizeof(DEVICE_SERIAL)) return ERR_RANGE;
    strcpy(serial, DEVICE_SERIAL);
    *type = DEVICE_TYPE;
    *pid = DEVICE_PID;
    return 0;
}

int HACC_createDeviceHandle(const char *serial, int *handle)
{
    if (strcmp(serial, DEVICE_SERIAL) != 0) return ERR_NO_DEVICE;
    opened = 1;
    *handle = 1;
    buildInventory();
    return 0;
}

static int check(int handle) { return opened && handle == 1 ? 0 : ERR_NO_DEVICE; }

int HACC_createEventHandle(int handle, uint32_t *event) { *event = 1; return check(handle); }
int HACC_deleteDeviceHandle(int handle) { int e = check(handle); opened = 0; return e; }
int HACC_releaseEventHandle(uint32_t event) { (void)event; return 0; }
int HACC_EnterIdleMode(int handle) { if (!check(handle)) processorMode = 1; return check(handle); }
int HACC_EnterRunMode(int handle) { if (!check(handle)) processorMode = 8; return check(handle); }
int HACC_EnterSleepMode(int handle) { if (!check(handle)) processorMode = 2; return check(handle); }
int HACC_LockDevice(int handle) { if (!check(handle)) locked = 1; return check(handle); }
int HACC_UnlockDevice(int handle) { if (!check(handle)) locked = 0; return check(handle); }
int HACC_ResendDiagnosticMessages(int handle) { return check(handle); }
int HACC_quitAllEventMessages(int handle) { return check(handle); }
/* the stand-in sends no diagnosis messages, so there is none to quit: only the handle is checked */
int HACC_quitEventMessage(int handle, uint32_t errorCodeLow, uint32_t timestampHigh, uint32_t timestampLow)
{ (void)errorCodeLow; (void)timestampHigh; (void)timestampLow; return check(handle); }
int HACC_readColdFireFirmwareVersion(int handle, char *version, int size)
{ if (size > 0) { strncpy(version, FIRMWARE_VERSION, (size_t)size - 1); version[size - 1] = 0; } return check(handle); }
int HACC_WipeFlash(int handle) { return check(handle); }
int HACC_readProcessorMode(int handle, int *mode) { *mode = processorMode; return check(handle); }
int HACC_readProcessorFrequency(int handle, uint32_t *f) { *f = 100000000u; return check(handle); }
int HACC_readSystemSerialNumber(int handle, uint32_t *s) { *s = SYSTEM_SERIAL; return check(handle); }

int HACC_readInventoryCrc(int handle, uint32_t *crc, uint32_t *structId, uint32_t *routingId)
{
    uint32_t c = 0;
    for (int i = 0; i < inventoryLength; i++) c = (c << 1 | c >> 31) ^ inventory[i];
    *crc = c;
    *structId = inventory[0];
    *routingId = 0;
    return check(handle);
}

int HACC_readInventory(int handle, uint32_t *buffer, int size, int *length)
{
    if (check(handle)) return check(handle);
    if (inventoryLength > size) return ERR_RANGE;
    memcpy(buffer, inventory, (size_t)inventoryLength * sizeof(uint32_t));
    *length = inventoryLength;
    return 0;
}

/* the device has no messages queued */
int HACC_readMessage(uint32_t event, me_device_message *message, char *info, int size)
{
    (void)event; (void)message; (void)info; (void)size;
    return 1;
}

static uint8_t *cell(uint32_t system, uint32_t rack, uint32_t unit, uint32_t board, uint32_t module, uint32_t address, uint32_t size)
{
    if (system > 1 || rack > 1 || unit >= LAYERS || board > 1 || module >= MODULES || address + size > MODULE_MEMORY) return 0;
    return &memory[unit][module][address];
}

int HACC_readModHWC(int handle, uint32_t system, uint32_t rack, uint32_t unit, uint32_t board, uint32_t module, uint32_t address, uint8_t *buffer, uint32_t size)
{
    uint8_t *p = cell(system, rack, unit, board, module, address, size);
    if (check(handle)) return check(handle);
    if (!p) return ERR_RANGE;
    memcpy(buffer, p, size);
    return 0;
}

int HACC_writeModHWC(int handle, uint32_t system, uint32_t rack, uint32_t unit, uint32_t board, uint32_t module, uint32_t address, const uint8_t *buffer, uint32_t size)
{
    uint8_t *p = cell(system, rack, unit, board, module, address, size);
    if (check(handle)) return check(handle);
    if (!p || locked) return ERR_RANGE;
    memcpy(p, buffer, size);
    return 0;
}
