/*
 * Reports as a read-only boolean whether a tree item, block or port is free of its resolve error.
 * Each element type is checked against its own state flags, and any other element yields an empty
 * string instead of a boolean. Writes are always refused and the value type is unchangeable.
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
	public class UnresolvedFunctor<T> : FunctorBase<T>, IFunctor<T, object> {
		public UnresolvedFunctor(SimpleProperty<T, object> sP) : base(sP) { }

		public object Apply(T t) {
			Expose(t);

			torneTec.HostCoreServer.SystemConfiguration.ITreeItem ti = t as torneTec.HostCoreServer.SystemConfiguration.ITreeItem;
			if(ti != null) {
				// The result is true unless every bit of StdResolveError is present in State; e.g.
				// a State holding StdResolveError plus other flags gives false.
				return (ti.State & torneTec.HostCoreServer.SystemConfiguration.ItemState.StdResolveError) != torneTec.HostCoreServer.SystemConfiguration.ItemState.StdResolveError;
			}

			torneTec.HostCoreServer.SystemConfiguration.IBlock b = t as torneTec.HostCoreServer.SystemConfiguration.IBlock;
			if(b != null) {
				// Same test for blocks, using BlockState and ResolveError.
				return (b.BlockState & torneTec.HostCoreServer.SystemConfiguration.BlockState.ResolveError) != torneTec.HostCoreServer.SystemConfiguration.BlockState.ResolveError;
			}


			torneTec.HostCoreServer.SystemConfiguration.IPort p = t as torneTec.HostCoreServer.SystemConfiguration.IPort;
			if(p != null) {
				// A port counts as resolved when not all ErrorMask bits are set.
				return ((p.PortState & torneTec.HostCoreServer.SystemConfiguration.PortState.ErrorMask) != torneTec.HostCoreServer.SystemConfiguration.PortState.ErrorMask);
			}



			// Non-matching elements get an empty string, not null or false.
			return "";
		}

		/// <summary>
		/// Always refuses, matching CanSetValue and the unchangeable value type.
		/// </summary>
		public bool SetValue(Pair<T, object> p) {
			return false;
		}

		public bool CanSetValue(T t, object v) {
			return false;
		}

		public IType ValueType(T t) {
			return ITypeServicePoint.unchangeableType;
		}
	}
}
