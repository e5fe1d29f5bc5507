/* Stand-in for the CAN bus API v1 native library DsCANApi10.dll (wrapped by 010_torneTecBusAccess).
 * One vendor (torneTec) with one virtual interface (PsCanVirtual) holding two CAN channels,
 * CL1 and CL2, joined in a loopback: what one active channel transmits, the other receives
 * (if baudrates agree and its acceptance filter passes). Bus state follows the CAN error
 * counter rules: an unacknowledged frame adds 8, a good one takes 1 off. */
#include <stdint.h>
#include <string.h>
#include <stdio.h>
#include <time.h>

#define IF_PS_CAN_VIRTUAL 3
#define NUM_CHANNELS 2
#define MAX_HANDLES 16
#define QUEUE_SIZE 1024
#define INVALID_HANDLE 0xFFFFFFFFu

enum { E_NOERROR = 0, E_APIHANDLE = 2, E_INVPTR = 3, E_UNKNOWNCARD = 4, E_CONINDEX = 10, E_BAUD = 11,
       E_SETUSERSTR = 14, E_NETINUSE = 19, E_NOPERM = 20, E_IFACTIVE = 21, E_IFNOTINIT = 22,
       E_FRAMETYPE = 25, E_DATALENGTH = 26, E_INVPARAM = 31, E_IFNOTACTIVE = 32 };
enum { MSG_STD = 1, MSG_XTD = 2, MSG_ACK = 4, MSG_OVERRUN = 8 };
enum { BUS_OFF = 1, BUS_PASSIVE = 2, BUS_ACTIVE = 4, BUS_WARNING = 8 };

/* Layouts of the managed CanMsg and AvailableChannel.__Native (sequential, natural alignment). */
typedef struct { uint32_t Millis; uint16_t MillisOverflow; uint16_t Micros; } TimeStamp;
typedef struct {
    TimeStamp TimeStamp; int32_t FrameType; uint16_t Flags; uint32_t MsgId;
    uint8_t Dlc; uint8_t Data[8]; uint8_t BusStatus;
} CanMsg;
typedef struct {
    char CanTypeName[256]; int32_t IfType; uint8_t CardIndex; uint8_t ControllerIndex;
    uint32_t FwVersion; uint32_t HwVersion; uint32_t HwSerialNumber; char UserString[124];
} AvailableChannel;

typedef struct {
    int registered, initialized, active, txAck, silent, overrun;
    int32_t baudrate;
    uint32_t codeStd, maskStd, codeXtd, maskXtd;
    char userString[124];
    unsigned txErrors;
    CanMsg queue[QUEUE_SIZE];
    unsigned head, count;
} Channel;

static Channel channels[NUM_CHANNELS];
static int handleChannel[MAX_HANDLES]; /* handle - 1 -> channel index + 1, 0 = free */
static int lastError[MAX_HANDLES];
static struct timespec timeBase;

static const char *errorTexts[] = {
    "No error", "Out of memory", "API handle not valid", "Invalid pointer", "Unknown card type",
    "Cannot set API handle", "Cannot load library", "Cannot map function", "Driver error",
    "Card index out of range", "Controller index out of range", "Invalid baudrate",
    "Wrong controller type", "Interface is not virtual", "Cannot set user string",
    "Identifier type not supported", "Wrong card type", "Hardware not found",
    "Maximum number of handles reached", "Net already in use", "No permission",
    "Interface is active", "Interface not initialized", "Wrong net", "Not supported",
    "Invalid frame type", "Invalid data length", "Transmit queue full", "Received message skipped",
    "Cannot get configuration", "Bus off during initialization", "Invalid parameter",
    "Interface not active" };

static Channel *channelOf(uint32_t h)
{
    if (h == 0 || h > MAX_HANDLES || !handleChannel[h - 1]) return NULL;
    return &channels[handleChannel[h - 1] - 1];
}

static int fail(uint32_t h, int code)
{
    if (h >= 1 && h <= MAX_HANDLES) lastError[h - 1] = code;
    return code;
}

static TimeStamp now(void)
{
    struct timespec t; TimeStamp ts;
    clock_gettime(CLOCK_MONOTONIC, &t);
    if (!timeBase.tv_sec && !timeBase.tv_nsec) timeBase = t;
    uint64_t us = (uint64_t)(t.tv_sec - timeBase.tv_sec) * 1000000u + (t.tv_nsec - timeBase.tv_nsec) / 1000;
    uint64_t ms = us / 1000;
    ts.Millis = (uint32_t)(ms >> 16); ts.MillisOverflow = (uint16_t)(ms & 0xFFFF); ts.Micros = (uint16_t)(us % 1000);
    return ts;
}

