using System;
using System.Collections.Generic;

using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.SystemConfiguration;


namespace torneTec.HostCoreServer
{
	/// <summary>
	/// Core specific implementation of the <see cref="torneTec.HostCoreServer.SystemConfiguration.IDataTransferManager"/> interface.
	/// </summary>
	class DataTransferManager : IDataTransferManager
	{
		/// <summary>
		/// Components are asked in this list order for transfer types and transfers.
		/// </summary>
		private readonly List<ICoreSystemConfigurationComponent> components = new List<ICoreSystemConfigurationComponent>();
		private readonly ISystemConfiguration systemConfig;

		internal DataTransferManager(ISystemConfiguration systemConfig)
		{
			this.systemConfig = systemConfig;

			// The order Device, Library, Functions, Model fixes the order in which components run
			// each data transfer.
			AddComponent(ComponentType.Device);
			AddComponent(ComponentType.Library);
			AddComponent(ComponentType.Functions);
			AddComponent(ComponentType.Model);
		}

		internal void AddComponent(ComponentType componentType)
		{
			// Components that are missing or do not implement ICoreSystemConfigurationComponent
			// are skipped silently.
			ICoreSystemConfigurationComponent comp = systemConfig.GetComponent(componentType) as ICoreSystemConfigurationComponent;
			if (comp != null)
			{
				components.Add(comp);
			}
		}

		#region IDataTransferManager Members

		/// <summary>
		/// Returns all data transfer types which are provided by <paramref name="sources"/> to <paramref name="target"/>.
		/// </summary>
		/// <param name="sources">The list of source data providers.</param>
		/// <param name="target">A data consumer.</param>
		/// <returns>A list of <see cref="IDataTransferType"/> objects.</returns>
		public IEnumerable<IDataTransferType> GetProvidedTransferTypes(IEnumerable<ISignalChainElement> sources, ISignalChainElement target)
		{
			// The dictionary serves as a set, so a transfer type offered by several components
			// appears once.
			Dictionary<IDataTransferType, bool> set = new Dictionary<IDataTransferType, bool>();

			foreach (ICoreSystemConfigurationComponent comp in components)
			{
				// Each component gets its own copy of the sources, so it cannot alter the caller's
				// sequence or a list shared with another component.
				foreach (IDataTransferType type in comp.GetProvidedTransferTypes(new List<ISignalChainElement>(sources), target))
				{
					set[type] = true;
				}
			}

			return set.Keys;
		}

		/// <summary>
		/// Executes the transfer of <paramref name="transferType"/> for the link to each target using sources from <paramref name="sourcesFunctor"/>.
		/// </summary>
		/// <param name="sourcesFunctor">A functor which takes a target and returns all linked sources.</param>
		/// <param name="targets">A list of targets.</param>
		/// <param name="transferType">The transfer type to use.</param>
		public void ExecuteTransfer(Functor<ISignalChainElement, IEnumerable<ISignalChainElement>> sourcesFunctor,
			IEnumerable<ISignalChainElement> targets,
			IDataTransferType transferType)
		{
			Dictionary<ISignalChainElement, List<ISignalChainElement>> sourceTargetMap = new Dictionary<ISignalChainElement, List<ISignalChainElement>>();
			switch (transferType.Action)
			{
				// Inward: the links are inverted so that each source maps to every target linked
				// to it. Example: targets T1 and T2 both fed by S give S to [T1, T2].
				case DataTransferAction.InwardDataTransfer:
					foreach (ISignalChainElement target in targets)
					{
						// The sources are copied first, so the functor's result can change while
						// components run without breaking the enumeration.
						foreach (ISignalChainElement src in new List<ISignalChainElement>(sourcesFunctor.Invoke(target)))
						{
							List<ISignalChainElement> listOfTargets;
							if (!sourceTargetMap.TryGetValue(src, out listOfTargets))
							{
								listOfTargets = new List<ISignalChainElement>();
								sourceTargetMap.Add(src, listOfTargets);
							}
							listOfTargets.Add(target);
						}
					}
					break;
				case DataTransferAction.OutwardDataTransfer:
					foreach (ISignalChainElement target in targets)
					{
						// Outward: each target becomes the key with its own sources as the list; a
						// duplicate target throws on Add.
						sourceTargetMap.Add(target, new List<ISignalChainElement>(sourcesFunctor.Invoke(target)));
					}
					break;
			}

			// For any other action the map stays empty and nothing is transferred.
			foreach (ISignalChainElement source in sourceTargetMap.Keys)
			{
				foreach (ICoreSystemConfigurationComponent comp in components)
				{
					comp.ExecuteDataTransfer(sourceTargetMap[source], source, transferType);
				}
			}
		}

		#endregion
	}
}
