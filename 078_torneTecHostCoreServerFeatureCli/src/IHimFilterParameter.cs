using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Part of a filter that is used by the HIM.
    /// </summary>
    public interface IHimFilterParameter : IEquatable<IHimFilterParameter>, IComparable<IHimFilterParameter>, ICloneable
    {
        /// <summary>
        /// Filter indicator which will be part of the search request. UniqueID is always a string.
        /// </summary>
        object FilterValue { get; }

        /// <summary>
        /// Filter criteria for the search.
        /// </summary>
        string FilterCriteria { get; }
    }
}
