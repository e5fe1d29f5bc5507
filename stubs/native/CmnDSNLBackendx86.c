/* Stand-in for CmnDSNLBackendx86.dll, the network-licence (FlexNet) back end of the session
 * manager GUI, which no registry here serves. Its entry points are bound by ordinal (#1, #2, #3,
 * #6, #8), so they are exported under those names. The back end it stands for reaches no licence
 * server from this machine: every licence probe fails with -15 ("cannot connect to the licence
 * server"), and the last error says so. */
#include <string.h>

#define MAX_OBJECTS 64
#define ERR_CANNOT_CONNECT (-15)

static int used[MAX_OBJECTS];
static const char *lastError[MAX_OBJECTS];

int CreateNLObject(void) __asm__("\"#1\"");
int DestroyNLObject(int cookie) __asm__("\"#2\"");
int InitializeNLObject(int cookie, const char *name, const char *version, int unused, const char *location, int unused2) __asm__("\"#3\"");
int NLObjectProbablyValid(int cookie) __asm__("\"#6\"");
const char *NLObjectLastError(int cookie) __asm__("\"#8\"");

static int valid(int cookie)
{
    return cookie > 0 && cookie < MAX_OBJECTS && used[cookie];
}

int CreateNLObject(void)
{
    for (int i = 1; i < MAX_OBJECTS; i++) {
        if (!used[i]) {
            used[i] = 1;
            lastError[i] = "";
            return i;
        }
    }
    return 0;
}

int DestroyNLObject(int cookie)
{
    if (!valid(cookie))
        return 0;
    used[cookie] = 0;
    return 1;
}

int InitializeNLObject(int cookie, const char *name, const char *version, int unused, const char *location, int unused2)
{
    (void)unused; (void)unused2;
    if (!valid(cookie) || name == NULL || version == NULL || location == NULL)
        return 0;
    lastError[cookie] = "";
    return 1;
}

int NLObjectProbablyValid(int cookie)
{
    if (!valid(cookie))
        return -1;
    lastError[cookie] = "Cannot connect to license server system. (-15,10:111 \"Connection refused\")";
    return ERR_CANNOT_CONNECT;
}

const char *NLObjectLastError(int cookie)
{
    return valid(cookie) ? lastError[cookie] : "Invalid license object.";
}
