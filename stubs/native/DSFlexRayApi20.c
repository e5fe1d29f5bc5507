/* Stand-in for the FlexRay bus API native library DSFlexRayApi20.dll (wrapped by 045_torneTec).
 * One vendor (torneTec) with one virtual device holding two FlexRay controllers joined in a
 * loopback: a frame one started controller transmits from a Tx message buffer is received by the
 * other one if that has an Rx buffer for the slot (or a FIFO buffer that does not reject it).
 * A started controller stays in startup until its peer is started too (two cold-start nodes),
 * then both are normal active. Controller handles are slots 0..DS_FLX_MAX_CONTROLLERS-1 that the
 * caller names when registering. A controller's user string is the application name it was registered
 * with. The session keeps a list of interface search extensions (of the one vendor). */
#include <stdint.h>
#include <string.h>
#include <stdio.h>
#include <time.h>

#define VENDOR "torneTec"
#define DEVICE "Virtual FlexRay"
#define SERIAL "0000001"
#define NUM_DEVICE_CONTROLLERS 2
#define MAX_CONTROLLERS 10
#define MAX_BUFFERS 128
#define QUEUE_SIZE 1024
#define MAX_EXTENSIONS 8
#define MAX_STRING_LEN 64

enum { E_NOERROR = 0, E_APIHANDLE = 0x1002, E_INVPTR = 0x1003, E_VENDORUNKNOWN = 0x200A, E_REGISTERINGHW = 0x2008,
       E_CONINDEX = 0x3009, E_HWNOTFOUND = 0x400C, E_IFACTIVE = 0x400D, E_IFNOTINIT = 0x400E, E_DATALENGTH = 0x4011,
       E_TXQUEUEFULL = 0x4012, E_PAROUTOFRANGE = 0x4017, E_APINOTINIT = 0x4019, E_TRANSMITTING = 0x4023,
       E_INVCONFIG = 0x4024, E_NOTENOUGHMEM = 0x10000, E_NODATA = 0x10001 };
enum { ST_CONFIG = 1, ST_ACTIVE = 2, ST_HALT = 4, ST_STARTUP = 6 };
enum { BUF_NONE, BUF_RX, BUF_TX, BUF_FIFO };

/* Layouts of the managed structs (sequential, natural alignment; Bool1 is one byte). */
typedef struct {
    uint8_t GColdStartAttempts, GdActionPointOffset, GdCASRxLowMax, GdDynamicSlotIdlePhase, GdMinislot, GdMiniSlotActionPointOffset;
    int16_t GdNIT; float GdSampleClockPeriod; int16_t GdStaticSlot; uint8_t GdSymbolWindow, GdTSSTransmitter;
    int16_t GdWakeupSymbolRxIdle, GdWakeupSymbolRxLow, GdWakeupSymbolRxWindow, GdWakeupSymbolTxIdle, GdWakeupSymbolTxLow;
    uint8_t GListenNoise; int16_t GMacroPerCycle;
    uint8_t GMaxWithoutClockCorrectionFatal, GMaxWithoutClockCorrectionPassive, GNetworkManagementVectorLength;
    int16_t GNumberOfMinislots, GNumberOfStaticSlots, GOffsetCorrectionStart; uint8_t GPayloadLengthStatic, GSyncNodeMax;
    uint8_t PAllowHaltDueToClock, PAllowPassiveToActive, PClusterDriftDamping; int16_t PdAcceptedStartupRange;
    uint8_t PDecodingCorrection, PDelayCompensationA, PDelayCompensationB; int32_t PdListenTimeout; int16_t PdMaxDrift;
    uint8_t PExternOffsetCorrection, PExternRateCorrection, PKeySlotUsedForStartup, PKeySlotUsedForSync; int16_t PLatestTx;
    uint8_t PMacroInitialOffsetA, PMacroInitialOffsetB, PMaxPayloadLengthDynamic, PMicroInitialOffsetA, PMicroInitialOffsetB;
    int32_t PMicroPerCycle; int16_t PMicroPerMacroNom, POffsetCorrectionOut, PRateCorrectionOut;
    uint8_t PSamplesPerMicrotick, PSingleSlotEnabled, PWakeupPattern; int16_t PKeySlotID;
    float GdMacrotick, GdMicrotick, GdMaxInitializationError; int16_t GdCycle; float GdBit;
    int32_t WakeupChannel, Channel;
} ControllerConfiguration;
/* MessageBufferConfiguration: Tx, Rx and Fifo overlay each other from byte 10 on. */
typedef struct { int32_t Type; int32_t ChannelFilter; uint8_t CycleOffset, CycleRepetition; uint8_t U[12]; } MessageBufferConfiguration;
typedef struct {
    uint8_t IsValidFrame, IsStartupFrame, IsSyncFrame, IsNullFrame, IsPayloadPreambleSet, Reserved;
    int16_t HeaderCRC, SlotId; uint8_t CycleCount; int32_t Channel; int64_t TimeStamp; uint8_t PayloadLength; uint8_t Data[254];
} Frame;
typedef struct { char VendorName[64]; char InterfaceType[64]; int32_t ControllerIndex; char Connection[64]; char UserDefinedString[64]; char HwSerialNumber[256]; } ControllerInformation;
typedef struct { char VendorName[64]; char VendorApiDllName[64]; int32_t VendorApiVersion, RequiredVendorApiVersion; uint32_t VendorApiState; } VendorInformation;

