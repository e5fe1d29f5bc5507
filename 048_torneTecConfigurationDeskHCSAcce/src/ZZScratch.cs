namespace torneTec.ConfigurationDesk.HCSAccess.Property { class ZZ1 {} }
namespace torneTec.ConfigurationDesk.HCSAccess.SignalChain { class ZZ2 {} }
namespace torneTec.Common.Foundation.GUIDataStructures.GUISimpleInterpreter { class ZZ4 {} }
namespace torneTec.Common.Foundation.GUIDataStructures.Column { class ZZ5 {} }
