/* Stand-in for the native LIN bus access API DsLinApi40.dll (DSLIN_*), which 002 torneTec.BusAccess.Lin wraps.
 * One vendor ("torneTec") with one interface holding two virtual LIN channels on one bus (a loopback):
 * a frame put on the bus by one channel is received by the other (and echoed with the Tx flag to the sender).
 * The API has no transmit entry point; DSLIN_STUB_TransmitFrame plays the node that publishes a response.
 * Queues, acceptance, Rx DLC and checksum checks, statistics and error texts are computed from what happened. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

enum { NoError, InvalidPointer, OutOfMemory, FunctionNotSupported, InvalidParameter, LoadVendorApi, MapVendorApiFunctions,
       VendorApiNotSupported, VendorApiNotLoaded, ChannelNotFound, InvalidChannelHandle, ChannelNotInitialized,
       ChannelActivated, ChannelNotActivated, NoAccessPermission, GetVendorInformation, GetAvailableChannels,
       RegisterChannel, ChannelNotAccessible, VendorSpecific = -1 };
static const char *errorTexts[] = { "No error.", "Invalid pointer.", "Out of memory.", "Function not supported.",
    "Invalid parameter.", "The vendor API could not be loaded.", "The vendor API functions could not be mapped.",
    "The vendor API is not supported.", "The vendor API is not loaded.", "The channel was not found.",
    "Invalid channel handle.", "The channel is not initialized.", "The channel is activated.",
    "The channel is not activated.", "No access permission.", "The vendor information could not be read.",
    "The available channels could not be read.", "The channel could not be registered.", "The channel is not accessible." };

#define NAME 256
#define QUEUE 256
#define FLAG_TX 1
#define FLAG_ENHANCED 2048
#define FLAG_ERR_CHECKSUM 4096
#define FLAG_ERR_DLC 8192
#define FLAG_ERR_SYNC 32768

typedef struct { char VendorName[NAME]; uint32_t ApiVersion; } VendorInfo;
typedef struct { char VendorName[NAME], InterfaceName[NAME], InterfaceSerialNumber[NAME], ChannelIdentifier[NAME]; } ChannelInfo;
typedef struct { int32_t AttributeType; char AttributeValue[NAME]; } ChannelsSearchAttribute;
typedef struct { uint64_t Timestamp; uint8_t FrameID; uint32_t FrameFlags; uint8_t DLC; uint8_t Data[8]; uint8_t Checksum; } LinFrame;
typedef struct { int32_t BusDataType; uint64_t Timestamp; uint8_t FrameID; uint32_t FrameFlags; uint8_t DLC; uint8_t Data[160]; uint8_t Checksum; } BusData;
typedef struct {
    uint32_t Flags, MeasuredBaudrate; uint8_t BusLoad; uint64_t AvgCycleTime, MinCycleTime, MaxCycleTime;
    uint32_t SleepCommands, WakeupCommands, RxResponses, TxResponses, ETFRxResponses, ETFTxResponses, BusErrors,
             DetectedResponseErrors, RxResponseErrors, TxResponseErrors, ETFRxResponseErrors, ETFTxResponseErrors,
             ETFCollisions, ResolvedETFCollisions, DiagNoResponse, RxBufferOverflows;
    uint8_t HeaderTolerance, ResponseTolerance; uint64_t HeaderDuration, ResponseDuration, ResponseSpaceDuration, WakeUpDuration, MasterInitDuration;
} BusStatistics;
enum { StatBaudrate = 1, StatRx = 128, StatTx = 256, StatBusErrors = 2048, StatDetectedErrors = 4096, StatRxErrors = 8192, StatOverflows = 1048576 };

#define API_VERSION 0x00040000u /* 4.0.0 */
static const char *Vendor = "torneTec", *Interface = "DCI-CAN/LIN1", *Serial = "000001", *BusType = "USB";
static const char *ChannelIds[2] = { "LIN1", "LIN2" };

typedef struct {
    int registered, initialized, active, statistics, mode, protocol, vendorError;
    uint32_t baudrate; uint64_t acceptance, etf[64];
    uint8_t rxDlc[64]; int rxChecksum[64];
    LinFrame queue[QUEUE]; unsigned head, count;
    BusStatistics stats; char vendorText[NAME];
} Channel;
static Channel channels[2];

