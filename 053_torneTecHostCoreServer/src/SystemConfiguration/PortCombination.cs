/*
 * Pairs two port types and matches two ports in either order, when one port is an instance of the
 * first type and the other of the second.
 */
using System;

namespace torneTec.HostCoreServer.SystemConfiguration
{
  internal class PortCombination
  {
    private readonly Type t1;
    private readonly Type t2;

    public PortCombination(Type t1, Type t2)
    {
      this.t1 = t1;
      this.t2 = t2;
    }

    public bool Matches(IPort p1, IPort p2)
    {
      return this.t1.IsInstanceOfType(p1) && this.t2.IsInstanceOfType(p2) || this.t2.IsInstanceOfType(p1) && this.t1.IsInstanceOfType(p2);
    }
  }
}
