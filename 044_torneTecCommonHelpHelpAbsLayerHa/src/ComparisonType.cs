using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace torneTec.Common.Help.HelpAbsLayerHandler
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable]
    public enum HelpDeskTypeType
    {
        CHM = 0,
        HTML = 1,
        Online = 2
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable]
    public enum LanguageType
    {
        ENG = 0,
        JPN = 1,
        KOR = 2,
        GER = 3,
        CHN = 4
    }
}