static uint64_t now_us(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return (uint64_t)t.tv_sec * 1000000u + t.tv_nsec / 1000; }
static int wild(const char *want, const char *have) { return want == NULL || *want == 0 || strcmp(want, have) == 0; }
static void put(char *buf, const char *s) { if (buf) { strncpy(buf, s, NAME - 1); buf[NAME - 1] = 0; } }
/* handles are 1 and 2, one per channel while it is registered */
static Channel *get(int handle) { return (handle == 1 || handle == 2) && channels[handle - 1].registered ? &channels[handle - 1] : NULL; }

static int attributesMatch(uint32_t count, const ChannelsSearchAttribute *attrs)
{
    /* the virtual interface sits on USB: an IPv4 address attribute matches none of its channels */
    if (count && !attrs) return -1;
    for (uint32_t i = 0; i < count; i++) if (attrs[i].AttributeType != 1) return -1;
    return count == 0;
}

int DSLIN_GetSupportedVendorsCount(uint32_t *count) { if (!count) return InvalidPointer; *count = 1; return NoError; }
int DSLIN_GetVendorInformation(uint32_t *count, VendorInfo *vendors)
{
    if (!count || !vendors) return InvalidPointer;
    if (*count < 1) return InvalidParameter;
    put(vendors[0].VendorName, Vendor); vendors[0].ApiVersion = API_VERSION; *count = 1;
    return NoError;
}
int DSLIN_ConvertApiVersionToString(uint32_t version, char *text)
{
    if (!text) return InvalidPointer;
    sprintf(text, "%u.%u.%u", version >> 16, (version >> 8) & 0xff, version & 0xff);
    return NoError;
}
int DSLIN_GetAvailableChannelsCount(uint32_t *count, uint32_t attrCount, const ChannelsSearchAttribute *attrs)
{
    if (!count) return InvalidPointer;
    int m = attributesMatch(attrCount, attrs);
    if (m < 0) return InvalidParameter;
    *count = 0;
    for (int i = 0; i < 2 && m; i++) if (!channels[i].registered) (*count)++;
    return NoError;
}
int DSLIN_GetAvailableChannels(uint32_t *count, ChannelInfo *infos, uint32_t attrCount, const ChannelsSearchAttribute *attrs)
{
    if (!count || !infos) return InvalidPointer;
    int m = attributesMatch(attrCount, attrs);
    if (m < 0) return InvalidParameter;
    uint32_t n = 0;
    for (int i = 0; i < 2 && m && n < *count; i++)
        if (!channels[i].registered)
        {
            put(infos[n].VendorName, Vendor); put(infos[n].InterfaceName, Interface);
            put(infos[n].InterfaceSerialNumber, Serial); put(infos[n].ChannelIdentifier, ChannelIds[i]); n++;
        }
    *count = n;
    return NoError;
}
static int find(const char *v, const char *i, const char *s, const char *c, int *busy)
{
    *busy = 0;
    if (!wild(v, Vendor) || !wild(i, Interface) || !wild(s, Serial)) return -1;
    for (int k = 0; k < 2; k++)
        if (wild(c, ChannelIds[k])) { if (!channels[k].registered) return k; *busy = 1; }
    return -1;
}
int DSLIN_IsChannelAvailable(const char *v, const char *i, const char *s, const char *c, int *available, uint32_t attrCount, const ChannelsSearchAttribute *attrs)
{
    if (!available) return InvalidPointer;
    int busy, m = attributesMatch(attrCount, attrs);
    if (m < 0) return InvalidParameter;
    *available = m && find(v, i, s, c, &busy) >= 0;
    return NoError;
}
int DSLIN_RegisterChannel(const char *v, const char *i, const char *s, const char *c, int *handle)
{
    if (!handle) return InvalidPointer;
    int busy, k = find(v, i, s, c, &busy);
    if (k < 0) return busy ? ChannelNotAccessible : ChannelNotFound;
    memset(&channels[k], 0, sizeof(Channel));
    channels[k].registered = 1; channels[k].acceptance = ~0ull;
    for (int id = 0; id < 64; id++) { channels[k].rxDlc[id] = 250; channels[k].rxChecksum[id] = 3; }
    *handle = k + 1;
    return NoError;
}
int DSLIN_UnregisterChannel(int handle) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; ch->registered = ch->active = 0; return NoError; }
int DSLIN_InitChannel(int handle, int *mode, int *protocol, uint32_t *baudrate)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    if (!mode || !protocol || !baudrate) return InvalidPointer;
    if (ch->active) return ChannelActivated;
    if (*mode < 1 || *mode > 2 || *protocol < 1 || *protocol > 4) return InvalidParameter;
    if (*baudrate < 1000 || *baudrate > 20000)
    {
        ch->vendorError = 1; snprintf(ch->vendorText, NAME, "Baudrate %u is out of the range 1000..20000 bit/s.", *baudrate);
        return VendorSpecific;
    }
    ch->mode = *mode; ch->protocol = *protocol; ch->baudrate = *baudrate; ch->initialized = 1;
    return NoError;
}
int DSLIN_ActivateChannel(int handle)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    if (!ch->initialized) return ChannelNotInitialized;
    if (ch->active) return ChannelActivated;
    ch->active = 1;
    return NoError;
}
int DSLIN_DeactivateChannel(int handle)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    if (!ch->active) return ChannelNotActivated;
    ch->active = 0;
    return NoError;
}
int DSLIN_IsChannelAccessible(int handle, int *accessible) { if (!accessible) return InvalidPointer; *accessible = get(handle) != NULL; return get(handle) ? NoError : InvalidChannelHandle; }
int DSLIN_GetChannelInformation(int handle, char *v, char *i, char *s, char *c)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    put(v, Vendor); put(i, Interface); put(s, Serial); put(c, ChannelIds[handle - 1]);
    return NoError;
}
int DSLIN_GetBusType(const char *v, const char *i, char *busType)
{
    if (!busType) return InvalidPointer;
    if (!v || !i || strcmp(v, Vendor) || strcmp(i, Interface)) { put(busType, "Unknown bus"); return ChannelNotFound; }
    put(busType, BusType);
    return NoError;
}
int DSLIN_GetChannelCapabilities(int handle, uint32_t *caps) { if (!get(handle)) return InvalidChannelHandle; if (!caps) return InvalidPointer; *caps = 2; return NoError; }
#define GETTER(NAME_, TYPE_, EXPR_) \
    int NAME_(int handle, TYPE_ *out) \
    { \
        Channel *ch = get(handle); \
        if (!ch) return InvalidChannelHandle; \
        if (!out) return InvalidPointer; \
        if (!ch->initialized) return ChannelNotInitialized; \
        *out = (EXPR_); \
        return NoError; \
    }
