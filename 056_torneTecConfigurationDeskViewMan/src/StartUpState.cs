/*
 * Enumerates three start-up states, UnInitialized, Finalized and Initialized, which take the
 * values 0, 1 and 2.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    enum StartUpState
    {
        UnInitialized,
        Finalized,
        Initialized
    }
}
