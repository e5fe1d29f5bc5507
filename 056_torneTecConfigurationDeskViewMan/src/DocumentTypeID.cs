/*
 * Integer document type identifiers for the start page and for templates.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    static class DocumentTypeID
    {
        internal const int StartPage = 38115;
        internal const int Template = 38150;
    }
}