GETTER(DSLIN_GetBaudrate, uint32_t, ch->baudrate)
GETTER(DSLIN_GetLinMode, int, ch->mode)
GETTER(DSLIN_GetLinProtocol, int, ch->protocol)
GETTER(DSLIN_GetHardwareTime, uint64_t, now_us())
GETTER(DSLIN_GetHardwareTimeResolution, uint32_t, 1000000u)
/* the baudrate measured on the bus is the one the other channel drives it with */
GETTER(DSLIN_ScanBaudrate, uint32_t, channels[2 - handle].initialized ? channels[2 - handle].baudrate : 0)

int DSLIN_SetAcceptance(int handle, uint64_t ids, int accept)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    ch->acceptance = accept ? (ch->acceptance | ids) : (ch->acceptance & ~ids);
    return NoError;
}
int DSLIN_SetRxDLC(int handle, uint8_t id, uint8_t dlc)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    if (id > 63 || (dlc > 8 && dlc != 250 && dlc != 251)) return InvalidParameter;
    ch->rxDlc[id] = dlc; return NoError;
}
int DSLIN_GetRxDLC(int handle, uint8_t id, uint8_t *dlc) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; if (!dlc) return InvalidPointer; if (id > 63) return InvalidParameter; *dlc = ch->rxDlc[id]; return NoError; }
int DSLIN_SetRxChecksumType(int handle, uint8_t id, int type)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    if (id > 63 || type < 1 || type > 3) return InvalidParameter;
    ch->rxChecksum[id] = type; return NoError;
}
int DSLIN_GetRxChecksumType(int handle, uint8_t id, int *type) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; if (!type) return InvalidPointer; if (id > 63) return InvalidParameter; *type = ch->rxChecksum[id]; return NoError; }
int DSLIN_EnableBusStatistics(int handle, int enable) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; ch->statistics = enable; return NoError; }
int DSLIN_SetBusStatisticsETFInfo(int handle, uint8_t etf, uint64_t ids) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; if (etf > 63) return InvalidParameter; ch->etf[etf] = ids; return NoError; }
int DSLIN_GetBusStatisticsETFInfo(int handle, uint8_t etf, uint64_t *ids) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; if (!ids) return InvalidPointer; if (etf > 63) return InvalidParameter; *ids = ch->etf[etf]; return NoError; }
int DSLIN_ResetBusStatisticsETFInfo(int handle) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; memset(ch->etf, 0, sizeof ch->etf); return NoError; }

