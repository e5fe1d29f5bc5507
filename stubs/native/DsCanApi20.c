/* Stand-in for the CAN bus API v2 native library DsCanApi20.dll (wrapped by 064_torneTecBusAccessCan).
 * One vendor (torneTec) with one virtual interface holding two CAN FD channels, "CAN 1" and
 * "CAN 2", joined in a loopback: what one active channel transmits, the other receives (if the
 * baudrates agree and its acceptance filter passes). Error counters follow the CAN rules (an
 * unacknowledged frame adds 8 and counts an error frame, a good one takes 1 off); bus statistics,
 * when enabled, are counted per channel and put into its receive queue as a bus-statistics
 * message after each transmit call. */
#include <stdint.h>
#include <string.h>
#include <stdio.h>
#include <time.h>

#define NUM_CHANNELS 2
#define MAX_RX_QUEUE 32768
#define API_VERSION ((2u << 24) | (0u << 16) | 1u)
#define VENDOR "torneTec"
#define INTERFACE "Virtual"
#define SERIAL "0000001"

enum { E_NOERROR = 0, E_INVPTR = 1, E_FUNCNOTSUPP = 3, E_INVPARAM = 4, E_CHNOTFOUND = 10, E_INVHANDLE = 11,
       E_CHNOTINIT = 12, E_CHACTIVATED = 13, E_CHNOTACTIVATED = 14, E_NOACCESS = 15 };
enum { MT_DATA = 1, MT_REMOTE = 2, MT_BUSSTAT = 5 };
enum { ID_STD = 1, ID_XTD = 2 };
enum { TX_FD = 1, TX_BRS = 2, RX_TXACK = 1, RX_FD = 0x100, RX_BRS = 0x200, RX_OVERRUN = 0x10000 };
enum { BS_UNKNOWN = 0, BS_ACTIVE = 1, BS_PASSIVE = 2, BS_WARNING = 3, BS_BUSOFF = 4 };

/* Layouts of the managed structs (sequential, natural alignment; CanMessage.__Native has Pack = 8). */
typedef struct { int32_t BusStatus; uint16_t RxErrorCounter; uint16_t TxErrorCounter; uint8_t BusLoad; } BusInfo;
typedef struct {
    int32_t MessageType; uint64_t Timestamp; uint32_t CanIdentifier; int32_t CanIdentifierType;
    uint32_t Flags; uint16_t DLC; uint8_t Data[64]; BusInfo BusInfo;
} CanMessage;
typedef struct { char VendorName[256]; uint32_t VendorApiVersion; int32_t VendorApiState; } VendorInfo;
typedef struct { char VendorName[256]; char InterfaceName[256]; char InterfaceSerialNumber[256]; char ChannelIdentifier[256]; } ChannelInfo;
typedef struct { int32_t Type; uint32_t Value; } SearchAttribute;
typedef struct { uint32_t SJW, BRP, SAM, TSEG1, TSEG2; } BitTimingParameters;
typedef struct {
    uint32_t Flags, ErrorFrames, RxStdFrames, TxStdFrames, RxExtFrames, TxExtFrames,
             RxStdFDFrames, TxStdFDFrames, RxExtFDFrames, TxExtFDFrames;
} BusStatistics;

typedef struct {
    int registered, initialized, active, txAck, silent, statistics, overrun;
    uint32_t baudrate, queueSize;
    uint32_t codeStd, maskStd, codeXtd, maskXtd;
    unsigned txErrors;
    BusStatistics stats;
    CanMessage queue[MAX_RX_QUEUE];
    unsigned head, count;
} Channel;

static Channel channels[NUM_CHANNELS];
static struct timespec timeBase;

static const char *errorTexts[] = {
    "No error", "Invalid pointer", "Out of memory", "Function not supported", "Invalid parameter",
    "CAN FD not supported", "Cannot load vendor API", "Cannot map vendor API functions",
    "Vendor API not supported", "Vendor API not loaded", "Channel not found", "Invalid channel handle",
    "Channel not initialized", "Channel is activated", "Channel is not activated", "No access permission",
    "Cannot get vendor information", "Cannot get available channels", "Cannot register channel" };