typedef struct {
    int registered, state, configured, device;
    char userString[MAX_STRING_LEN];
    ControllerConfiguration config;
    MessageBufferConfiguration buffers[MAX_BUFFERS];
    int bufferCount;
    Frame queue[QUEUE_SIZE], delivered[QUEUE_SIZE];
    int head, count;
} Controller;

static int application, nextApplication = 1;
static Controller controllers[MAX_CONTROLLERS];
static uint8_t cycle;
static char extensions[MAX_EXTENSIONS][260];
static int extensionCount;

static const struct { uint32_t code; const char *text; } errorTexts[] = {
    { 0, "No error" }, { 0x1001, "Insufficient memory" }, { 0x1002, "Invalid API handle" }, { 0x1003, "Invalid pointer" },
    { 0x1004, "An unknown error has occurred" }, { 0x1005, "Error getting the current time" }, { 0x1006, "Access time-out" },
    { 0x2004, "Interface type not supported" }, { 0x2005, "Failed to load the driver library" },
    { 0x2006, "Failed to find a function in the library" }, { 0x2007, "Failed to invoke driver functions" },
    { 0x2008, "Failed to register in the interface manager" }, { 0x2009, "Failed to unregister from the interface manager" },
    { 0x200A, "Failed to load the vendor library" }, { 0x3008, "Interface index not in range" },
    { 0x3009, "Controller index not in range" }, { 0x300A, "ID type not supported" }, { 0x400B, "Interface type not supported" },
    { 0x400C, "Hardware not found" }, { 0x400D, "Interface active" }, { 0x400E, "Interface not initialized" },
    { 0x400F, "Not supported" }, { 0x4010, "Invalid frame type" }, { 0x4011, "Invalid frame length" },
    { 0x4012, "Queue is full" }, { 0x4013, "Failed to get the configuration" }, { 0x4014, "Skipped message received" },
    { 0x4015, "Error getting data from the queue" }, { 0x4016, "Bus device not requested for session" },
    { 0x4017, "Controller parameter out of range" }, { 0x4018, "Configuration file error" }, { 0x4019, "API is not initialized" },
    { 0x4021, "Error getting hardware information" }, { 0x4022, "Error stopping the controller" },
    { 0x4023, "Error transmitting the message" }, { 0x4024, "Controller configuration is invalid" },
    { 0x5000, "Error calling vendor functions" }, { 0x5001, "Controller configuration failed" },
    { 0x6000, "Acceptance filter not set" }, { 0x10000, "Not enough memory for storing the collected information" },
    { 0x10001, "No data available" } };

static Controller *controllerOf(int h) { return h >= 0 && h < MAX_CONTROLLERS && controllers[h].registered ? &controllers[h] : NULL; }

static Controller *peerOf(const Controller *c)
{
    for (int i = 0; i < MAX_CONTROLLERS; i++)
        if (controllers[i].registered && controllers[i].device != c->device) return &controllers[i];
    return NULL;
}

