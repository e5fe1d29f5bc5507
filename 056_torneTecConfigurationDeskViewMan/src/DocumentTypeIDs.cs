/*
 * Enumerates text, Python script, C code and header file document types with fixed integer values.
 */
namespace torneTec.ConfigurationDesk.ViewManager
{
    enum DocumentTypeIDs
    {
        TextFile = 38101,
        PythonScript = 38102,
        CCode = 38103,
        HeaderFile = 38104
    }
}
