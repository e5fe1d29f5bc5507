/*
 * Maps blocks, links and ports to a status string and raises the property's change event whenever
 * a registered system configuration reports block or link changes. The constructor passes the
 * register and unregister callbacks to RegisterWithRelevantSystemConfigurations. Each callback
 * adds or removes the same handler on BlockChanged and LinksChanged of the configuration it is
 * given. Apply returns null while there is no single relevant system configuration, and for
 * objects of any other kind.
 */
using System;
using System.Diagnostics.Contracts;

using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
  public class ErrorStateFunctor<T> : FunctorBase<T>
  {
    readonly static string s_ErrorString = "Error";
    readonly static string s_WarningString = "Warning";
    readonly static string s_UnresolvedString = "Unresolved";
    readonly static string s_OKString = "OK";
    readonly static string s_UnapplicableString = null;
    public ErrorStateFunctor(SimpleProperty<T, Object> sP): base(sP)
    {
      RegisterWithRelevantSystemConfigurations(RegisterWithSystemConfigurationEvents, UnRegisterWithSystemConfigurationEvents);
    }
    
    /// <summary>
    /// True only when every bit of comp is set in bS, so a block flagged Warning | Incomplete
    /// matches both Warning and Incomplete.
    /// </summary>
    private bool HasBlockState(BlockState bS, BlockState comp)
    {
       return ((bS & comp) == comp);
    }
    private bool HasLinkState(LinkState lS, LinkState comp)
    {
      return ((lS & comp) == comp);
    }
    private bool HasPortState(PortState pS, PortState comp)
    {
      return ((pS & comp) == comp);
    }
    public Object Apply(T t)
    {
      if (DataModel.RelevantSingleSystemConfiguration == null) return null;
      BlockState bS;
      IBlock b = t as IBlock;
      // Tests run in the order block, link, port; an object implementing several of these
      // interfaces is classified by the first match.
      if (b != null)
      {
        bS = b.BlockState;
        // Warning takes precedence over Incomplete, so Warning | Incomplete gives "Warning";
        // blocks never produce "Error".
        if (HasBlockState(bS, BlockState.Warning))
          return s_WarningString;
        if (HasBlockState(bS, BlockState.Incomplete))
          return s_UnresolvedString;
        return s_OKString;
      }
      LinkState lS;
      ILink l = t as ILink;
      if (l != null)
      {
        lS = l.State;
        if (HasLinkState(lS, LinkState.Error))
          return s_ErrorString;
        if (HasLinkState(lS, LinkState.Warning))
          return s_WarningString;
        return s_OKString;
      }
      IPort p = t as IPort;
      if (p != null)
      {
        PortState pS = p.PortState;
        // An unsupported port is reported as "Error", and this check comes ahead of Incomplete.
        if (HasPortState(pS, PortState.Unsupported))
          return s_ErrorString;
        if (HasPortState(pS, PortState.Incomplete))
          return s_UnresolvedString;
        return s_OKString;
      }
      return s_UnapplicableString;
    }
    public void BasicEventHandler(object sender, System.EventArgs e)
    {
      RaiseEvent(null);
    }
    public void RegisterWithSystemConfigurationEvents(FunctorBase<T> fB, ISystemConfiguration sC)
    {
      sC.BlockChanged += BasicEventHandler;
      sC.LinksChanged += BasicEventHandler;
    }
    public void UnRegisterWithSystemConfigurationEvents(FunctorBase<T> fB, ISystemConfiguration sC)
    {
      sC.BlockChanged -= BasicEventHandler;
      sC.LinksChanged -= BasicEventHandler;
    }
  }
}