/* Two-pass string output: with too small a buffer only the needed length is given back. */
static int copyText(const char *text, char *buffer, int32_t *maxLength)
{
    int32_t room = *maxLength;
    *maxLength = (int32_t)strlen(text);
    if (!buffer || room <= *maxLength) return E_NOTENOUGHMEM;
    strcpy(buffer, text);
    return E_NOERROR;
}

/* FlexRay header CRC: 11 bits, polynomial 0x385, init 0x1A, over sync bit, startup bit, frame ID and payload length. */
static int16_t headerCrc(int sync, int startup, int frameId, int payloadWords)
{
    uint32_t data = ((uint32_t)sync << 19) | ((uint32_t)startup << 18) | ((uint32_t)(frameId & 0x7FF) << 7) | (payloadWords & 0x7F);
    uint32_t crc = 0x1A;
    for (int bit = 19; bit >= 0; bit--) {
        int in = ((data >> bit) & 1) ^ ((crc >> 10) & 1);
        crc = (crc << 1) & 0x7FF;
        if (in) crc ^= 0x385;
    }
    return (int16_t)crc;
}

static int accepts(const Controller *c, const Frame *f)
{
    for (int i = 0; i < c->bufferCount; i++) {
        const MessageBufferConfiguration *b = &c->buffers[i];
        int16_t id, mask; memcpy(&id, b->U, 2); memcpy(&mask, b->U + 2, 2);
        if (!(b->ChannelFilter & f->Channel)) continue;
        if (b->CycleRepetition && f->CycleCount % b->CycleRepetition != b->CycleOffset) continue;
        if (b->Type == BUF_RX && id == f->SlotId) return 1;
        if (b->Type == BUF_FIFO && ((f->SlotId ^ id) & ~mask & 0x7FF)) return 1;
    }
    return 0;
}

unsigned DSFLX_InitFlexRayApi(int32_t *app)
{
    if (!app) return E_INVPTR;
    if (application) return E_IFACTIVE;
    application = nextApplication++;
    *app = application;
    return E_NOERROR;
}

unsigned DSFLX_CloseFlexRayApi(int app)
{
    if (!application || app != application) return E_APIHANDLE;
    memset(controllers, 0, sizeof controllers);
    extensionCount = 0;
    application = 0;
    return E_NOERROR;
}

unsigned DSFLX_GetAvailableControllers(int app, ControllerInformation *list, int32_t *size)
{
    if (!application || app != application) return E_APIHANDLE;
    if (!size) return E_INVPTR;
    int room = *size;
    *size = NUM_DEVICE_CONTROLLERS;
    if (!list || room < NUM_DEVICE_CONTROLLERS) return E_NOTENOUGHMEM;
    for (int i = 0; i < NUM_DEVICE_CONTROLLERS; i++) {
        memset(&list[i], 0, sizeof list[i]);
        strcpy(list[i].VendorName, VENDOR); strcpy(list[i].InterfaceType, DEVICE);
        list[i].ControllerIndex = i; strcpy(list[i].Connection, "Loopback"); strcpy(list[i].HwSerialNumber, SERIAL);
    }
    return E_NOERROR;
}

unsigned DSFLX_RegisterController(int h, const char *vendor, const char *device, const char *applicationName, int controllerType, const char *serial)
{
    if (!application) return E_APINOTINIT;
    if (h < 0 || h >= MAX_CONTROLLERS) return E_CONINDEX;
    if (!vendor || !device || !serial) return E_INVPTR;
    if (strcmp(vendor, VENDOR)) return E_VENDORUNKNOWN;
    if (strcmp(device, DEVICE) || strcmp(serial, SERIAL) || controllerType < 0 || controllerType >= NUM_DEVICE_CONTROLLERS) return E_HWNOTFOUND;
    if (controllers[h].registered) return E_REGISTERINGHW;
    for (int i = 0; i < MAX_CONTROLLERS; i++)
        if (controllers[i].registered && controllers[i].device == controllerType) return E_REGISTERINGHW;
    memset(&controllers[h], 0, sizeof controllers[h]);
    controllers[h].registered = 1; controllers[h].state = ST_CONFIG; controllers[h].device = controllerType;
    snprintf(controllers[h].userString, MAX_STRING_LEN, "%s", applicationName ? applicationName : "");
    return E_NOERROR;
}

