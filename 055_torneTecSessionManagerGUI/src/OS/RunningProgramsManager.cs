using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.SessionManagerGUI.OS
{
    /// <summary>
    /// Knows the programs that may keep running while installation sets change: the executables
    /// of the white list (&lt;Executable Name="..."/&gt; elements).
    /// </summary>
    internal class RunningProgramsManager
    {
        private static RunningProgramsManager instance;

        private RunningProgramsManager()
        {
            WhiteList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        internal static RunningProgramsManager Instance
        {
            get { return instance ?? (instance = new RunningProgramsManager()); }
        }

        internal HashSet<string> WhiteList { get; private set; }

        internal void SetWhiteList(XDocument whiteList)
        {
            WhiteList = new HashSet<string>(whiteList.Descendants("Executable").Select(e => (string)e.Attribute("Name")), StringComparer.OrdinalIgnoreCase);
        }
    }
}