static int busState(const Channel *c)
{
    if (c->txErrors >= 256) return BUS_OFF;
    if (c->txErrors >= 128) return BUS_PASSIVE;
    if (c->txErrors >= 96) return BUS_WARNING;
    return BUS_ACTIVE;
}

static void enqueue(Channel *c, const CanMsg *m)
{
    if (c->count == QUEUE_SIZE) { c->overrun = 1; return; }
    CanMsg *q = &c->queue[(c->head + c->count++) % QUEUE_SIZE];
    *q = *m;
    if (c->overrun) { q->Flags |= MSG_OVERRUN; c->overrun = 0; }
}

static int accepted(const Channel *c, const CanMsg *m)
{
    if (m->Flags & MSG_XTD) return (m->MsgId & c->maskXtd) == (c->codeXtd & c->maskXtd);
    return (m->MsgId & c->maskStd) == (c->codeStd & c->maskStd);
}

const char *GetBusType(int ifType) { return ifType == IF_PS_CAN_VIRTUAL ? "Virtual" : "Undefined"; }
const char *GetInterfaceName(int ifType) { return ifType == IF_PS_CAN_VIRTUAL ? "Virtual CAN (torneTec)" : NULL; }
const char *GetVendorName(int ifType) { return ifType == IF_PS_CAN_VIRTUAL ? "torneTec" : NULL; }

int GetSupportedVendors(uint32_t *vendorCount, uint32_t *vendorMask)
{
    if (!vendorCount || !vendorMask) return E_INVPTR;
    *vendorCount = 1; *vendorMask = 1u << 0;
    return E_NOERROR;
}

int GetAvailableChannels(uint32_t *count, AvailableChannel *list)
{
    if (!count) return E_INVPTR;
    if (!list) { *count = NUM_CHANNELS; return E_NOERROR; }
    uint32_t n = *count < NUM_CHANNELS ? *count : NUM_CHANNELS;
    for (uint32_t i = 0; i < n; i++) {
        memset(&list[i], 0, sizeof list[i]);
        snprintf(list[i].CanTypeName, sizeof list[i].CanTypeName, "CL%u", i + 1);
        list[i].IfType = IF_PS_CAN_VIRTUAL; list[i].ControllerIndex = (uint8_t)i;
        list[i].FwVersion = 0x0100; list[i].HwVersion = 0x0100; list[i].HwSerialNumber = 4711;
        strncpy(list[i].UserString, channels[i].userString, sizeof list[i].UserString - 1);
    }
    *count = n;
    return E_NOERROR;
}

uint32_t RegisterInterface(int ifType, uint8_t channelNumber, uint8_t reserved, void *reserved2)
{
    if (ifType != IF_PS_CAN_VIRTUAL || channelNumber >= NUM_CHANNELS || channels[channelNumber].registered)
        return INVALID_HANDLE;
    for (int h = 0; h < MAX_HANDLES; h++)
        if (!handleChannel[h]) {
            Channel *c = &channels[channelNumber];
            char user[124]; memcpy(user, c->userString, sizeof user);
            memset(c, 0, sizeof *c);
            memcpy(c->userString, user, sizeof user);
            c->registered = 1;
            handleChannel[h] = channelNumber + 1; lastError[h] = E_NOERROR;
            return (uint32_t)h + 1;
        }
    return INVALID_HANDLE;
}

int UnRegisterInterface(uint32_t h)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    c->registered = c->initialized = c->active = 0; c->count = 0;
    handleChannel[h - 1] = 0;
    return E_NOERROR;
}

int InitInterface(uint32_t h, uint8_t channelNumber, uint32_t reserved, void *reserved2)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (channelNumber >= NUM_CHANNELS || c != &channels[channelNumber]) return fail(h, E_CONINDEX);
    if (c->active) return fail(h, E_IFACTIVE);
    c->initialized = 1;
    if (!c->baudrate) c->baudrate = 500000;
    return E_NOERROR;
}

int SetBaudrate(uint32_t h, int baudrate)
{
    static const int valid[] = { 1000000, 500000, 250000, 125000, 100000, 50000, 20000, 10000 };
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (c->active) return fail(h, E_IFACTIVE);
    for (unsigned i = 0; i < sizeof valid / sizeof valid[0]; i++)
        if (valid[i] == baudrate) { c->baudrate = baudrate; return E_NOERROR; }
    return fail(h, E_BAUD);
}

int GetCurrentBaudrate(uint32_t h, int32_t *baudrate)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!baudrate) return fail(h, E_INVPTR);
    *baudrate = c->baudrate;
    return E_NOERROR;
}

int SetAcceptance(uint32_t h, uint32_t codeStd, uint32_t maskStd, uint32_t codeXtd, uint32_t maskXtd)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    c->codeStd = codeStd; c->maskStd = maskStd; c->codeXtd = codeXtd; c->maskXtd = maskXtd;
    return E_NOERROR;
}