static const uint16_t dlcBytes[16] = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 12, 16, 20, 24, 32, 48, 64 };

/* Channel handles are the channel index; the identifier names it. */
static Channel *channelOf(int h) { return h >= 0 && h < NUM_CHANNELS && channels[h].registered ? &channels[h] : NULL; }

static int findChannel(const char *vendor, const char *iface, const char *serial, const char *id)
{
    if (!vendor || !iface || !serial || !id || strcmp(vendor, VENDOR) || strcmp(iface, INTERFACE) || strcmp(serial, SERIAL))
        return -1;
    for (int i = 0; i < NUM_CHANNELS; i++) {
        char name[16]; snprintf(name, sizeof name, "CAN %d", i + 1);
        if (!strcmp(id, name)) return i;
    }
    return -1;
}

static int checkAttributes(uint32_t count, const SearchAttribute *attributes)
{
    if (count && !attributes) return E_INVPTR;
    for (uint32_t i = 0; i < count; i++)
        if (attributes[i].Type != 1) return E_INVPARAM; /* IpV4Address: no network interface answers there */
    return E_NOERROR;
}

static uint64_t now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    if (!timeBase.tv_sec && !timeBase.tv_nsec) timeBase = t;
    return (uint64_t)(t.tv_sec - timeBase.tv_sec) * 1000000u + (t.tv_nsec - timeBase.tv_nsec) / 1000;
}

static BusInfo busInfo(const Channel *c)
{
    BusInfo b = { BS_UNKNOWN, 0, (uint16_t)c->txErrors, 0 };
    if (c->active)
        b.BusStatus = c->txErrors >= 256 ? BS_BUSOFF : c->txErrors >= 128 ? BS_PASSIVE : c->txErrors >= 96 ? BS_WARNING : BS_ACTIVE;
    return b;
}

static void enqueue(Channel *c, const CanMessage *m)
{
    if (c->count == c->queueSize) { c->overrun = 1; return; }
    CanMessage *q = &c->queue[(c->head + c->count++) % c->queueSize];
    *q = *m;
    if (c->overrun) { q->Flags |= RX_OVERRUN; c->overrun = 0; }
}

static void count(Channel *c, const CanMessage *m, int rx)
{
    int fd = (m->Flags & (rx ? RX_FD : TX_FD)) != 0, xtd = m->CanIdentifierType == ID_XTD;
    uint32_t *counter = xtd ? (fd ? (rx ? &c->stats.RxExtFDFrames : &c->stats.TxExtFDFrames) : (rx ? &c->stats.RxExtFrames : &c->stats.TxExtFrames))
                            : (fd ? (rx ? &c->stats.RxStdFDFrames : &c->stats.TxStdFDFrames) : (rx ? &c->stats.RxStdFrames : &c->stats.TxStdFrames));
    (*counter)++;
}

static void putStatistics(Channel *c)
{
    CanMessage m;
    memset(&m, 0, sizeof m);
    m.MessageType = MT_BUSSTAT; m.Timestamp = now(); m.DLC = sizeof(BusStatistics);
    c->stats.Flags = 0x1FF;
    memcpy(m.Data, &c->stats, sizeof c->stats);
    m.BusInfo = busInfo(c);
    enqueue(c, &m);
}

int DSCAN_GetSupportedVendorsCount(uint32_t *vendorsCount)
{
    if (!vendorsCount) return E_INVPTR;
    *vendorsCount = 1;
    return E_NOERROR;
}

int DSCAN_GetVendorInformation(uint32_t *vendorsCount, VendorInfo *vendors)
{
    if (!vendorsCount || !vendors) return E_INVPTR;
    if (*vendorsCount < 1) return E_INVPARAM;
    memset(vendors, 0, sizeof *vendors);
    strcpy(vendors->VendorName, VENDOR);
    vendors->VendorApiVersion = API_VERSION; vendors->VendorApiState = E_NOERROR;
    *vendorsCount = 1;
    return E_NOERROR;
}

