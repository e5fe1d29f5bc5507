/*
 * Exposes string-keyed help mappings, a string-to-string release allocation and
 * ReleaseSpreadProduct entries, alongside Read and methods that select mappings for a command and
 * read a mapping's help-location path.
 */
using System.Collections.Generic;

namespace torneTec.Common.Help.HelpAbsLayerHandler.Interfaces
{
    public interface IHelpMappingReader
    {
        IDictionary<string, HelpDeskMapping> HelpMappings
        {
            get;
        }

        IDictionary<string, string> HelpMappingReleaseAllocation
        {
            get;
        }

        IList<ReleaseSpreadProduct> ReleaseSpreadProducts
        {
            get;
        }

        void Read();
        IDictionary<string, HelpDeskMapping> SelectHelpMappings(ICommand command);
        string ReadPathToHelpLocation(KeyValuePair<string, HelpDeskMapping> mapping);
    }
}
