using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using System;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    /// <summary>
    /// Provides the integer <see cref="torneTec.HostCoreServer.IWorkingElement.Id"/> for each <see cref="torneTec.HostCoreServer.IWorkingElement"/> or all exposed objects with an Id-Property like <see cref="torneTec.HostCoreServer.HwResourceManagement.AtomicResource"/>.
    /// </summary>
    /// <typeparam name="T">Type of object on which the functor works. The object should have Id-Property or be a <see cref="IWorkingElement"/>, otherwise null will be returned</typeparam>
    public class IdFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {

        /// <summary>
        /// Constructor, every functor must implement this,
        /// </summary>
        /// <param name="sP">Simple property on which the functor works.</param>
        public IdFunctor(SimpleProperty<T, object> sP)
            : base(sP)
        {

        }

        /// <summary>
        /// Provides the integer <see cref="torneTec.HostCoreServer.IWorkingElement.Id"/> for each <see cref="torneTec.HostCoreServer.IWorkingElement"/> or all exposed objects with an Id-Property like <see cref="torneTec.HostCoreServer.HwResourceManagement.AtomicResource"/>.
        /// When the object has no Id-Property, null is returned.
        /// </summary>
        /// <param name="t">Object providing the Id.</param>
        /// <returns>Id of the obbject as an integer</returns>
        public object Apply(T t)
        {
            // Looked up by reflection on the runtime type, so any type with a public Id property
            // works; a null t throws NullReferenceException.
            System.Reflection.PropertyInfo idProperty = t.GetType().GetProperty("Id");
            if (idProperty != null)
            {
                // The value is returned boxed as it is, whatever type Id has.
                return idProperty.GetValue(t, null);
            }
            return null;
        }
    }
}