unsigned DSFLX_UnRegisterController(int h)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    Controller *peer = peerOf(c);
    if (peer && peer->state == ST_ACTIVE) peer->state = ST_STARTUP;
    c->registered = 0;
    return E_NOERROR;
}

unsigned DSFLX_ConfigureController(int h, ControllerConfiguration config)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (c->state != ST_CONFIG && c->state != ST_HALT) return E_IFACTIVE;
    if (config.GdStaticSlot <= 0 || config.GNumberOfStaticSlots < 2 || config.GPayloadLengthStatic > 127 || config.Channel < 1 || config.Channel > 3)
        return E_PAROUTOFRANGE;
    c->config = config; c->configured = 1; c->bufferCount = 0;
    return E_NOERROR;
}

unsigned DSFLX_ConfigureMessageBuffer(int h, int32_t *bufferId, MessageBufferConfiguration config)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (!bufferId) return E_INVPTR;
    if (!c->configured) return E_INVCONFIG;
    if (c->state != ST_CONFIG && c->state != ST_HALT) return E_IFACTIVE;
    if (config.Type < BUF_RX || config.Type > BUF_FIFO || !(config.ChannelFilter & c->config.Channel)) return E_INVCONFIG;
    if (c->bufferCount == MAX_BUFFERS) return E_TXQUEUEFULL;
    c->buffers[c->bufferCount++] = config;
    *bufferId = c->bufferCount;
    return E_NOERROR;
}

unsigned DSFLX_StartController(int h)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (!c->configured) return E_INVCONFIG;
    Controller *peer = peerOf(c);
    int peerStarted = peer && (peer->state == ST_STARTUP || peer->state == ST_ACTIVE);
    c->state = peerStarted ? ST_ACTIVE : ST_STARTUP;
    if (peerStarted) peer->state = ST_ACTIVE;
    return E_NOERROR;
}

unsigned DSFLX_StopController(int h)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    Controller *peer = peerOf(c);
    if (peer && peer->state == ST_ACTIVE) peer->state = ST_STARTUP;
    c->state = ST_HALT;
    return E_NOERROR;
}

unsigned DSFLX_GetControllerState(int h, int32_t *state)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (!state) return E_INVPTR;
    *state = c->state;
    return E_NOERROR;
}

unsigned DSFLX_TransmitMessage(int h, int bufferId, const uint8_t *payload, uint8_t size)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (size && !payload) return E_INVPTR;
    if (bufferId < 1 || bufferId > c->bufferCount || c->buffers[bufferId - 1].Type != BUF_TX) return E_INVCONFIG;
    if (c->state != ST_ACTIVE) return E_TRANSMITTING;
    const MessageBufferConfiguration *b = &c->buffers[bufferId - 1];
    Frame f; int16_t slot; struct timespec t;
    memcpy(&slot, b->U, 2);
    if (size > 254 || (slot <= c->config.GNumberOfStaticSlots && size > 2 * c->config.GPayloadLengthStatic)) return E_DATALENGTH;
    memset(&f, 0, sizeof f);
    f.IsValidFrame = 1; f.IsPayloadPreambleSet = b->U[2]; f.IsSyncFrame = b->U[3]; f.IsStartupFrame = b->U[4];
    f.SlotId = slot; f.CycleCount = cycle; cycle = (cycle + 1) % 64; f.Channel = b->ChannelFilter;
    f.HeaderCRC = headerCrc(f.IsSyncFrame, f.IsStartupFrame, slot, (size + 1) / 2);
    clock_gettime(CLOCK_MONOTONIC, &t);
    f.TimeStamp = (int64_t)t.tv_sec * 1000000000 + t.tv_nsec;
    f.PayloadLength = size; memcpy(f.Data, payload, size);
    Controller *peer = peerOf(c);
    if (peer && peer->state == ST_ACTIVE && accepts(peer, &f)) {
        if (peer->count == QUEUE_SIZE) return E_TXQUEUEFULL;
        peer->queue[(peer->head + peer->count++) % QUEUE_SIZE] = f;
    }
    return E_NOERROR;
}