int DSCAN_ConvertApiVersionToString(uint32_t version, char *text)
{
    if (!text) return E_INVPTR;
    sprintf(text, "%u.%u.%u", version >> 24, (version >> 16) & 0xFF, version & 0xFFFF);
    return E_NOERROR;
}

int DSCAN_GetAvailableChannelsCount(uint32_t *channelsCount, uint32_t attributesCount, const SearchAttribute *attributes)
{
    if (!channelsCount) return E_INVPTR;
    int err = checkAttributes(attributesCount, attributes);
    if (err) return err;
    *channelsCount = NUM_CHANNELS;
    return E_NOERROR;
}

int DSCAN_GetAvailableChannels(uint32_t *channelsCount, ChannelInfo *list, uint32_t attributesCount, const SearchAttribute *attributes)
{
    if (!channelsCount || !list) return E_INVPTR;
    int err = checkAttributes(attributesCount, attributes);
    if (err) return err;
    uint32_t n = *channelsCount < NUM_CHANNELS ? *channelsCount : NUM_CHANNELS;
    for (uint32_t i = 0; i < n; i++) {
        memset(&list[i], 0, sizeof list[i]);
        strcpy(list[i].VendorName, VENDOR); strcpy(list[i].InterfaceName, INTERFACE);
        strcpy(list[i].InterfaceSerialNumber, SERIAL); sprintf(list[i].ChannelIdentifier, "CAN %u", i + 1);
    }
    *channelsCount = n;
    return E_NOERROR;
}

int DSCAN_IsChannelAvailable(const char *vendor, const char *iface, const char *serial, const char *id, int32_t *available,
                             uint32_t attributesCount, const SearchAttribute *attributes)
{
    if (!available) return E_INVPTR;
    int err = checkAttributes(attributesCount, attributes);
    if (err) return err;
    int i = findChannel(vendor, iface, serial, id);
    *available = i >= 0 && !channels[i].registered;
    return E_NOERROR;
}

int DSCAN_GetBusType(const char *vendor, const char *iface, char *busType)
{
    if (!vendor || !iface || !busType) return E_INVPTR;
    strcpy(busType, !strcmp(vendor, VENDOR) && !strcmp(iface, INTERFACE) ? "Virtual" : "Unknown bus");
    return E_NOERROR;
}

int DSCAN_RegisterChannel(const char *vendor, const char *iface, const char *serial, const char *id, int32_t *handle)
{
    if (!handle) return E_INVPTR;
    *handle = -1;
    int i = findChannel(vendor, iface, serial, id);
    if (i < 0) return E_CHNOTFOUND;
    if (channels[i].registered) return E_NOACCESS;
    memset(&channels[i], 0, sizeof channels[i] - sizeof channels[i].queue);
    channels[i].registered = 1;
    *handle = i;
    return E_NOERROR;
}

int DSCAN_UnregisterChannel(int h)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    c->registered = c->initialized = c->active = 0; c->count = 0;
    return E_NOERROR;
}

int DSCAN_GetChannelInformation(int h, char *vendor, char *iface, char *serial, char *id)
{
    if (!channelOf(h)) return E_INVHANDLE;
    if (!vendor || !iface || !serial || !id) return E_INVPTR;
    strcpy(vendor, VENDOR); strcpy(iface, INTERFACE); strcpy(serial, SERIAL); sprintf(id, "CAN %d", h + 1);
    return E_NOERROR;
}