/* LIN frame arithmetic */
int DSLIN_CalculateDLCFromLinFrameID(uint8_t id, uint8_t *dlc) { if (!dlc) return InvalidPointer; if (id > 63) return InvalidParameter; *dlc = id < 32 ? 2 : id < 48 ? 4 : 8; return NoError; }
int DSLIN_CalculateLinFrameProtectedID(uint8_t id, uint8_t *pid)
{
    if (!pid) return InvalidPointer;
    if (id > 63) return InvalidParameter;
    int b[6]; for (int i = 0; i < 6; i++) b[i] = (id >> i) & 1;
    *pid = id | ((b[0] ^ b[1] ^ b[2] ^ b[4]) << 6) | ((!(b[1] ^ b[3] ^ b[4] ^ b[5])) << 7);
    return NoError;
}
static uint8_t checksum(uint8_t id, const uint8_t *data, uint8_t len, int enhanced)
{
    uint8_t pid; unsigned sum = 0;
    if (enhanced && id < 60) { DSLIN_CalculateLinFrameProtectedID(id, &pid); sum = pid; } /* diagnostic frames 60/61 use the classic sum */
    for (int i = 0; i < len; i++) { sum += data[i]; if (sum > 255) sum -= 255; }
    return (uint8_t)~sum;
}
int DSLIN_CalculateLinFrameChecksum(uint8_t id, const uint8_t *data, uint8_t len, const int *type, uint8_t *sum)
{
    if (!data || !type || !sum) return InvalidPointer;
    if (id > 63 || len > 8 || (*type != 1 && *type != 2)) return InvalidParameter;
    *sum = checksum(id, data, len, *type == 2);
    return NoError;
}
int DSLIN_CheckLinFrameChecksum(uint8_t id, const uint8_t *data, uint8_t len, uint8_t type, const uint8_t *sum, int *ok)
{
    if (!data || !sum || !ok) return InvalidPointer;
    if (id > 63 || len > 8 || type < 1 || type > 3) return InvalidParameter;
    *ok = (type != 2 && checksum(id, data, len, 0) == *sum) || (type != 1 && checksum(id, data, len, 1) == *sum);
    return NoError;
}

/* The bus: what one channel publishes, both see; the sender with the Tx flag. */
static void enqueue(Channel *ch, const LinFrame *f)
{
    if (ch->count == QUEUE) { ch->stats.RxBufferOverflows++; return; }
    ch->queue[(ch->head + ch->count++) % QUEUE] = *f;
}
int DSLIN_STUB_TransmitFrame(int handle, uint8_t id, const uint8_t *data, uint8_t len)
{
    Channel *tx = get(handle), *rx = &channels[2 - handle];
    if (!tx) return InvalidChannelHandle;
    if (!data) return InvalidPointer;
    if (!tx->active) return ChannelNotActivated;
    if (id > 63 || len < 1 || len > 8) return InvalidParameter;
    LinFrame f = { now_us(), id, FLAG_TX, len, {0}, 0 };
    memcpy(f.Data, data, len);
    int enhanced = tx->protocol >= 2 && id < 60;
    f.Checksum = checksum(id, data, len, enhanced);
    if (enhanced) f.FrameFlags |= FLAG_ENHANCED;
    tx->stats.TxResponses++;
    if (tx->acceptance >> id & 1) enqueue(tx, &f);
    if (!rx->registered || !rx->active || !(rx->acceptance >> id & 1)) return NoError;
    f.FrameFlags &= ~FLAG_TX;
    if (rx->baudrate != tx->baudrate) { f.FrameFlags |= FLAG_ERR_SYNC; f.DLC = 0; rx->stats.BusErrors++; }
    else
    {
        uint8_t want = rx->rxDlc[id], sum = f.Checksum; int ok;
        if (want == 251) DSLIN_CalculateDLCFromLinFrameID(id, &want);
        if (want != 250 && want != len) { f.FrameFlags |= FLAG_ERR_DLC; rx->stats.DetectedResponseErrors++; rx->stats.RxResponseErrors++; }
        DSLIN_CheckLinFrameChecksum(id, data, len, (uint8_t)rx->rxChecksum[id], &sum, &ok);
        if (!ok) { f.FrameFlags |= FLAG_ERR_CHECKSUM; rx->stats.DetectedResponseErrors++; rx->stats.RxResponseErrors++; }
        else if (!(f.FrameFlags & FLAG_ERR_DLC)) rx->stats.RxResponses++;
    }
    enqueue(rx, &f);
    return NoError;
}

