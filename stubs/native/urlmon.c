/* Stand-in for urlmon.dll (Windows URL moniker library): CoInternetSetFeatureEnabled, which turns an
 * Internet feature of the browser control on or off for the process (082 turns off navigation
 * sounds). The state is kept per feature; CoInternetIsFeatureEnabled reads it back. */
#define FEATURE_ENTRY_COUNT 32
#define S_OK 0
#define S_FALSE 1
#define E_INVALIDARG ((int)0x80070057)
#define SET_FEATURE_ON_PROCESS 0x2

static int process_features[FEATURE_ENTRY_COUNT];

int CoInternetSetFeatureEnabled(int feature, unsigned int flags, int enable)
{
    if (feature < 0 || feature >= FEATURE_ENTRY_COUNT)
        return E_INVALIDARG;
    if (flags & SET_FEATURE_ON_PROCESS)
        process_features[feature] = enable != 0;
    return S_OK;
}

int CoInternetIsFeatureEnabled(int feature, unsigned int flags)
{
    if (feature < 0 || feature >= FEATURE_ENTRY_COUNT)
        return E_INVALIDARG;
    return process_features[feature] ? S_OK : S_FALSE;
}
