/* Stand-in for the native Ethernet bus access API DsEthernetApi10.dll (DSETH_*), which 016 torneTec.BusAccess.Ethernet wraps.
 * One access provider ("torneTec") with two virtual Ethernet interfaces joined by a cable (a loopback):
 * what one interface transmits, the other receives, through its receive filter ("" or "ether proto 0xNNNN").
 * Frames in the transmit and receive buffers are records of a 16-byte header (uint32 record length,
 * int32 interface handle, int64 timestamp) followed by the frame bytes. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <time.h>

enum { NoError, InvalidPointer, InvalidParameter, InterfaceNotFound, InterfaceNotAccessible, InvalidInterfaceHandle,
       InterfaceNotInitialized, InterfaceActivated, InterfaceNotActivated, BufferTooSmall, AccessProviderSpecificError = -1 };
static const char *errorTexts[] = { "No error.", "Invalid pointer.", "Invalid parameter.", "The interface was not found.",
    "The interface is not accessible.", "Invalid interface handle.", "The interface is not initialized.",
    "The interface is activated.", "The interface is not activated.", "The buffer is too small." };

#define NAME 256
#define HEADER 16
#define MIN_FRAME 14
#define MAX_FRAME 1518
#define QUEUE 64
#define MAX_FILTER 1024

typedef struct { char AccessProviderName[NAME]; } AccessProviderInfo;
typedef struct { char AccessProviderName[NAME], InterfaceName[NAME], InterfaceSerialNumber[NAME], InterfaceIdentifier[NAME]; uint8_t MacAddress[6]; } InterfaceInfo;
typedef struct { char AttributeKey[NAME], AttributeValue[NAME]; } InterfacesSearchAttribute;

static const char *Provider = "torneTec", *Interface = "Virtual Ethernet", *Serial = "000001";
static const char *Ports[2] = { "Port1", "Port2" };
static const uint8_t Macs[2][6] = { { 2, 0, 0, 0, 0, 1 }, { 2, 0, 0, 0, 0, 2 } };

typedef struct { uint32_t length; int64_t timestamp; uint8_t data[MAX_FRAME]; } Frame;
typedef struct {
    int registered, initialized, active, hasFilter, providerError; uint16_t etherType;
    Frame queue[QUEUE]; unsigned head, count; char providerText[NAME];
} Port;
static Port ports[2];

static int64_t now_ns(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return (int64_t)t.tv_sec * 1000000000 + t.tv_nsec; }
static int wild(const char *want, const char *have) { return want == NULL || *want == 0 || strcmp(want, have) == 0; }
static void put(char *buf, const char *s) { if (buf) { strncpy(buf, s, NAME - 1); buf[NAME - 1] = 0; } }
static Port *get(int handle) { return (handle == 1 || handle == 2) && ports[handle - 1].registered ? &ports[handle - 1] : NULL; }
static void macText(int k, char *s) { sprintf(s, "%02X:%02X:%02X:%02X:%02X:%02X", Macs[k][0], Macs[k][1], Macs[k][2], Macs[k][3], Macs[k][4], Macs[k][5]); }

/* the one search key the provider knows: "MacAddress" = "02:00:00:00:00:0N"; -1 for an unknown key */
static int matches(int k, uint32_t count, const InterfacesSearchAttribute *attrs)
{
    char mac[18];
    if (count && !attrs) return -1;
    for (uint32_t i = 0; i < count; i++)
    {
        if (strcmp(attrs[i].AttributeKey, "MacAddress")) return -1;
        macText(k, mac);
        if (strcasecmp(attrs[i].AttributeValue, mac)) return 0;
    }
    return 1;
}