int DSCAN_InitChannel(int h, int receiveQueueSize, uint32_t baudrate, int silentMode, const BitTimingParameters *bitTiming)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    if (c->active) return E_CHACTIVATED;
    if (receiveQueueSize <= 0 || receiveQueueSize > MAX_RX_QUEUE) return E_INVPARAM;
    if (!baudrate && bitTiming && bitTiming->BRP)
        baudrate = 8000000u / (bitTiming->BRP * (1 + bitTiming->TSEG1 + bitTiming->TSEG2));
    if (!baudrate || baudrate > 1000000) return E_INVPARAM;
    c->queueSize = (uint32_t)receiveQueueSize; c->head = c->count = 0;
    c->baudrate = baudrate; c->silent = silentMode != 0; c->initialized = 1;
    return E_NOERROR;
}

int DSCAN_GetChannelCapabilities(int h, uint32_t *capabilities)
{
    if (!channelOf(h)) return E_INVHANDLE;
    if (!capabilities) return E_INVPTR;
    *capabilities = 0x0001 | 0x0004 | 0x0010; /* Fd, BusLoadInfo, BusStatistics */
    return E_NOERROR;
}

int DSCAN_ActivateChannel(int h)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    if (!c->initialized) return E_CHNOTINIT;
    if (c->active) return E_CHACTIVATED;
    c->active = 1;
    return E_NOERROR;
}

int DSCAN_DeactivateChannel(int h)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    if (!c->active) return E_CHNOTACTIVATED;
    c->active = 0;
    return E_NOERROR;
}

int DSCAN_SetAcceptance(int h, uint32_t codeStd, uint32_t maskStd, uint32_t codeXtd, uint32_t maskXtd)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    c->codeStd = codeStd; c->maskStd = maskStd; c->codeXtd = codeXtd; c->maskXtd = maskXtd;
    return E_NOERROR;
}

int DSCAN_CalculateAcceptanceFilter(const uint32_t *ids, uint32_t n, int type, uint32_t *code, uint32_t *mask)
{
    if (!ids || !code || !mask) return E_INVPTR;
    if (!n || (type != ID_STD && type != ID_XTD)) return E_INVPARAM;
    uint32_t all = type == ID_STD ? 0x7FF : 0x1FFFFFFF, differ = 0;
    for (uint32_t i = 1; i < n; i++) differ |= ids[i] ^ ids[0];
    *mask = all & ~differ;
    *code = ids[0] & *mask;
    return E_NOERROR;
}

int DSCAN_SetTransmitAcknowledge(int h, int transmitAcknowledge)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    c->txAck = transmitAcknowledge != 0;
    return E_NOERROR;
}

int DSCAN_SetChannelOutput(int h, int silentMode)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    c->silent = silentMode != 0;
    return E_NOERROR;
}

int DSCAN_EnableBusStatistics(int h, int enable)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    c->statistics = enable != 0;
    return E_NOERROR;
}

int DSCAN_GetBusInfo(int h, BusInfo *info)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    if (!info) return E_INVPTR;
    *info = busInfo(c);
    return E_NOERROR;
}

uint16_t DSCAN_ConvertDlcToByteCount(uint16_t dlc) { return dlc < 16 ? dlcBytes[dlc] : 0; }

uint16_t DSCAN_ConvertByteCountToDlc(uint16_t bytes)
{
    uint16_t dlc = 0;
    while (dlc < 15 && dlcBytes[dlc] < bytes) dlc++;
    return dlc;
}

