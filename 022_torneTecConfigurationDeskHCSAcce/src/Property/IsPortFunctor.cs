using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.Common.Foundation.BasicDataStructures.Property;
using torneTec.HostCoreServer.SystemConfiguration;
using System;

namespace torneTec.ConfigurationDesk.HCSAccess.Property
{
    /// <summary>
    /// Provides the information whether an object is a port or not.
    /// </summary>
    /// <typeparam name="T">Type of object on which the functor works. The object should be a/an <see cref="IPort"/> or <see cref="ISubBlock"/>, otherwise it returs false.</typeparam>
    public class IsPortFunctor<T> : FunctorBase<T>, IFunctor<T, object>
    {
        // Ignore the ports of the subblock(s) itself(themselves)
        private bool m_IgnoreOuterPorts;
        // Ignore inner ports of subblocks in the parent block
        private bool m_IgnoreInnerPorts;

        /// <summary>
        /// Constructor, every functor must implement this,
        /// </summary>
        /// <param name="sP">Simple property on which the functor works.</param>
        /// <param name="ignoreInner">Ignore inner ports of subblocks in the parent block</param>
        /// <param name="ignoreOuter">Ignore the ports of the subblock(s) itself(themselves)</param>
        public IsPortFunctor(SimpleProperty<T, object> sP, bool ignoreInner, bool ignoreOuter)
            : base(sP)
        {
            // Stored but not read by Apply, which returns the same result whatever these flags
            // are.
            m_IgnoreInnerPorts = ignoreInner;
            m_IgnoreOuterPorts = ignoreOuter;
        }

        /// <summary>
        /// Constructor, every functor must implement this,
        /// </summary>
        /// <param name="sP">Simple property on which the functor works.</param>
        public IsPortFunctor(SimpleProperty<T, object> sP)
            : this(sP, false, false)
        {

        }

        /// <summary>
        /// Provides the information whether an object is a port or not.
        /// </summary>
        /// <param name="t">Object providing the information whether or not it is a port.</param>
        /// <returns>True if object is a port, otherwise false</returns>
        public object Apply(T t)
        {
            // Only IPort counts; an ISubBlock gives false here.
            if (t is IPort)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Provides the information, which type of simple property the functor provides. 
        /// This allows to specify the object with correct cast in the return value.
        /// </summary>
        /// <param name="t">DataObject that contains the simple property. It is expected to be of type <typeparamref name="T"/> 
        /// but this is not verified</param>
        /// <returns> The type of the value of the property.</returns>
        public IType ValueType(T t)
        {
            // Always reports bool, whatever t is.
            return ITypeServicePoint.boolType;
        }
    }
}
