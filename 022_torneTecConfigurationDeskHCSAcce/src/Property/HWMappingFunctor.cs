/*
 * Exposes the hardware mapping between channel requests and physical channels as functor-backed
 * property values. HWMappingFunctor holds the hardware resource management of the relevant system
 * configurations, binds to it again whenever that set changes, and raises its own change event
 * whenever the mapping changes. Reading works in both directions: a tree item yields its mapped
 * request, and a request yields its mapped channel. Writing assigns or releases a mapping, or
 * hands the request to automatic assignment. The value-type, mapping-state, address, pins and
 * internal-load readers use the same tree-item-or-request dispatch, and ILinkOKFunctor reports
 * link states.
 */
using System;
using torneTec.HostCoreServer.SystemConfiguration;
using torneTec.HostCoreServer.SystemConfiguration.HwResourceManagement;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructures.Enumerable;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;
using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
using torneTec.HostCoreServer.DataModel;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    public class HWMappingFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {
        /// <summary>
        /// Replaced by SetHwResourceManagement; null when no relevant system configuration provides
        /// resource management.
        /// </summary>
        private IHwResourceManagement m_HwResourceManagment;

        #region CheckCompatibility
        /// <summary>
        /// A pairing is accepted when its category is Okay or Unknown; every other category counts
        /// as not compatible.
        /// </summary>
        public static bool CheckCompatibility(IHwResourceManagement rM, ITreeItem channel, IChannelRequest request)
        {
            var cat = rM.CheckCompatibility(channel, request).Category;
            return cat == HwCompatibiltiyCategory.Okay || cat == HwCompatibiltiyCategory.Unknown;
        }

        /// <summary>
        /// Okay scores 1, Unknown 0.5 and any other category 0, and violated mapping constraints
        /// halve the score. For example, Okay with violations gives 0.5, and Unknown with
        /// violations gives 0.25.
        /// </summary>
        public static double RateCompatibility(IHwResourceManagement rM, ITreeItem channel, IChannelRequest request)
        {
            var comp = rM.CheckCompatibility(channel, request);
            var cat = comp.Category;
            double result = 0;
            switch (cat)
            {
                case HwCompatibiltiyCategory.Okay:
                    result = 1;
                    break;
                case HwCompatibiltiyCategory.Unknown:
                    result = 0.5;
                    break;
            }
            if (comp.MappingConstraintsViolated)
            {
                result *= 0.5;
            }
            return result;
        }
        #endregion
        #region HwResourceManagement Handling
        private void SetHwResourceManagement()
        {
            IHwResourceManagement newHwResourceManagment = null;
            // When several relevant configurations have resource management, the last one
            // enumerated wins, because each non-null one overwrites the previous pick.
            foreach (var sC in DataModel.RelevantSystemConfigurations)
            {
                var rM = sC.HwResourceManagement;
                if (rM != null)
                {
                    newHwResourceManagment = rM;
                }
            }
            // The handler is detached from the old instance before it is replaced, so a dropped
            // configuration stops raising events here. This also keeps the handler from being
            // attached twice when the instance is unchanged.
            if (m_HwResourceManagment != null)
            {
                m_HwResourceManagment.MappingChanged -= HWAssignmentChanged;
            }
            m_HwResourceManagment = newHwResourceManagment;
            if (m_HwResourceManagment != null)
            {
                m_HwResourceManagment.MappingChanged += HWAssignmentChanged;
            }
        }
        #endregion
        #region Constructor
        public HWMappingFunctor(SimpleProperty<T, object> sP)
            : base(sP)
        {
            // The handler is subscribed before the first binding, so any later change to the
            // configuration set rebinds the resource management.
            DataModel.RelevantSystemConfigurations.Changed += RelevantSystemConfigurationChangedHandler;
            SetHwResourceManagement();
        }
        #endregion
        #region Event Handlers
        private void RelevantSystemConfigurationChangedHandler(IReadSet<ISystemConfiguration> sender, ReadSetChangedEventArgs<ISystemConfiguration> eA)
        {
            SetHwResourceManagement();
        }
        private void HWAssignmentChanged(object sender, HwMappingEventArgs e)
        {
            // Passing null raises the functor's change notification without naming a specific
            // changed item.
            RaiseEvent(null);
        }
        #endregion

        #region IFunctor<T,object> implementation
        /// <summary>
        /// A tree item is treated as a channel and maps to its assigned request, and a request maps
        /// to its assigned channel. Anything else gives null.
        /// </summary>
        public object Apply(T t)
        {
            ITreeItem treeItem = t as ITreeItem;
            if (treeItem != null)
            {
                return m_HwResourceManagment.GetMappedRequest(treeItem);
            }
            else
            {
                IChannelRequest request = t as IChannelRequest;
                if (request != null)
                {
                    return m_HwResourceManagment.GetMappedChannel(request);
                }
            }
            return null;
        }

        /// <summary>
        /// Requests are handled first and tree items second. Returns false when the value cannot be
        /// converted, or when the element falls into neither branch.
        /// </summary>
        public bool SetValue(Pair<T, object> p)
        {
            var ch = p.First;
            var newValue = p.Second;
            string stringValue = newValue as string;
            var valueType = ValueType(ch);
            var request = ch as IChannelRequest;
            if (request != null && valueType != null)
            {
                // A null or empty-string value releases the request's current channel instead of
                // assigning one.
                if (newValue == null || stringValue == "")
                {
                    m_HwResourceManagment.ReleaseChannel(request);
                    return true;
                }
                else
                {
                    // FromArbitraryValue converts newValue in place into the value type's object
                    // form and returns false when it cannot.
                    if (!valueType.FromArbitraryValue(ref newValue))
                    {
                        return false;
                    }
                    var channel = newValue as ITreeItem;
                    if (channel != null)
                    {
                        switch (channel.TreeItemType)
                        {
                            case "IOChannel":
                                // An IO channel is assigned only if no request holds it yet and
                                // the pairing is Okay or Unknown, and the request's old channel is
                                // released first. If the check fails, nothing changes but true is
                                // still returned.
                                if (m_HwResourceManagment.GetMappedRequest(channel) == null && HWMappingFunctor<T>.CheckCompatibility(m_HwResourceManagment, channel, request))
                                {
                                    m_HwResourceManagment.ReleaseChannel(request);
                                    m_HwResourceManagment.AssignChannel(channel, request);
                                }
                                return true;
                            // For node, unit, rack or system items, the request is released and
                            // then passed with the item to automatic assignment in the single
                            // relevant configuration. After the break, control reaches the
                            // tree-item branch below, which applies only if ch is also a tree
                            // item; otherwise the method returns false.
                            case "IONode":
                            case "Unit":
                            case "Rack":
                            case "System":
                                m_HwResourceManagment.ReleaseChannel(request);
                                SystemConfigurationChanger.AssignHWAutomatically(DataModel.RelevantSingleSystemConfiguration, new OneValueEnumerable<object>(request), new OneValueEnumerable<object>(channel));
                                break;
                        }
                    }

                }

            }
            var channelIndicator = ch as ITreeItem;
            if (channelIndicator != null && valueType != null)
            {
                // Clearing a channel releases whatever request is currently mapped to it.
                if (newValue == null || stringValue == "")
                {
                    var mappedChanenlRequest = m_HwResourceManagment.GetMappedRequest(channelIndicator);
                    m_HwResourceManagment.ReleaseChannel(mappedChanenlRequest);
                    return true;
                }
                else
                {
                    if (!valueType.FromArbitraryValue(ref newValue))
                    {
                        return false;
                    }
                    var mappedRequest = newValue as IChannelRequest;
                    if (mappedRequest == null)
                    {
                        return false;
                    }
                    // The request is freed from its previous channel before the new assignment.
                    // Unlike the request branch, this path checks neither occupancy nor
                    // compatibility.
                    m_HwResourceManagment.ReleaseChannel(mappedRequest);
                    m_HwResourceManagment.AssignChannel(channelIndicator, mappedRequest);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An element that is both a tree item and an IChannel gets a channel name type bound to
        /// that item. A request gets a request name type, and anything else gets the type
        /// registered as "empty".
        /// </summary>
        public IType ValueType(T t)
        {
            ITreeItem treeItem = t as ITreeItem;
            IChannel channel = t as IChannel;
            if (treeItem != null && channel != null)
            {
                return new ChannelIType(ChannelIType.Kinds.Name, m_HwResourceManagment, treeItem);
            }
            else if (t as IChannelRequest != null)
            {
                return new ChannelRequestIType(ChannelRequestIType.Kinds.Name, m_HwResourceManagment, t as IChannelRequest);
            }
            return torneTec.Common.Foundation.BasicDataStructureInterfaces.ITypeServicePoint.TypeForName("empty");
        }
        #endregion
        #region
        /// <summary>
        /// Returns the element itself when it is a tree item; otherwise it returns the channel
        /// mapped to the request, or null.
        /// </summary>
        public object AssociatedChannel(T t)
        {
            ITreeItem channel = t as ITreeItem;
            if (channel == null)
            {
                IChannelRequest request = t as IChannelRequest;
                if (request != null)
                {
                    channel = m_HwResourceManagment.GetMappedChannel(request);
                }
            }
            return channel;
        }
        #endregion
        #region HW Mapping State
        public object ConvertToObject(HwCompatibiltiyCategory cat)
        {
            return cat;
        }

        public object MappingState(T t)
        {
            // The state starts at Incompatible, so an unmapped channel or request reports
            // Incompatible rather than null. Only elements of neither kind return null.
            HwCompatibiltiyCategory mS = HwCompatibiltiyCategory.Incompatible;
            ITreeItem sourceTreeItem = t as ITreeItem;
            
            if (sourceTreeItem != null)
            {
                IChannelRequest request = m_HwResourceManagment.GetMappedRequest(sourceTreeItem);
                if (request != null)
                {
                    mS = m_HwResourceManagment.CheckCompatibility(sourceTreeItem, request).Category;
                }
                return ConvertToObject(mS);
            }
            else
            {
                IChannelRequest channelRequest = t as IChannelRequest;
                if (channelRequest != null)
                {
                    ITreeItem channel = m_HwResourceManagment.GetMappedChannel(channelRequest);
                    if (channel != null)
                    {
                        mS = m_HwResourceManagment.CheckCompatibility(channel, channelRequest).Category;
                    }
                    return ConvertToObject(mS);
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Uses the same dispatch as ValueType, but with the Address kinds.
        /// </summary>
        public torneTec.Common.Foundation.BasicDataStructureInterfaces.IType AddressValueType(T t)
        {
            ITreeItem treeItem = t as ITreeItem;
            IChannel channel = t as IChannel;
            if (treeItem != null && channel != null)
            {
                return new ChannelIType(ChannelIType.Kinds.Address, m_HwResourceManagment, treeItem);
            }
            else if (t as IChannelRequest != null)
            {
                return new ChannelRequestIType(ChannelRequestIType.Kinds.Address, m_HwResourceManagment, t as IChannelRequest);
            }
            return torneTec.Common.Foundation.BasicDataStructureInterfaces.ITypeServicePoint.TypeForName("empty");
        }

        /// <summary>
        /// Requests get the Pins kind, while channels get the Address kind.
        /// </summary>
        public torneTec.Common.Foundation.BasicDataStructureInterfaces.IType PinsValueType(T t)
        {
            ITreeItem treeItem = t as ITreeItem;
            IChannel channel = t as IChannel;
            if (treeItem != null && channel != null)
            {
                return new ChannelIType(ChannelIType.Kinds.Address, m_HwResourceManagment, treeItem);
            }
            else if (t as IChannelRequest != null)
            {
                return new ChannelRequestIType(ChannelRequestIType.Kinds.Pins, m_HwResourceManagment, t as IChannelRequest);
            }
            return torneTec.Common.Foundation.BasicDataStructureInterfaces.ITypeServicePoint.TypeForName("empty");
        }

        /// <summary>
        /// Resolves the channel the same way AssociatedChannel does, then reads its INTERNAL_LOAD
        /// property. Returns null when no channel is found.
        /// </summary>
        public object InternalLoadApply(T t)
        {
            ITreeItem channel = t as ITreeItem;
            if (channel == null)
            {
                IChannelRequest request = t as IChannelRequest;
                if (request != null)
                {
                    channel = m_HwResourceManagment.GetMappedChannel(request);
                }
            }
            if (channel == null)
            {
                return null;
            }
            return channel.Properties.GetValue("INTERNAL_LOAD");
        }
    }

    /// <summary>
    /// Provides a link's status as a value: Apply yields true or false for links and null for any
    /// other element.
    /// </summary>
    public class ILinkOKFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {

        public ILinkOKFunctor(SimpleProperty<T, object> sP)
            : base(sP)
        {
        }

        #region IFunctor<T,object> implementation
        public object Apply(T t)
        {
            ILink link = t as ILink;
            if (link == null)
            {
                return null;
            }
            return link.State == LinkState.OK;
        }

        /// <summary>
        /// Links get a bool type; every other element gets the unchangeable type.
        /// </summary>
        public IType ValueType(T t)
        {
            if (t is ILink)
            {
                return ITypeServicePoint.boolType;
            }
            return ITypeServicePoint.unchangeableType;
        }
        #endregion

        #region Conversion
        public static object LinkStateToObject(LinkState lS)
        {
            return lS.ToString();
        }
        #endregion

        /// <summary>
        /// Alternative reader that returns the name of the link state as a string instead of a
        /// boolean.
        /// </summary>
        public object Apply1(T t)
        {
            ILink link = t as ILink;
            if (link == null)
            {
                return null;
            }
            return LinkStateToObject(link.State);
        }
    }
}