int DSLIN_GetReceiveQueueLevel(int handle, uint32_t *level) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; if (!level) return InvalidPointer; *level = ch->count; return NoError; }
/* the Ex queue holds one more entry while statistics are on: the cumulative bus statistics at read time */
int DSLIN_GetReceiveQueueLevelEx(int handle, uint32_t *level) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; if (!level) return InvalidPointer; *level = ch->count + (ch->statistics && ch->active); return NoError; }
int DSLIN_FlushReceiveQueue(int handle) { Channel *ch = get(handle); if (!ch) return InvalidChannelHandle; ch->head = ch->count = 0; return NoError; }
static int readCheck(Channel *ch, const void *count, const void *buffer)
{
    if (!ch) return InvalidChannelHandle;
    if (!count || !buffer) return InvalidPointer;
    return ch->active ? NoError : ChannelNotActivated;
}
int DSLIN_ReadReceiveQueue(int handle, uint32_t *count, LinFrame *frames)
{
    Channel *ch = get(handle); int err = readCheck(ch, count, frames);
    if (err) return err;
    uint32_t n = 0;
    for (; n < *count && ch->count; n++, ch->count--, ch->head = (ch->head + 1) % QUEUE) frames[n] = ch->queue[ch->head];
    *count = n;
    return NoError;
}
int DSLIN_ReadReceiveQueueEx(int handle, uint32_t *count, BusData *data)
{
    Channel *ch = get(handle); int err = readCheck(ch, count, data);
    if (err) return err;
    uint32_t n = 0;
    for (; n < *count && ch->count; n++, ch->count--, ch->head = (ch->head + 1) % QUEUE)
    {
        LinFrame *f = &ch->queue[ch->head];
        memset(&data[n], 0, sizeof(BusData));
        data[n].BusDataType = 1; data[n].Timestamp = f->Timestamp; data[n].FrameID = f->FrameID;
        data[n].FrameFlags = f->FrameFlags; data[n].DLC = f->DLC; data[n].Checksum = f->Checksum;
        memcpy(data[n].Data, f->Data, 8);
    }
    if (n < *count && ch->statistics)
    {
        BusStatistics *s = &ch->stats;
        s->MeasuredBaudrate = ch->baudrate;
        s->Flags = StatBaudrate | StatRx | StatTx | StatBusErrors | StatDetectedErrors | StatRxErrors | StatOverflows;
        memset(&data[n], 0, sizeof(BusData));
        data[n].BusDataType = 2; data[n].Timestamp = now_us(); data[n].FrameID = 255;
        memcpy(data[n].Data, s, sizeof(BusStatistics)); n++;
    }
    *count = n;
    return NoError;
}
int DSLIN_EncodeBusStatistics(const BusData *data, BusStatistics *stats)
{
    if (!data || !stats) return InvalidPointer;
    if (data->BusDataType != 2) return InvalidParameter;
    memcpy(stats, data->Data, sizeof(BusStatistics));
    return NoError;
}

int DSLIN_GetErrorText(int code, char *text)
{
    if (!text) return InvalidPointer;
    if (code == VendorSpecific) { put(text, "A vendor specific error occurred."); return NoError; }
    if (code < 0 || code > ChannelNotAccessible) { put(text, "Unknown error code."); return InvalidParameter; }
    put(text, errorTexts[code]);
    return NoError;
}
int DSLIN_GetLastVendorSpecificError(int handle, int *code, char *text)
{
    Channel *ch = get(handle);
    if (!ch) return InvalidChannelHandle;
    if (!code || !text) return InvalidPointer;
    *code = ch->vendorError; put(text, ch->vendorError ? ch->vendorText : "No vendor specific error.");
    return NoError;
}
