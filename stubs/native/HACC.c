/* Stand-in for HACC.dll, the native access layer of the RapidPro real-time hardware that
 * 011 (torneTec.HostCoreServer.HWAccess) calls. It holds one plugged device (type 44) with a
 * small rack: one processor board, one IO board and a few modules. Each module has a memory
 * that reads back what was written; the inventory describes the rack. */
#include <string.h>
#include <stdint.h>

#define DEVICE_TYPE 44u
#define DEVICE_PID 1u
#define DEVICE_SERIAL "HACC-0001"
#define SYSTEM_SERIAL 4711u
#define MODULES 4
#define MODULE_MEMORY 4096
#define ERR_NO_DEVICE 4356
#define ERR_RANGE 5

typedef struct { uint32_t type, errorCodeLow, timestampHigh, timestampLow, identification[6]; } me_device_message;

static int opened;
static int processorMode = 1; /* idle */
static int locked;
/* module memory by board (0 processor, 1 IO) and module number */
static uint8_t memory[2][MODULES][MODULE_MEMORY];

/* the inventory words, built by inventory.h from the rack */
#include "HACC_inventory.h"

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
    return 0;
}

static int check(int handle) { return opened && handle == 1 ? 0 : ERR_NO_DEVICE; }

int HACC_createEventHandle(int handle, uint32_t *event) { *event = 1; return check(handle); }
int HACC_deleteDeviceHandle(int handle) { int e = check(handle); opened = 0; return e; }
int HACC_releaseEventHandle(uint32_t event) { (void)event; return 0; }
int HACC_EnterIdleMode(int handle) { if (!check(handle)) processorMode = 1; return check(handle); }
int HACC_EnterRunMode(int handle) { if (!check(handle)) processorMode = 2; return check(handle); }
int HACC_EnterSleepMode(int handle) { if (!check(handle)) processorMode = 3; return check(handle); }
int HACC_LockDevice(int handle) { if (!check(handle)) locked = 1; return check(handle); }
int HACC_UnlockDevice(int handle) { if (!check(handle)) locked = 0; return check(handle); }
int HACC_ResendDiagnosticMessages(int handle) { return check(handle); }
int HACC_quitAllEventMessages(int handle) { return check(handle); }
int HACC_WipeFlash(int handle) { return check(handle); }
int HACC_readProcessorMode(int handle, int *mode) { *mode = processorMode; return check(handle); }
int HACC_readProcessorFrequency(int handle, uint32_t *f) { *f = 100000000u; return check(handle); }
int HACC_readSystemSerialNumber(int handle, uint32_t *s) { *s = SYSTEM_SERIAL; return check(handle); }

int HACC_readInventoryCrc(int handle, uint32_t *crc, uint32_t *structId, uint32_t *routingId)
{
    uint32_t c = 0;
    for (unsigned i = 0; i < sizeof(inventory) / sizeof(inventory[0]); i++) c = (c << 1 | c >> 31) ^ inventory[i];
    *crc = c;
    *structId = inventory[0];
    *routingId = 0;
    return check(handle);
}

int HACC_readInventory(int handle, uint32_t *buffer, int size, int *length)
{
    int n = (int)(sizeof(inventory) / sizeof(inventory[0]));
    if (check(handle)) return check(handle);
    if (n > size) return ERR_RANGE;
    memcpy(buffer, inventory, sizeof(inventory));
    *length = n;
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
    if (system != 0 || rack != 0 || unit != 0 || board > 1 || module >= MODULES || address + size > MODULE_MEMORY) return 0;
    return &memory[board][module][address];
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
