using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace torneTec.HostCoreServer.HwResourceManagement
{
	/// <summary>
	/// The ResourceManager are describing the matching of resources and requirements.
	/// </summary>
	[DebuggerDisplay("Number of free resources: {NumberOfFreeAtoms}")]
	public class ResourceManager : MarshalByRefObject
	{
		/// <summary>
		/// maps resource and requirement ids, needed for resource assignment
		/// </summary>
		Map<string, string> idMap;

		/// <summary>
		/// Stores the supply structure
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ResourceProvider provider;
		/// <summary>
		/// Stores the information about the channels
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICollection<ChannelType> channelTypes;
		/// <summary>
		/// Stores the described converterTypes
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICollection<BoardType> converterTypes;

		/// <summary>
		/// Create a new ResourceManager
		/// </summary>
		public ResourceManager()
        {
			idMap = new Map<string, string>();
			ChannelTypes = new List<ChannelType>();
			ResourceTypes = new List<BoardType>();
        }

		/// <summary>
		/// Get or set the supply structure
		/// </summary>
		public ResourceProvider Provider
        {
            get
			{
                return provider;
			}
            set
			{
				provider = value;
				FireNewProviderEvent();
			}
        }

		/// <summary>
		/// Get or set the channel types
		/// </summary>
		public ICollection<ChannelType> ChannelTypes
        {
			[DebuggerStepThrough]
			get
            {
				return channelTypes ;
            }
            set
            {
                // Null empties the current list instead of setting the field to null, so the
                // getter never returns null.
                if (value == null)
                {
					channelTypes.Clear();
					return;
                }
				// The given collection is copied, so later changes to it by the caller do not
				// reach this manager.
				channelTypes = new List<ChannelType>(value);
            }
        }

		/// <summary>
		/// Get or set the resource types
		/// </summary>
		public ICollection<BoardType> ResourceTypes
        {
			[DebuggerStepThrough]
			get
			{
				return converterTypes;
			}
			set
            {
                if (value == null)
                {
					converterTypes.Clear();
					return;
                }
				converterTypes = new List<BoardType>(value);
            }
        }

		/// <inheritdoc/>
		public override string ToString()
        {
            return base.ToString();
        }

		/// <summary>
		/// Remove all assignments of requirements onto resources.
		/// </summary>
		public void ClearMapping()
        {
			// The removals are collected before the map is cleared, because afterwards there is
			// nothing left to announce.
			var args = new MappingEventArgs();
			args.AnnounceModification(idMap, MappingDifference.Removed);
			idMap.Clear();
			OnAssignementsChanged(args);
		}

		/// <summary>
		/// Assign the resource to the requirement.
		/// </summary>
		/// <exception cref="ResourceManagementException">If resource is already occupied, or requirement uses resource already.</exception>
		/// <param name="resource">The specified resource.</param>
		/// <param name="demand">The specified requirement.</param>
		public void AssignResource(AtomicResource resource, AtomicResourceRequirement demand)
        {
			AssignResource(resource.Id, demand.Id);
        }

		/// <summary>
		/// Assign the resource to the requirement.
		/// </summary>
		/// <exception cref="ResourceManagementException">If resource is already occupied, or requirement uses resource already.</exception>
		/// <param name="resourceId">The specified resource.</param>
		/// <param name="requirementId">The specified requirement.</param>
		public void AssignResource(string resourceId, string requirementId)
		{
			if (string.IsNullOrEmpty(resourceId))
			{
				throw new ResourceManagementException("Resource-Id must be a non-empty string");  
			}
			if (string.IsNullOrEmpty(requirementId))
			{
				throw new ResourceManagementException("Requirement-Id must be a non-empty string");
			}

			// Both sides must be unique: one resource serves at most one requirement and one
			// requirement uses at most one resource.
			if (idMap.ContainsLeft(resourceId))
			{
				throw new ResourceManagementException("Resource is already occupied by " + idMap.GetRight(resourceId));
			}
			if (idMap.ContainsRight(requirementId))
			{
				throw new ResourceManagementException("Requirement already uses resource " + idMap.GetLeft(requirementId));
			}

			// The event is raised only after the map holds the new link, so handlers see the
			// updated state.
			idMap.Add(resourceId, requirementId);

			OnAssigned(resourceId, requirementId);
		}

		/// <summary>
		/// Releases the mapping link of the given resource, if there is any one.
		/// </summary>
		/// <param name="resource">The given resource. Null values will be ignored.</param>
		public void ReleaseResource(AtomicResource resource)
        {
			if (resource == null)
			{
				return ;
			}
			var requirementId = GetMappedRequirementId(resource);
			if (string.IsNullOrEmpty(requirementId))
			{
				return;
			}
			idMap.RemoveLeft(resource.Id);

			OnReleased(resource.Id, requirementId);
        }

		/// <summary>
		/// Releases the mapping link of the given requirement, if there is any one.
		/// </summary>
		/// <param name="user">The given requirement. Null values will be ignored.</param>
		public void ReleaseResource(AtomicResourceRequirement user)
        {
			if (user == null)
			{
				return;
			}
			var resourceId = GetMappedResourceId(user);
			if (string.IsNullOrEmpty(resourceId))
			{
				return;
			}
			// The map is keyed by resource id on the left, so removal always goes through the
			// resource side.
			idMap.RemoveLeft(resourceId);

			OnReleased(resourceId, user.Id);
        }

		/// <summary>
		/// Release the mapping links of multiple resources, which are occupied.
		/// </summary>
		/// <param name="resources">The resources which links should be released.</param>
		/// <exception cref="ArgumentNullException">If resources is null.</exception>
		public void ReleaseResources(IEnumerable<AtomicResource> resources)
		{
			if (resources == null)
			{
				throw new ArgumentNullException("resources");  
			}
			var args = new MappingEventArgs();
			foreach (var atom in resources)
            {
				if (atom == null)
				{
					continue;
				}
				var requirementId = GetMappedRequirementId(atom.Id);
				if (string.IsNullOrEmpty(requirementId))
				{
					continue;
				}
				// Each released link is announced in one combined event after the loop, instead of
				// one event per resource.
				args.AnnounceModification(atom.Id, requirementId, MappingDifference.Removed);
				idMap.RemoveLeft(atom.Id);
            }
			OnAssignementsChanged(args);
		}

		/// <summary>
		/// Release the mapping links of multiple requirements, which are occupied.
		/// </summary>
		/// <param name="users">The requirements which links should be released.</param>
		/// <exception cref="ArgumentNullException">If users is null.</exception>
		public void ReleaseResources(IEnumerable<AtomicResourceRequirement> users)
		{
			if (users == null)
			{
				throw new ArgumentNullException("users");
			}
			var args = new MappingEventArgs();
			foreach (var atomicRR in users)
            {
				if (atomicRR == null)
				{
					continue;
				}
				var resourceId = GetMappedResourceId(atomicRR);
				if (string.IsNullOrEmpty(resourceId))
				{
					continue;
				}
				args.AnnounceModification(resourceId, atomicRR.Id, MappingDifference.Removed);
				idMap.RemoveLeft(resourceId);
			}
			OnAssignementsChanged(args);
		}

		/// <summary>
		/// Releases the mapping link of the given resource or requirement. 
		/// </summary>
		/// <param name="id">The resource or requirement Id.</param>
		public void ReleaseById(string id)
		{
			// An id present on neither side leaves both values null and the method returns without
			// an event.
			string resourceId = null;
			string requirementId = null;
			if (idMap.ContainsLeft(id))
			{
				resourceId = id;
				requirementId = GetMappedRequirementId(resourceId);
			}
			else if (idMap.ContainsRight(id))
			{
				requirementId = id;
				resourceId = GetMappedResourceId(requirementId);
			}
			if (string.IsNullOrEmpty(resourceId))
			{
				return;
			}
			if (string.IsNullOrEmpty(requirementId))
			{
				return;
			}
			idMap.RemoveLeft(resourceId);
			OnReleased(resourceId, requirementId);
		}

		/// <summary>
		/// Assigns the demand by the first suitable resource found.
		/// </summary>
		/// <param name="demand">The mandatory requirement</param>
		/// <returns>True if an assignment was possible and applied.</returns>
		public bool AssignToFirstAvailable(AtomicResourceRequirement demand)
        {
			// The cast relies on GetAvailableResources returning a List; any other ICollection
			// would give null here.
			var freeResources = GetAvailableResources(demand) as IList<AtomicResource>;
            if (freeResources.Count == 0)
            {
				return false;
            }
			ReleaseResource(demand);
			AssignResource(freeResources[0], demand);
			return true;
		}

		/// <summary>
		/// Event, which is fired if supply structure is replaced
		/// </summary>
		public event EventHandler NewProvider;

		private void FireNewProviderEvent()
		{
			if (NewProvider != null)
			{
				NewProvider(this, new EventArgs());
			}
		}

		private void OnReleased(string resourceId, string requirementId)
		{
			var args = new MappingEventArgs();
			args.AnnounceModification(resourceId, requirementId, MappingDifference.Removed);
			OnAssignementsChanged(args);
		}

		private void OnAssigned(string resourceId, string requirementId)
		{
			var args = new MappingEventArgs();
			args.AnnounceModification(resourceId, requirementId, MappingDifference.Added);
			OnAssignementsChanged(args);
		}

		private void OnAssignementsChanged(MappingEventArgs args)
        {
            if (MappingChanged == null)
            {
				return;
            }
			// No event is raised when a bulk release or proxy apply found nothing to change.
			if (args.AddedAssignments.Count > 0 || args.RemovedAssignments.Count > 0)
			{
				MappingChanged(this, args);
			}
		}

		/// <summary>
		/// Event indicating mapping changes: new or released assignments.
		/// </summary>
		public event EventHandler<MappingEventArgs> MappingChanged;

		/// <summary>
		/// Gets the channel type object by its name
		/// </summary>
		/// <param name="name">Name of the requested type</param>
		/// <returns>ChannelType object with the given name</returns>
		public ChannelType GetChannelType(string name)
		{
			foreach (var type in ChannelTypes)
			{
				if (type.Name == name)
				{
					return type;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the converter type by its id
		/// </summary>
		/// <param name="id">The id of the converter type</param>
		/// <returns>ConverterType object with this id</returns>
		public BoardType GetBoardType(string id)
		{
			foreach (var type in ResourceTypes)
			{
				if (type.Id == id)
				{
					return type;
				}
			}
			return null;
		}

		/// <summary>
		/// check if an AtomicResource is already mapped
		/// </summary>
		/// <param name="resource">The AtomicResource to check</param>
		/// <returns>true if not mapped, false if mapped</returns>
		public bool IsResourceFree(AtomicResource resource)
        {
			return GetMappedRequirementId(resource) == null;
        }

		/// <summary>
		/// Check the mapping constraints.
		/// </summary>
		/// <param name="supply">Proposed resource for the requirement.</param>
		/// <param name="demand">The requirement</param>
		/// <returns>The matching result of all mapping constraints.</returns>
		public bool CheckMappingConstraints(AtomicResource supply, AtomicResourceRequirement demand)
        {
			if (supply == null)
			{
				throw new ArgumentNullException("supply");
			}
			if (demand == null)
			{
				throw new ArgumentNullException("demand");
			}

			// Work on a copy so the trial assignment below leaves the real mapping unchanged; both
			// ids are released first so AssignResource cannot throw for an existing link of either
			// side.
			var proxy = CreateProxy() ;

			// ReleaseById accepts either a resource or a requirement id, so this drops whatever
			// the resource was linked to.
			proxy.ReleaseById(supply.Id);
			proxy.ReleaseById(demand.Id);

			proxy.AssignResource(supply, demand);

			return demand.AreConstraintsRespected(proxy);
        }

		/// <summary>
		/// Gets the available resource by the demand.
		/// </summary>
		/// <param name="demand">The demand.</param>
		/// <returns></returns>
		public ICollection<AtomicResource> GetAvailableResources(AtomicResourceRequirement demand)
        {
			return GetAvailableResources(demand, Provider) ;
        }

		/// <summary>
		/// Gets the available resource by the demand based on a sub provider.
		/// </summary>
		/// <param name="demand">The demand.</param>
		/// <param name="subProviderId">The sub provider id.</param>
		/// <returns></returns>
		public ICollection<AtomicResource> GetAvailableResources(AtomicResourceRequirement demand, string subProviderId)
        {
			if (provider == null)
			{
				return new List<AtomicResource>();
			}
			var foundSubSupply = provider.FindSubunit(subProviderId, true);
			return GetAvailableResources(demand, foundSubSupply);
        }

		/// <summary>
		/// Gets the available resources.
		/// </summary>
		/// <param name="demand">The demand specifies the matching resources.</param>
		/// <param name="candidates">The resources which could be used.</param>
		/// <returns>List of free resources, where to the demand matches.</returns>
		public ICollection<AtomicResource> GetAvailableResources(AtomicResourceRequirement demand, IEnumerable<AtomicResource> candidates)
        {
			var result = new List<AtomicResource>();

			if (candidates == null)
            {
				return result;
            }

			// The demand's own link is removed on the copy so its currently assigned resource can
			// still be reported as available.
			var proxy = CreateProxy();

			proxy.ReleaseResource(demand);

			foreach (var candidate in candidates)
			{
				if (proxy.IsResourceAvailable(candidate, demand))
				{
					result.Add(candidate);
				}
			}
			return result;
        }

		/// <summary>
		/// Checks weather a demand can be assigned on the given resource.
		/// </summary>
		/// <param name="resource">The resource.</param>
		/// <param name="demand">The demand.</param>
		/// <returns></returns>
		public bool IsResourceAvailable(AtomicResource resource, AtomicResourceRequirement demand)
        {
			if (!IsResourceFree(resource))
			{
				return false;
			}

			if (!IsMatching(resource, demand))
			{
				return false;
			}

			if (!CheckMappingConstraints(resource, demand))
			{
				return false;
			}

			return true;
        }

		/// <summary>
		/// Gets the available resource by the demand based on a sub provider.
		/// </summary>
		/// <param name="demand">The demand.</param>
		/// <param name="subProviderBranch">The sub provider branch.</param>
		/// <returns></returns>
		internal ICollection<AtomicResource> GetAvailableResources(AtomicResourceRequirement demand, ResourceProvider subProviderBranch)
		{
			var result = new List<AtomicResource>();
			if (subProviderBranch == null)
			{
				return result;
			}
			var scanPath = GetAllMatchingResources(demand, subProviderBranch.DeepAtomicResources);

			// The demand is unlinked on the copy so its current resource does not block the trial
			// assignments; each candidate is assigned, checked against the parent group's
			// constraints and released again, leaving the copy unchanged for the next candidate.
			var proxy = CreateProxy();

			proxy.ReleaseResource(demand);

			foreach (var item in scanPath)
			{
				// A resource already used by another requirement is skipped; AssignResource would
				// throw for it.
				if (proxy.idMap.ContainsLeft(item.Id))
				{
					continue;
				}
				proxy.AssignResource(item, demand);
				if (demand.Parent.AreConstraintsRespected(proxy))
                {
					result.Add(item);
				}
				proxy.ReleaseResource(item);
			}
			return result;
        }

		/// <summary>
		/// Gets the all matching resources.
		/// </summary>
		/// <param name="demand">The demand.</param>
		/// <param name="candidates">The resources which should be scanned.</param>
		/// <returns></returns>
		public ICollection<AtomicResource> GetAllMatchingResources(AtomicResourceRequirement demand, IEnumerable<AtomicResource> candidates)
        {
			var result = new List<AtomicResource>();
			if (candidates == null)
			{
				return result;
			}
			foreach (var atomicSR in candidates)
			{
				if (IsMatching(atomicSR, demand))
				{
					result.Add(atomicSR);
				}
			}
			return result;
        }

		/// <summary>
		/// Gets the suitable converter types.
		/// </summary>
		/// <param name="channelType">Channel type of the requested terminals.</param>
		/// <param name="numberOfChannels">Number of the requested terminals</param>
		/// <param name="allowMultipleGroups">Allow the multiple usage of groups</param>
		/// <returns>Collection of suitable converter types</returns>
		public ICollection<BoardType> GetSuitableBoardTypes(ChannelType channelType, int numberOfChannels, bool allowMultipleGroups)
		{
			var result = new List<BoardType>();
			foreach (var converterType in ResourceTypes)
			{
				// A board type qualifies when its capacity equals or exceeds the request; for
				// example a capacity of 8 accepts a request for 8 channels but not for 9.
				if (converterType.GetCapacity(channelType, allowMultipleGroups) >= numberOfChannels)
				{
					result.Add(converterType);
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the state of the mapping related to a requirement specified by <paramref name="demand"/>.
		/// </summary>
		/// <param name="demand">The requirement</param>
		/// <returns>MappingState details the matching of demand and supply.</returns>
		public MappingState GetMappingState(AtomicResourceRequirement demand)
		{
			// Order matters: an unlinked requirement is NotAssigned even without a provider; a
			// link whose resource id is not found in the provider is MissingResource.
			if (!idMap.ContainsRight(demand.Id))
			{
				return MappingState.NotAssigned;
			}

			if (provider == null)
			{
				return MappingState.MissingResource;
			}
			var resourceId = idMap.GetLeft(demand.Id);
			var resource = provider.FindAtomic(resourceId, true);
			if (resource == null)
			{
				return MappingState.MissingResource;
			}
			// Constraints are checked against this live mapping, not a copy, since the link
			// already exists.
			if (IsMatching(resource, demand) && demand.AreConstraintsRespected(this))
			{
				return MappingState.Ok;
			}
			else
			{
				return MappingState.Conflict;
			}
		}

		/// <summary>
		/// Gets the mapped resource of the AtomicResourceRequirement. If the requirement is not used, null is returned.
		/// </summary>
		/// <param name="demand">The AtomicResourceRequirement</param>
		/// <returns>The mapped resource or null.</returns>
		public AtomicResource GetMappedResource(AtomicResourceRequirement demand)
		{
			var resourceId = GetMappedResourceId(demand);
			// Null for an unlinked requirement or a missing provider; a resource id no longer
			// found in the provider also yields null.
			if (resourceId == null)
			{
				return null;
			}
			if (provider == null)
			{
				return null;
			}
			return provider.FindAtomic(resourceId, true);
		}

		/// <summary>
		/// Gets the return requirement id of the AtomicResource. If the resource is not used, null is returned.
		/// </summary>
		/// <param name="resource">The AtomicResource</param>
		/// <returns>The Identifier of the requirement; or null</returns>
		public string GetMappedRequirementId(AtomicResource resource)
		{
			if (resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			return GetMappedRequirementId(resource.Id);
		}

		/// <summary>
		/// Gets the return requirement id of the resource (id). If the identified resource is not used, null is returned.
		/// </summary>
		/// <param name="resourceId">The mapped AtomicResource identifier.</param>
		/// <returns>The Identifier of the requirement; or null.</returns>
		public string GetMappedRequirementId(string resourceId)
		{
			// An empty id throws too, so callers must filter empty ids before asking.
			if (string.IsNullOrEmpty(resourceId))
			{
				throw new ArgumentNullException("resourceId");
			}
			return idMap.GetRight(resourceId);
		}

		/// <summary>
		/// Get the ids of all mapped AtomicResourceRequirements.
		/// </summary>
		/// <returns>The ids of all mapped requirements.</returns>
		public ICollection<string> GetMappedRequirementIds()
		{
			return idMap.RightKeys;
		}

		/// <summary>
		/// Gets the mapped resource id of the AtomicResourceRequirement. If the requirement is not used, null is returned.
		/// </summary>
		/// <param name="requirement">The AtomicResourceRequirement</param>
		/// <returns>The Identifier of the resource; or null</returns>
		public string GetMappedResourceId(AtomicResourceRequirement requirement)
		{
			if (requirement == null)
			{
				throw new ArgumentNullException("requirement");
			}
			return GetMappedResourceId(requirement.Id);
		}

		/// <summary>
		/// Gets the mapped resource id of the requirement (id). If the identified requirement is not used, null is returned.
		/// </summary>
		/// <param name="requirementId">The mapped AtomicResourceRequirement identifier.</param>
		/// <returns>The Identifier of the resource; or null.</returns>
		public string GetMappedResourceId(string requirementId)
		{
			if (string.IsNullOrEmpty(requirementId))
			{
				throw new ArgumentNullException("requirementId");
			}
			return idMap.GetLeft(requirementId);
		}

		/// <summary>
		/// Get the ids of all mapped AtomicResources.
		/// </summary>
		/// <returns>The ids of all mapped resources.</returns>
		public ICollection<string> GetMappedResourceIds()
        {
			return idMap.LeftKeys;
        }

		/// <summary>
		/// Calculates the number of free (not in use) atomic resources.
		/// </summary>
		/// <returns>The number of free AtomicResources.</returns>
		public int NumberOfFreeAtoms
        {
            get
            {
				if (provider == null)
				{
					return 0;
				}
				var counter = 0;
				// Counts every atom in the whole provider tree, including nested sub units.
				foreach (var atom in provider.DeepAtomicResources)
                {
					if (!idMap.ContainsLeft(atom.Id))
					{
						counter++;
					}
                }
				return counter;
            }
        }

		#region static methods

		/// <summary>
		/// Checks weather the supply offers the demanded properties.
		/// </summary>
		/// <param name="supply"></param>
		/// <param name="demand"></param>
		/// <returns></returns>
		public static bool IsMatching(AtomicResource supply, AtomicResourceRequirement demand)
		{

			// The resource's own properties come first, then those of its parent board; a demanded
			// name found in both is judged by the later one, because DoMatching keeps the last
			// match.
			var supplyList = new List<INamedValue>();
			foreach (var item in supply.Properties)
			{
				supplyList.Add(item);
			}
			foreach (var item in supply.Parent.Properties)
			{
				supplyList.Add(item);
			}
			return IsMatching(supplyList, demand.RequiredProperties);
		}

		/// <summary>
		/// Checks weather the supply offers the demanded properties.
		/// </summary>
		/// <param name="supply"></param>
		/// <param name="demand"></param>
		/// <returns></returns>
		public static bool IsMatching(ICollection<INamedValue> supply, ICollection<RequiredProperty> demand)
        {
			var matchingResults = DoMatching(supply, demand);

            foreach (var result in matchingResults)
            {
                if (!result.isSatisfied)
                {
					return false;
                }
            }
			return true;
        }

		/// <summary>
		/// Checks weather the supply offers the demanded properties.
		/// </summary>
		/// <param name="supply"></param>
		/// <param name="demand"></param>
		/// <returns></returns>
		public static ICollection<MatchingResult> DoMatching(ICollection<INamedValue> supply, ICollection<RequiredProperty> demand)
        {
			var result = new List<MatchingResult>();

			foreach (var demandItem in demand)
            {
				var mr = new MatchingResult();
				mr.demand = demandItem;
				mr.supply = null;
				mr.isSatisfied = false;

				// The loop does not stop on the first name match, so the last supply item with the
				// demanded name decides isSatisfied.
				foreach (var supplyItem in supply)
				{
					if (supplyItem.Name != demandItem.Name)
					{
						continue;
					}
					mr.supply = supplyItem;
					mr.isSatisfied = IsMatching(supplyItem, demandItem);
				}

				// A demand without any supply of that name stays unsatisfied with a null supply;
				// an empty demand list matches any resource.
				result.Add(mr);
            }
			return result;
        }

		/// <summary>
		/// Checks weather the supply offers the demanded properties.
		/// </summary>
		/// <param name="supply"></param>
		/// <param name="demand"></param>
		/// <returns></returns>
		internal static bool IsMatching(INamedValue supply, RequiredProperty demand)
		{
			// the names have to match
			if (supply.Name != demand.Name)
			{
				return false;
			}
			// check if supply value meets demand value, using a predefined filter
			return demand.AcceptValue(supply.Value);
		}

		#endregion

		#region serialization and proxy support
		/// <summary>
		/// Create proxy instance, override the auto generated proxy.
		/// </summary>
		/// <returns></returns>
		public ResourceManager CreateProxy ()
        {
			// The copy shares the channel types, board types and provider with this instance but
			// gets its own copy of the id map, so trial assignments on it never touch the real
			// mapping and raise no events here, because the copy has no subscribers.
			return new ResourceManager
			{
				channelTypes = channelTypes,
				converterTypes = converterTypes,
				provider = provider,
				idMap = new Map<string, string>(idMap),
			};
		}

		/// <summary>
		/// Applies the requirement-resource mapping links from the proxy, solves the current mapping.
		/// </summary>
		/// <param name="proxy">The proxy, where requirements should be mapped onto resources.</param>
		public void ApplyProxyChanges(ResourceManager proxy)
		{
			// Differences are computed before the map is replaced: a resource whose requirement
			// changed is reported as one removal plus one addition, and resources only in the
			// proxy as additions.
			var args = new MappingEventArgs();
			foreach (var resourceId in idMap.LeftKeys)
			{
				var requirementId = idMap.GetRight(resourceId);
				if (!proxy.idMap.ContainsLeft(resourceId))
				{
					args.AnnounceModification(resourceId, requirementId, MappingDifference.Removed);
				}
				else
				{
					if (proxy.idMap.GetRight(resourceId) != requirementId)
					{
						args.AnnounceModification(resourceId, requirementId, MappingDifference.Removed);
						args.AnnounceModification(resourceId, proxy.idMap.GetRight(resourceId), MappingDifference.Added);
					}
				}
			}
			foreach (var resourceId in proxy.idMap.LeftKeys)
			{
				if (!idMap.ContainsLeft(resourceId))
				{
					args.AnnounceModification(resourceId, proxy.idMap.GetRight(resourceId), MappingDifference.Added);
				}
			}
			// A copy is taken so later changes on the proxy do not alter this mapping.
			idMap = new Map<string, string>(proxy.idMap);
			OnAssignementsChanged(args);
		}

		/// <summary>
		/// Saves the assignments to the node.
		/// </summary>
		/// <param name="node">The node, where the assignments are saved</param>
		public void SaveMapping(ICoreSerializeNode node)
		{
			foreach (var resourceId in idMap.LeftKeys)
			{
				var requirementId = idMap.GetRight(resourceId);

				// One "Assignment" child per link, holding "ResourceId" and "RequirementId";
				// LoadMapping reads these element names back.
				var mapNode = node.Nodes.Create("Assignment");
				mapNode.Elements.Create("ResourceId").Value = resourceId;
				mapNode.Elements.Create("RequirementId").Value = requirementId;
			}
		}

		/// <summary>
		/// Loads the assignments from the node.
		/// </summary>
		/// <param name="node">The node with the resource mapping</param>
		public void LoadMapping(ICoreSerializeNode node)
		{
			// Existing links are dropped without a MappingChanged event; a node with a duplicate
			// resource or requirement id is handled by the map's Add.
			idMap.Clear();
			foreach (var mapNode in node.Nodes)
			{
				var resourceId = mapNode.Elements.Item("ResourceId").Value as string;
				var requirementId = mapNode.Elements.Item("RequirementId").Value as string;
				idMap.Add(resourceId, requirementId);
			}
		}
		#endregion
	}

}