int DSETH_GetAccessProvidersCount(uint32_t *count) { if (!count) return InvalidPointer; *count = 1; return NoError; }
int DSETH_GetAccessProviders(uint32_t *count, AccessProviderInfo *providers)
{
    if (!count || !providers) return InvalidPointer;
    if (*count < 1) return BufferTooSmall;
    put(providers[0].AccessProviderName, Provider); *count = 1;
    return NoError;
}
int DSETH_GetAvailableInterfacesCount(uint32_t *count, uint32_t attrCount, const InterfacesSearchAttribute *attrs)
{
    if (!count) return InvalidPointer;
    *count = 0;
    for (int k = 0; k < 2; k++)
    {
        int m = matches(k, attrCount, attrs);
        if (m < 0) return InvalidParameter;
        *count += m;
    }
    return NoError;
}
int DSETH_GetAvailableInterfaces(uint32_t *count, InterfaceInfo *infos, uint32_t attrCount, const InterfacesSearchAttribute *attrs)
{
    if (!count || !infos) return InvalidPointer;
    uint32_t n = 0;
    for (int k = 0; k < 2; k++)
    {
        int m = matches(k, attrCount, attrs);
        if (m < 0) return InvalidParameter;
        if (!m || n == *count) continue;
        put(infos[n].AccessProviderName, Provider); put(infos[n].InterfaceName, Interface);
        put(infos[n].InterfaceSerialNumber, Serial); put(infos[n].InterfaceIdentifier, Ports[k]);
        memcpy(infos[n].MacAddress, Macs[k], 6); n++;
    }
    *count = n;
    return NoError;
}
static int find(const char *p, const char *i, const char *s, const char *c, int *busy)
{
    *busy = 0;
    if (!wild(p, Provider) || !wild(i, Interface) || !wild(s, Serial)) return -1;
    for (int k = 0; k < 2; k++)
        if (wild(c, Ports[k])) { if (!ports[k].registered) return k; *busy = 1; }
    return -1;
}
int DSETH_IsInterfaceAvailable(const char *p, const char *i, const char *s, const char *c, uint8_t *available, uint32_t attrCount, const InterfacesSearchAttribute *attrs)
{
    if (!available) return InvalidPointer;
    int busy, k = find(p, i, s, c, &busy), m = k < 0 ? 0 : matches(k, attrCount, attrs);
    if (m < 0) return InvalidParameter;
    *available = (uint8_t)m;
    return NoError;
}
int DSETH_RegisterInterface(const char *p, const char *i, const char *s, const char *c, int *handle)
{
    if (!handle) return InvalidPointer;
    int busy, k = find(p, i, s, c, &busy);
    if (k < 0) { *handle = -1; return busy ? InterfaceNotAccessible : InterfaceNotFound; }
    memset(&ports[k], 0, sizeof(Port));
    ports[k].registered = 1; *handle = k + 1;
    return NoError;
}
int DSETH_UnregisterInterface(int handle) { Port *p = get(handle); if (!p) return InvalidInterfaceHandle; p->registered = p->active = 0; return NoError; }
int DSETH_InitInterface(int handle)
{
    Port *p = get(handle);
    if (!p) return InvalidInterfaceHandle;
    if (p->active) return InterfaceActivated;
    p->initialized = 1;
    return NoError;
}
int DSETH_ActivateInterface(int handle)
{
    Port *p = get(handle);
    if (!p) return InvalidInterfaceHandle;
    if (!p->initialized) return InterfaceNotInitialized;
    if (p->active) return InterfaceActivated;
    p->active = 1;
    return NoError;
}
int DSETH_DeactivateInterface(int handle)
{
    Port *p = get(handle);
    if (!p) return InvalidInterfaceHandle;
    if (!p->active) return InterfaceNotActivated;
    p->active = 0;
    return NoError;
}
int DSETH_IsInterfaceAccessible(int handle, uint8_t *accessible) { if (!accessible) return InvalidPointer; *accessible = get(handle) != NULL; return get(handle) ? NoError : InvalidInterfaceHandle; }
int DSETH_GetInterfaceInformation(int handle, char *p, char *i, char *s, char *c)
{
    if (!get(handle)) return InvalidInterfaceHandle;
    put(p, Provider); put(i, Interface); put(s, Serial); put(c, Ports[handle - 1]);
    return NoError;
}
int DSETH_GetInterfaceMacAddress(int handle, uint8_t *mac) { if (!get(handle)) return InvalidInterfaceHandle; if (!mac) return InvalidPointer; memcpy(mac, Macs[handle - 1], 6); return NoError; }
/* no special capabilities: no hardware timestamps, no VLAN offload */
int DSETH_GetInterfaceCapabilities(int handle, uint16_t *flags) { if (!get(handle)) return InvalidInterfaceHandle; if (!flags) return InvalidPointer; *flags = 0; return NoError; }
int DSETH_GetInterfaceBufferSize(int handle, uint32_t *size) { if (!get(handle)) return InvalidInterfaceHandle; if (!size) return InvalidPointer; *size = QUEUE * (HEADER + MAX_FRAME); return NoError; }
int DSETH_GetSupportedFrameTypesCount(int handle, uint32_t *count) { if (!get(handle)) return InvalidInterfaceHandle; if (!count) return InvalidPointer; *count = 1; return NoError; }
int DSETH_GetSupportedFrameTypes(int handle, int *types, uint32_t *count)
{
    if (!get(handle)) return InvalidInterfaceHandle;
    if (!types || !count) return InvalidPointer;
    if (*count < 1) return BufferTooSmall;
    types[0] = 1; /* raw Ethernet frames */
    *count = 1;
    return NoError;
}
int DSETH_GetTime(int handle, int64_t *counter, int32_t *lowerBoundary)
{
    if (!get(handle)) return InvalidInterfaceHandle;
    if (!counter || !lowerBoundary) return InvalidPointer;
    *counter = now_ns(); *lowerBoundary = 0;
    return NoError;
}
int DSETH_GetTimeResolution(int handle, int32_t *nominator, int32_t *denominator)
{
    if (!get(handle)) return InvalidInterfaceHandle;
    if (!nominator || !denominator) return InvalidPointer;
    *nominator = 1000000000; *denominator = 1;
    return NoError;
}

