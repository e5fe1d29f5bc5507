/*
 * Exposes visibility as a property: a sub-block's Visible flag or a port's Enabled flag. Writes
 * are always refused, though sub-blocks report a bool value type. Registration hooks the system
 * configuration's BlockChanged event, and ElementChanged turns a change that lists modified ports
 * into a change event naming those ports.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;



using torneTec.ConfigurationDesk.HCSAccess.DataModelAccess;

using torneTec.Common.Foundation.FundamentalTypes;
using torneTec.Common.Foundation.BasicDataStructures;
using torneTec.Common.Foundation.BasicDataStructures.Misc;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Types;
using torneTec.Common.Foundation.BasicDataStructures.Containers;


using torneTec.HostCoreServer.Translation;
using torneTec.HostCoreServer.Translation.Translators;

using torneTec.HostCoreServer.Modeling;
using torneTec.HostCoreServer.DataModelComponentSpecific.TestEntity;
using torneTec.HostCoreServer.DataModelComponentSpecific.Validation;

using torneTec.HostCoreServer.DataModelComponentSpecific.HardwareManager;
using torneTec.HostCoreServer.HwResourceManagement;
using torneTec.HostCoreServer.DataModelActions;
using torneTec.HostCoreServer;

using torneTec.Common.Foundation.GUIDataStructures.Images;

using System.Windows.Forms;
using System.Drawing.Design;

using torneTec.ConfigurationDesk.HCSAccess.ChangeData;
namespace torneTec.ConfigurationDesk.HCSAccess.Property {
	public class VisibleFunctor<T>: FunctorBase<T>, IFunctor<T, object> {
		public VisibleFunctor(SimpleProperty<T, object> sP) : base(sP) { }
		public object Apply(T t) {
			Expose(t);

			// Sub-blocks are tested before ports; anything else yields null.
			torneTec.HostCoreServer.SystemConfiguration.ISubBlock sb = t as torneTec.HostCoreServer.SystemConfiguration.ISubBlock;
			if(sb != null) {
				return sb.Visible;
			}
			torneTec.HostCoreServer.SystemConfiguration.IPort p = t as torneTec.HostCoreServer.SystemConfiguration.IPort;

			if(p != null) {
				return p.Enabled;
			}

			return null;
		}

		/// <summary>
		/// Always returns false; the value type is read but not used to change anything.
		/// </summary>
		public bool SetValue(Pair<T, object> p) {
			T t = p.First;
			object value = p.Second;
			IType it = ValueType(t);

			return false;
		}

		public bool CanSetValue(T t, object v) {
			return false;
		}

		/// <summary>
		/// Only sub-blocks get a bool type; ports and all other elements get the unchangeable type.
		/// </summary>
		public IType ValueType(T t) {
			if(t as torneTec.HostCoreServer.SystemConfiguration.ISubBlock != null) {
				return torneTec.Common.Foundation.BasicDataStructureInterfaces.ITypeServicePoint.boolType;
			}

			return torneTec.Common.Foundation.BasicDataStructureInterfaces.ITypeServicePoint.unchangeableType;
		}


		public override void RegisterWithElementEvents(T t) {
			// The handler is attached to the shared configuration, not to t, so each call adds it
			// again regardless of which element is passed.
			DataModel.RelevantSingleSystemConfiguration.BlockChanged += ElementChanged;
		}

		public override void UnregisterWithElementEvents(T t) {
			DataModel.RelevantSingleSystemConfiguration.BlockChanged -= ElementChanged;
		}

		/// <summary>
		/// Ignores events that are not BlockChangedEventArgs or list no modified ports, so a change
		/// to sub-block visibility is not reported here unless ports also changed.
		/// </summary>
		public override void ElementChanged(object sender, EventArgs e) {
			torneTec.HostCoreServer.SystemConfiguration.BlockChangedEventArgs args = e as torneTec.HostCoreServer.SystemConfiguration.BlockChangedEventArgs;
			if(args == null) {
				return;
			}

			if(args.ModifiedPorts.Count > 0) {
				SimplePropertyChangedEventArgs<T, object> changedEA = new SimplePropertyChangedEventArgs<T, object>();
				ExtendedDictionaryBiDir<T, Boolean> changedItems = new torneTec.Common.Foundation.BasicDataStructures.Containers.ExtendedDictionaryBiDir<T, bool>();
				foreach(torneTec.HostCoreServer.SystemConfiguration.IPort port in args.ModifiedPorts) {
					// Each port is cast to T through object, which throws InvalidCastException if
					// T cannot hold an IPort; every listed port is marked true as changed.
					changedItems[(T)((object)port)] = true;
				}
				changedEA.SetChanged(changedItems);
				RaiseEvent(changedEA);
			}
		}

	}
}
