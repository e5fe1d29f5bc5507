/*
 * Reads and writes the Value of IConsistentValue and INamedValue elements as a property.
 * Consistent values are changed through a working value that must be committed, and a successful
 * commit raises a change event. Named values are assigned directly without raising one.
 * RegisterWithElementEvents hooks a consistent value's ActionEvent so changes made elsewhere also
 * raise the change event; UnregisterWithElementEvents detaches that handler.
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
	public class ValueFunctor<T> : FunctorBase<T>, IFunctor<T, object> {
		public ValueFunctor(SimpleProperty<T, object> sP) : base(sP) { }
		public object Apply(T t) {
			Expose(t);

			// IConsistentValue is tested first, so an element implementing both interfaces is read
			// through it.
			torneTec.HostCoreServer.IConsistentValue icv = t as torneTec.HostCoreServer.IConsistentValue;
			if(icv != null) {
				return icv.Value;
			}

			torneTec.HostCoreServer.HwResourceManagement.INamedValue inv = t as torneTec.HostCoreServer.HwResourceManagement.INamedValue;
			if(inv != null) {
				return inv.Value;
			}

			return null;
		}

		/// <summary>
		/// Returns false for other element types and whenever an exception is thrown.
		/// </summary>
		public bool SetValue(Pair<T, object> p) {
			T t = p.First;

			torneTec.HostCoreServer.IConsistentValue icv = t as torneTec.HostCoreServer.IConsistentValue;
			if(icv != null) {
				try {
					// The new value is set on a working copy and only reaches the element when
					// Commit returns true.
					torneTec.HostCoreServer.IWorkingValue iwv = icv.CreateWorkingValue();
					iwv.Value = p.Second;
					bool rslt = ((IWorkingElement)iwv).Commit();
					if(rslt == true) {
						// The event is raised only for a successful commit; a false commit returns
						// false without notifying.
						RaiseEvent(null);
					}
					return rslt;
				} catch {
					return false;
				}
			}

			torneTec.HostCoreServer.HwResourceManagement.INamedValue inv = t as torneTec.HostCoreServer.HwResourceManagement.INamedValue;
			if(inv != null) {
				try {
					// Named values are written directly and no event is raised.
					inv.Value = p.Second;
					return true;
				} catch {
					return false;
				}
			}


			return false;
		}

		public bool CanSetValue(T t, object v) {
			torneTec.HostCoreServer.IConsistentValue icv = t as torneTec.HostCoreServer.IConsistentValue;
			if(icv != null) {
				// Consistent values are editable only while not ReadOnly; named values are always
				// reported editable.
				return (icv.ReadOnly == false);
			}

			torneTec.HostCoreServer.HwResourceManagement.INamedValue inv = t as torneTec.HostCoreServer.HwResourceManagement.INamedValue;
			if(inv != null) {
				return true;
			}



			return false;
		}

		public IType ValueType(T t) {

			// Editable element types return null here, while others get the unchangeable type.
			if(t as torneTec.HostCoreServer.IConsistentValue != null) {
				return null;
			}

			if(t as torneTec.HostCoreServer.HwResourceManagement.INamedValue != null) {
				return null;
			}

			return ITypeServicePoint.unchangeableType;
		}

		/// <summary>
		/// Any ActionEvent from a registered consistent value raises a change event with null
		/// arguments.
		/// </summary>
		public void ConsistentValueEventHandler(object sender, torneTec.HostCoreServer.DataModelActions.ActionEventArgs e) {
			RaiseEvent(null);
		}

		public override void RegisterWithElementEvents(T t) {
			torneTec.HostCoreServer.IConsistentValue icv = t as torneTec.HostCoreServer.IConsistentValue;
			if(icv != null) {
				icv.ActionEvent += ConsistentValueEventHandler;
					// Working elements are also given the WorkingPropertyChange action target;
					// unregistering only removes the handler, not this target.
					if (icv is torneTec.HostCoreServer.WorkingElement) {
						(icv as torneTec.HostCoreServer.WorkingElement).AddActionTarget(torneTec.HostCoreServer.DataModelActions.ActionTarget.WorkingPropertyChange);
					}
			}
		}

		public override void UnregisterWithElementEvents(T t) {

			torneTec.HostCoreServer.IConsistentValue icv = t as torneTec.HostCoreServer.IConsistentValue;
			if(icv != null) {
				icv.ActionEvent -= ConsistentValueEventHandler;
			}
		}

	}
}