int DSETH_SetFilter(int handle, const char *filter)
{
    Port *p = get(handle);
    unsigned type; int end = 0;
    if (!p) return InvalidInterfaceHandle;
    if (!filter) return InvalidPointer;
    if (strlen(filter) > MAX_FILTER) return InvalidParameter;
    if (*filter == 0) { p->hasFilter = 0; return NoError; }
    if (sscanf(filter, " ether proto %x %n", &type, &end) == 1 && filter[end] == 0 && type <= 0xffff)
    {
        p->hasFilter = 1; p->etherType = (uint16_t)type;
        return NoError;
    }
    p->providerError = 1;
    snprintf(p->providerText, NAME, "Unsupported filter expression \"%.100s\"; use \"ether proto 0xNNNN\".", filter);
    return AccessProviderSpecificError;
}
int DSETH_FlushReceiveQueue(int handle) { Port *p = get(handle); if (!p) return InvalidInterfaceHandle; if (!p->active) return InterfaceNotActivated; p->head = p->count = 0; return NoError; }
/* frames leave at once over the cable, so the transmit queue never holds any */
int DSETH_FlushTransmitQueue(int handle) { Port *p = get(handle); if (!p) return InvalidInterfaceHandle; return p->active ? NoError : InterfaceNotActivated; }

int DSETH_TransmitFrames(int handle, uint32_t size, const uint8_t *buffer, uint32_t *sent)
{
    Port *p = get(handle), *peer = &ports[2 - handle];
    if (!p) return InvalidInterfaceHandle;
    if (!buffer || !sent) return InvalidPointer;
    if (!p->active) return InterfaceNotActivated;
    *sent = 0;
    while (size > 0)
    {
        uint32_t length; if (size < 4) return InvalidParameter; memcpy(&length, buffer, 4);
        if (length < HEADER + MIN_FRAME || length > HEADER + MAX_FRAME || length > size) return InvalidParameter;
        const uint8_t *data = buffer + HEADER;
        uint16_t type = (uint16_t)(data[12] << 8 | data[13]);
        if (peer->registered && peer->active && (!peer->hasFilter || peer->etherType == type) && peer->count < QUEUE)
        {
            Frame *f = &peer->queue[(peer->head + peer->count++) % QUEUE];
            f->length = length - HEADER; f->timestamp = now_ns(); memcpy(f->data, data, f->length);
        }
        buffer += length; size -= length; (*sent)++;
    }
    return NoError;
}
int DSETH_ReadFrames(int handle, uint32_t size, uint8_t *buffer, uint32_t *count)
{
    Port *p = get(handle);
    if (!p) return InvalidInterfaceHandle;
    if (!buffer || !count) return InvalidPointer;
    if (!p->active) return InterfaceNotActivated;
    uint32_t n = 0, max = *count ? *count : QUEUE;
    while (n < max && p->count)
    {
        Frame *f = &p->queue[p->head];
        uint32_t length = HEADER + f->length;
        if (length > size) { if (n == 0) { *count = 0; return BufferTooSmall; } break; }
        memcpy(buffer, &length, 4); memcpy(buffer + 4, &handle, 4); memcpy(buffer + 8, &f->timestamp, 8);
        memcpy(buffer + HEADER, f->data, f->length);
        buffer += length; size -= length; n++;
        p->head = (p->head + 1) % QUEUE; p->count--;
    }
    *count = n;
    return NoError;
}

int DSETH_GetErrorText(int code, char *text)
{
    if (!text) return InvalidPointer;
    if (code == AccessProviderSpecificError) { put(text, "An access provider specific error occurred."); return NoError; }
    if (code < 0 || code > BufferTooSmall) { put(text, "Unknown error code."); return InvalidParameter; }
    put(text, errorTexts[code]);
    return NoError;
}
int DSETH_GetLastAccessProviderSpecificError(int handle, int *code, char *text)
{
    Port *p = get(handle);
    if (!p) return InvalidInterfaceHandle;
    if (!code || !text) return InvalidPointer;
    *code = p->providerError; put(text, p->providerError ? p->providerText : "No access provider specific error.");
    return NoError;
}