/* The frames are handed out in a buffer the library owns; it stays valid until the next call. */
unsigned DSFLX_ReceiveMessages(int h, Frame **frames, int32_t *length)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (!frames || !length) return E_INVPTR;
    int n = 0;
    while (c->count) { c->delivered[n++] = c->queue[c->head]; c->head = (c->head + 1) % QUEUE_SIZE; c->count--; }
    *frames = n ? c->delivered : NULL;
    *length = n;
    return n ? E_NOERROR : E_NODATA;
}

unsigned DSFLX_GetVendorInformation(int h, VendorInformation *vendor, ControllerInformation *info)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (!vendor || !info) return E_INVPTR;
    memset(vendor, 0, sizeof *vendor); memset(info, 0, sizeof *info);
    strcpy(vendor->VendorName, VENDOR); strcpy(vendor->VendorApiDllName, "DSFlexRayApi20");
    vendor->VendorApiVersion = vendor->RequiredVendorApiVersion = 0x0200;
    strcpy(info->VendorName, VENDOR); strcpy(info->InterfaceType, DEVICE); info->ControllerIndex = c->device;
    strcpy(info->Connection, "Loopback"); strcpy(info->HwSerialNumber, SERIAL);
    return E_NOERROR;
}

unsigned DSFLX_GetAPIErrorText(int app, uint32_t code, char *buffer, int32_t *maxLength)
{
    if (!application || app != application) return E_APIHANDLE;
    if (!maxLength) return E_INVPTR;
    for (unsigned i = 0; i < sizeof errorTexts / sizeof errorTexts[0]; i++)
        if (errorTexts[i].code == code) return copyText(errorTexts[i].text, buffer, maxLength);
    char text[64];
    snprintf(text, sizeof text, "Unknown error code 0x%X", code);
    return copyText(text, buffer, maxLength);
}

unsigned DSFLX_GetLastVendorSpecificError(int app, int32_t *vendorError, char *buffer, int32_t *maxLength)
{
    if (!application || app != application) return E_APIHANDLE;
    if (!vendorError || !maxLength) return E_INVPTR;
    /* The virtual device has no vendor driver below it, so it never fails on its own. */
    *vendorError = 0;
    return copyText("No vendor specific error", buffer, maxLength);
}

/* A NULL extension clears the vendor's extensions. */
unsigned DSFLX_AddInterfaceSearchExtension(int app, const char *vendor, const char *extension)
{
    if (!application || app != application) return E_APIHANDLE;
    if (!vendor) return E_INVPTR;
    if (strcmp(vendor, VENDOR)) return E_VENDORUNKNOWN;
    if (!extension) { extensionCount = 0; return E_NOERROR; }
    if (extensionCount == MAX_EXTENSIONS || strlen(extension) >= sizeof extensions[0]) return E_NOTENOUGHMEM;
    strcpy(extensions[extensionCount++], extension);
    return E_NOERROR;
}

unsigned DSFLX_GetInterfaceSearchExtension(int app, const char *vendor, int index, char *buffer, int maxLength)
{
    if (!application || app != application) return E_APIHANDLE;
    if (!vendor || !buffer) return E_INVPTR;
    if (strcmp(vendor, VENDOR)) return E_VENDORUNKNOWN;
    if (index < 0 || index >= extensionCount) return E_NODATA;
    return copyText(extensions[index], buffer, &maxLength);
}

/* The buffer holds MAX_STRING_LEN characters with the terminator. */
unsigned DSFLX_GetUserString(int h, char *userString)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (!userString) return E_INVPTR;
    strcpy(userString, c->userString);
    return E_NOERROR;
}

unsigned DSFLX_GetSerialNumber(int h, char *serialNumber)
{
    Controller *c = controllerOf(h);
    if (!c) return E_IFNOTINIT;
    if (!serialNumber) return E_INVPTR;
    strcpy(serialNumber, SERIAL);
    return E_NOERROR;
}
