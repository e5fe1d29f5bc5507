/*
 * Tests the navigation forests over system configuration objects built entirely from Fake<T>
 * proxies. The property getters and methods of these proxies answer from tables, and their events
 * are stored so that tests can raise them and count handlers. Each test wires the proxies into a
 * forest and checks Children, IsLeaf or TopNodes. It then raises a proxy's event to check that
 * Changed fires only for relevant changes. Removing the forest's last Changed handler also ends
 * the forest's own subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.ConfigurationDesk.HCSAccess.Forest;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A test object for any interface: calls answer what was set for them (else null/0),
    /// handlers added to events are kept and can be raised.
    /// </summary>
    internal class Fake<T> : RealProxy
    {
        /// <summary>
        /// Maps a called method name, such as the getter "get_Links", to a function that makes its
        /// return value from the call arguments.
        /// </summary>
        private readonly Dictionary<string, Func<object[], object>> m_Calls = new Dictionary<string, Func<object[], object>>();
        /// <summary>
        /// Holds the combined delegate for each event, keyed by the event name without its add_ or
        /// remove_ prefix.
        /// </summary>
        private readonly Dictionary<string, Delegate> m_Events = new Dictionary<string, Delegate>();

        public Fake() : base(typeof(T)) { }

        /// <summary>
        /// Every read returns the transparent proxy, and all of its calls arrive in Invoke below.
        /// </summary>
        public T Obj { get { return (T)GetTransparentProxy(); } }

        /// <summary>
        /// A property read is a call to a method named "get_" plus the property name, so storing
        /// under that key makes the property answer the fixed value. Calling Set again replaces it,
        /// which lets a test add links after the objects exist.
        /// </summary>
        public Fake<T> Set(string member, object value) { m_Calls["get_" + member] = a => value; return this; }

        public Fake<T> On(string method, Func<object[], object> f) { m_Calls[method] = f; return this; }

        /// <summary>
        /// Counts the handlers still combined for the event: 0 when none was ever added or all were
        /// removed.
        /// </summary>
        public int Handlers(string ev) { Delegate d; return m_Events.TryGetValue(ev, out d) && d != null ? d.GetInvocationList().Length : 0; }

        public void Raise(string ev, object sender, EventArgs e)
        {
            Delegate d;
            // DynamicInvoke passes the sender and the event args to each handler in the invocation
            // list, in order.
            if (m_Events.TryGetValue(ev, out d) && d != null) d.DynamicInvoke(sender, e);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            string n = call.MethodName;
            Delegate d;
            // Strips the first four characters, so "add_MappingChanged" becomes "MappingChanged";
            // only the add_ branch uses the delegate found here.
            m_Events.TryGetValue(n.Length > 4 ? n.Substring(4) : "", out d);
            object r = null;
            Func<object[], object> f;
            // Combine with a null first delegate returns the new handler alone, so the first add
            // needs no special case. Equals and GetHashCode then answer by proxy identity, so
            // Contains and == work on these objects, as in the pin check of GetConnectedChannels.
            if (n.StartsWith("add_")) m_Events[n.Substring(4)] = Delegate.Combine(d, (Delegate)call.Args[0]);
            else if (n.StartsWith("remove_")) m_Events[n.Substring(7)] = Delegate.Remove(m_Events[n.Substring(7)], (Delegate)call.Args[0]);
            else if (n == "Equals") r = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            else if (n == "GetHashCode") r = RuntimeHelpers.GetHashCode(this);
            else if (m_Calls.TryGetValue(n, out f)) r = f(call.Args);
            else
            {
                // A call with nothing set answers the default of its return type: zero or false
                // for value types, and null for reference types and void.
                Type rt = ((MethodInfo)call.MethodBase).ReturnType;
                r = rt.IsValueType && rt != typeof(void) ? Activator.CreateInstance(rt) : null;
            }
            // Wraps the result as the reply to this call, with no out arguments.
            return new ReturnMessage(r, null, 0, call.LogicalCallContext, call);
        }
    }

    public class Part074Tests
    {
        /// <summary>
        /// Builds the untyped lists that the proxy properties return for collections such as
        /// SubBlocks and Links.
        /// </summary>
        private static ArrayList L(params object[] items) { return new ArrayList(items); }

        [Fact]
        public void PinForestLeadsFromAPinToItsSignalPortsAndChannelsAndReportsMappingChanges()
        {
            IPin pin = new Fake<IPin>().Obj;
            IChannel channel = new Fake<IChannel>().Obj;
            IPort signalPort = new Fake<IPort>().Obj;
            // The channel is returned only when the pin is in the queried sequence, and the signal
            // port only when the argument is that same pin; any other input gives an empty list.
            Fake<IHwResourceManagement> hw = new Fake<IHwResourceManagement>()
                .On("GetConnectedChannels", a => ((IEnumerable<IPin>)a[0]).Contains(pin) ? new List<IChannel> { channel } : new List<IChannel>())
                .On("GetMappedSignalPorts", a => a[0] == pin ? new List<IPort> { signalPort } : new List<IPort>());
            ISystemConfiguration sC = new Fake<ISystemConfiguration>().Set("HwResourceManagement", hw.Obj).Obj;

            HWPinSignalPortForest<object> forest = new HWPinSignalPortForest<object>(sC) { HWPinToChannel = true };
            // With only HWPinToChannel set, the pin leads to its channel alone.
            Assert.Equal(new object[] { channel }, forest.Children(pin).ToArray());
            forest.HWPinToSignalPort = true;
            // With both flags set, the signal port comes before the channel, and a signal port has
            // no children of its own.
            Assert.Equal(new object[] { signalPort, channel }, forest.Children(pin).ToArray());
            Assert.Empty(forest.Children(signalPort));

            int changes = 0;
            VoidFunctor<IForest<object>, ForestChangedEventArgs<object>> counter = (f, e) => changes++;
            forest.Changed += counter;
            // An event naming no blocks leaves the forest unchanged, while one naming a block
            // raises Changed once, so the count ends at 1.
            hw.Raise("MappingChanged", hw.Obj, new HwMappingEventArgs(new IBlock[0]));
            hw.Raise("MappingChanged", hw.Obj, new HwMappingEventArgs(new Fake<IBlock>().Obj));
            Assert.Equal(1, changes);
            forest.Changed -= counter;
            // Removing the only Changed handler also takes the forest's handler off the hardware
            // object's MappingChanged event.
            Assert.Equal(0, hw.Handlers("MappingChanged"));
        }

        [Fact]
        public void ForestsNavigateSubBlocksParentsLinksAndMapping()
        {
            Fake<IBlock> b = new Fake<IBlock>();
            // The sub-block's collections are empty lists, so it has no children and counts as a
            // leaf; its ParentBlock points back to b.
            Fake<ISubBlock> s = new Fake<ISubBlock>().Set("SubBlocks", L()).Set("InnerPorts", L()).Set("OuterPorts", L()).Set("ParentBlock", b.Obj);
            Fake<ICorePort> inner = new Fake<ICorePort>().Set("IsInnerPort", true).Set("MainBlock", b.Obj);
            Fake<ICorePort> outer = new Fake<ICorePort>().Set("IsInnerPort", false);
            ILink link = new Fake<ILink>().Set("InnerPort", inner.Obj).Set("OuterPort", outer.Obj).Obj;
            // Links are set only after the link exists, because the link and both ports refer to
            // each other.
            inner.Set("Links", L(link));
            outer.Set("Links", L(link));
            b.Set("SubBlocks", L(s.Obj)).Set("InnerPorts", L(inner.Obj)).Set("OuterPorts", L());
            Fake<ISystemConfiguration> sC = new Fake<ISystemConfiguration>();
            ISystemConfigurationComponent sCC = new Fake<ISystemConfigurationComponent>().Set("TreeRoots", L()).Obj;

            IForest<object> blocks = ForestCreator.BlockSubBlockHierarchy<object>(sC.Obj, sCC);
            // A block's children are its sub-blocks first and then its inner ports; its outer port
            // list is empty.
            Assert.Equal(new object[] { s.Obj, inner.Obj }, blocks.Children(b.Obj).ToArray());
            Assert.True(blocks.IsLeaf(s.Obj));

            ParentForest<object> parents = new ParentForest<object>();
            // The parent forest leads from a sub-block to its ParentBlock and from a port to its
            // MainBlock, which is b in both cases here.
            Assert.Equal(new object[] { b.Obj }, parents.Children(s.Obj).ToArray());
            Assert.Equal(new object[] { b.Obj }, parents.Children(inner.Obj).ToArray());

            IForest<object> links = ForestCreator.PortLinkPortHierarchy<object>(true);
            Assert.Equal(new object[] { link }, links.Children(inner.Obj).ToArray());
            // The link forest goes from the inner port to the link, and from the link to its outer
            // port, where the path ends.
            Assert.Equal(new object[] { outer.Obj }, links.Children(link).ToArray());
            Assert.Empty(links.Children(outer.Obj));

            // The mapping forest leads from the outer port to the inner port at the other end of
            // their shared link.
            Assert.Equal(new object[] { inner.Obj }, ForestCreator.MappingHierarchy<object>(true).Children(outer.Obj).ToArray());
        }

        [Fact]
        public void SubBlockForestListensToTheTreesOfItsComponentOnlyWhileItHasListeners()
        {
            IBlock top = new Fake<IBlock>().Obj;
            ITreeItem deskItem = new Fake<ITreeItem>().Set("Component", ComponentType.ConfigurationDesk).Set("ExistingBlocks", L(top)).Obj;
            ITreeItem otherItem = new Fake<ITreeItem>().Set("Component", ComponentType.HardwareTopology).Set("ExistingBlocks", L(new Fake<IBlock>().Obj)).Obj;
            ISystemConfigurationComponent sCC = new Fake<ISystemConfigurationComponent>().Set("TreeRoots", L(deskItem, otherItem)).Obj;
            Fake<ISystemConfiguration> sC = new Fake<ISystemConfiguration>();
            IForest<object> forest = ForestCreator.BlockSubBlockHierarchy<object>(sC.Obj, sCC);
            // Building the forest attaches nothing to TreesChanged while nobody listens to the
            // forest.
            Assert.Equal(0, sC.Handlers("TreesChanged"));

            int changes = 0;
            VoidFunctor<IForest<object>, ForestChangedEventArgs<object>> counter = (f, e) => changes++;
            forest.Changed += counter;
            sC.Raise("TreesChanged", sC.Obj, new TreesChangedEventArgs(new Fake<ISystemConfigurationComponent>().Obj, null));
            // The event names a different component, so the forest ignores it.
            Assert.Equal(0, changes);
            sC.Raise("TreesChanged", sC.Obj, new TreesChangedEventArgs(sCC, null));
            Assert.Equal(1, changes);
            // Only deskItem's block becomes a top node; the block of the item whose component type
            // is HardwareTopology is left out.
            Assert.Equal(new object[] { top }, forest.TopNodes.ToArray());

            forest.Changed -= counter;
            // Dropping the last listener detaches the forest from TreesChanged again.
            Assert.Equal(0, sC.Handlers("TreesChanged"));
        }
    }
}
