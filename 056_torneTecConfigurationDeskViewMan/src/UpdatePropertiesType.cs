/*
 * Enumerates property update scopes: all, project local, or project database.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    enum UpdatePropertiesType
    {
        All,
        ProjectLocal,
        ProjectDatabase,
    }
}