int DSCAN_TransmitMessages(int h, uint32_t n, const CanMessage *messages)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    if (n && !messages) return E_INVPTR;
    if (!c->active) return E_CHNOTACTIVATED;
    if (c->silent) return E_NOACCESS;
    for (uint32_t i = 0; i < n; i++) {
        const CanMessage *m = &messages[i];
        if ((m->MessageType != MT_DATA && m->MessageType != MT_REMOTE) || (m->CanIdentifierType != ID_STD && m->CanIdentifierType != ID_XTD)
            || m->DLC > ((m->Flags & TX_FD) ? 15 : 8) || m->CanIdentifier > (m->CanIdentifierType == ID_STD ? 0x7FFu : 0x1FFFFFFFu))
            return E_INVPARAM;
    }
    Channel *peer = &channels[1 - (c - channels)];
    for (uint32_t i = 0; i < n; i++) {
        CanMessage m = messages[i];
        m.Timestamp = now();
        count(c, &m, 0);
        m.Flags = ((m.Flags & TX_FD) ? RX_FD : 0) | ((m.Flags & TX_BRS) ? RX_BRS : 0);
        if (peer->registered && peer->active && !peer->silent && peer->baudrate == c->baudrate) {
            if (c->txErrors) c->txErrors--;
            int xtd = m.CanIdentifierType == ID_XTD;
            if (xtd ? (m.CanIdentifier & peer->maskXtd) == (peer->codeXtd & peer->maskXtd)
                    : (m.CanIdentifier & peer->maskStd) == (peer->codeStd & peer->maskStd)) {
                m.BusInfo = busInfo(peer);
                count(peer, &m, 1);
                enqueue(peer, &m);
            }
            if (c->txAck) { m.Flags |= RX_TXACK; m.BusInfo = busInfo(c); enqueue(c, &m); }
        } else {
            c->txErrors += 8; c->stats.ErrorFrames++;
        }
    }
    if (c->statistics) putStatistics(c);
    if (peer->registered && peer->active && peer->statistics) putStatistics(peer);
    return E_NOERROR;
}

int DSCAN_GetReceiveQueueLevel(int h, uint32_t *level)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    if (!level) return E_INVPTR;
    *level = c->count;
    return E_NOERROR;
}

int DSCAN_ReadReceiveQueue(int h, uint32_t *n, CanMessage *messages)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    if (!n || !messages) return E_INVPTR;
    uint32_t read = 0;
    while (read < *n && c->count) {
        messages[read++] = c->queue[c->head];
        c->head = (c->head + 1) % c->queueSize; c->count--;
    }
    *n = read;
    return E_NOERROR;
}

int DSCAN_ReadReceiveQueueAndDeactivateChannel(int h, uint32_t *n, CanMessage *messages)
{
    int err = DSCAN_ReadReceiveQueue(h, n, messages);
    return err ? err : DSCAN_DeactivateChannel(h);
}

int DSCAN_FlushReceiveQueue(int h)
{
    Channel *c = channelOf(h);
    if (!c) return E_INVHANDLE;
    c->count = 0;
    return E_NOERROR;
}

int DSCAN_FlushTransmitQueue(int h)
{
    /* Frames go onto the loopback at once, so nothing waits in a transmit queue. */
    return channelOf(h) ? E_NOERROR : E_INVHANDLE;
}

int DSCAN_ResetHardwareTime(int h)
{
    if (!channelOf(h)) return E_INVHANDLE;
    clock_gettime(CLOCK_MONOTONIC, &timeBase);
    return E_NOERROR;
}

int DSCAN_EncodeBusStatistics(const uint8_t *data, BusStatistics *statistics)
{
    if (!data || !statistics) return E_INVPTR;
    memcpy(statistics, data, sizeof *statistics);
    return E_NOERROR;
}

int DSCAN_GetErrorText(int code, char *text)
{
    if (!text) return E_INVPTR;
    if (code == -1) { strcpy(text, "Vendor specific error, see the last vendor specific error"); return E_NOERROR; }
    if (code < 0 || code >= (int)(sizeof errorTexts / sizeof errorTexts[0])) {
        sprintf(text, "Unknown error code %d", code);
        return E_INVPARAM;
    }
    strcpy(text, errorTexts[code]);
    return E_NOERROR;
}

int DSCAN_GetLastVendorSpecificError(int h, int32_t *vendorErrorCode, char *vendorErrorText)
{
    if (!channelOf(h)) return E_INVHANDLE;
    if (!vendorErrorCode || !vendorErrorText) return E_INVPTR;
    /* The virtual interface has no vendor driver below it, so it never fails on its own. */
    *vendorErrorCode = 0;
    strcpy(vendorErrorText, "No vendor specific error");
    return E_NOERROR;
}