int SetTransmitAcknowledge(uint32_t h, int txAck)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    c->txAck = txAck != 0;
    return E_NOERROR;
}

int SetChannelOutput(uint32_t h, int mode)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (mode != 0 && mode != 1) return fail(h, E_INVPARAM);
    c->silent = mode == 0;
    return E_NOERROR;
}

int ActivateChannel(uint32_t h)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!c->initialized) return fail(h, E_IFNOTINIT);
    if (c->active) return fail(h, E_IFACTIVE);
    c->active = 1;
    return E_NOERROR;
}

int DeactivateChannel(uint32_t h)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!c->active) return fail(h, E_IFNOTACTIVE);
    c->active = 0;
    return E_NOERROR;
}

int TransmitMessage(uint32_t h, const CanMsg *msg, uint32_t *flags)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!msg) return fail(h, E_INVPTR);
    if (!c->active) return fail(h, E_IFNOTACTIVE);
    if (c->silent) return fail(h, E_NOPERM);
    if (msg->FrameType != 1 && msg->FrameType != 2) return fail(h, E_FRAMETYPE);
    if (msg->Dlc > 8) return fail(h, E_DATALENGTH);
    CanMsg m = *msg;
    int xtd = (msg->Flags & MSG_XTD) || msg->MsgId > 0x7FF;
    m.Flags = xtd ? MSG_XTD : MSG_STD;
    m.TimeStamp = now();
    Channel *peer = &channels[1 - (c - channels)];
    int acked = peer->active && !peer->silent && peer->baudrate == c->baudrate;
    if (acked) {
        if (c->txErrors) c->txErrors--;
        m.BusStatus = (uint8_t)busState(peer);
        if (accepted(peer, &m)) enqueue(peer, &m);
        if (c->txAck) { CanMsg echo = m; echo.Flags |= MSG_ACK; echo.BusStatus = (uint8_t)busState(c); enqueue(c, &echo); }
    } else {
        c->txErrors += 8;
    }
    if (flags) *flags = m.Flags | (acked ? MSG_ACK : 0);
    return E_NOERROR;
}

int GetReceiveQueueLevel(uint32_t h, uint32_t *level)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!level) return fail(h, E_INVPTR);
    *level = c->count;
    return E_NOERROR;
}

int ReadReceiveQueue(uint32_t h, CanMsg *list, uint32_t *count)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!list || !count) return fail(h, E_INVPTR);
    uint32_t n = 0;
    while (n < *count && c->count) {
        list[n++] = c->queue[c->head];
        c->head = (c->head + 1) % QUEUE_SIZE; c->count--;
    }
    *count = n;
    return E_NOERROR;
}

int FlushReceiveQueue(uint32_t h)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    c->count = 0;
    return E_NOERROR;
}

int FlushTransmitQueue(uint32_t h)
{
    /* Frames go onto the loopback at once, so nothing waits in a transmit queue. */
    return channelOf(h) ? E_NOERROR : E_APIHANDLE;
}

int GetBusState(uint32_t h, int32_t *state)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!state) return fail(h, E_INVPTR);
    *state = busState(c);
    return E_NOERROR;
}

int ResetTargetTime(uint32_t h)
{
    if (!channelOf(h)) return E_APIHANDLE;
    clock_gettime(CLOCK_MONOTONIC, &timeBase);
    return E_NOERROR;
}

int SetUserString(uint32_t h, const char *userString)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!userString || strlen(userString) >= sizeof c->userString) return fail(h, E_SETUSERSTR);
    strcpy(c->userString, userString);
    return E_NOERROR;
}

int GetUserString(uint32_t h, char *userString)
{
    Channel *c = channelOf(h);
    if (!c) return E_APIHANDLE;
    if (!userString) return fail(h, E_INVPTR);
    strcpy(userString, c->userString);
    return E_NOERROR;
}

int GetErrorText(int code, char *text)
{
    if (!text) return E_INVPTR;
    if (code == -1) { strcpy(text, "Error is not generic, ask the vendor API"); return E_NOERROR; }
    if (code < 0 || code >= (int)(sizeof errorTexts / sizeof errorTexts[0])) {
        sprintf(text, "Unknown error code %d", code);
        return E_INVPARAM;
    }
    strcpy(text, errorTexts[code]);
    return E_NOERROR;
}

int GetApiErrorCode(uint32_t h, uint32_t *apiErrorCode)
{
    if (!channelOf(h)) return E_APIHANDLE;
    if (!apiErrorCode) return E_INVPTR;
    *apiErrorCode = (uint32_t)lastError[h - 1];
    return E_NOERROR;
}

int GetApiErrorText(uint32_t h, uint32_t apiErrorCode, char *text)
{
    if (!channelOf(h)) return E_APIHANDLE;
    return GetErrorText((int)apiErrorCode, text);
}
