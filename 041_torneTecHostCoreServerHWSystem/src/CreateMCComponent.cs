using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.HWSystem
{
  /// <summary>
  /// Delegate that creates a component of a micro computation module from its parts.
  /// </summary>
  [CLSCompliant(false)]
  public delegate ICNComponent CreateMCComponent(IList<MCComponentPart> mcComponentParts);
}
