using System.Collections;

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    /// <summary>Access right management and reporting object handed to sessions, imports and exports.</summary>
    public interface ISteerer
    {
        /// <summary>Asks the steerer the question of the given name; the answer depends on the question.</summary>
        object Query(string name, params object[] args);
        object QueryValue(string name, ICollection args);
        object QueryValue(ISteerer parentSteerer, string name, ICollection args);

        /// <summary>Reports an error, an information, a trace or a warning of the given name.</summary>
        void Error(string name, params object[] args);
        void Error(ISteerer parentSteerer, string name, params object[] args);
        void Info(string name, params object[] args);
        void Info(ISteerer parentSteerer, string name, params object[] args);
        void Trace(string name, params object[] args);
        void Trace(ISteerer parentSteerer, string name, params object[] args);
        void Warning(string name, params object[] args);
        void Warning(ISteerer parentSteerer, string name, params object[] args);
    }
}
