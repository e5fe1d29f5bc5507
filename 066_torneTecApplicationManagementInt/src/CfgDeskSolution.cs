using System.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;

namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// CfgDeskSolution is main type to work with in CfgDeskSolution framework.
    /// It has to be combined with exactly one implementation that
    /// provides behavior. This is done internally wiring
    /// this type (which is independent from a concrete calculation)
    /// with a "creation functor" that calls the constructor
    /// of a concrete calculation.
    /// As most applications will only use one implementation,
    /// a static CreationFunctor member is used.
    /// This should be set at program initialization time
    /// and may not be changed later.
    /// Changing it later is theoretically possible, but
    /// it will effectively ruin any type safety provided by
    /// <see cref="torneTec.ApplicationManagement.Interfaces.IObjectBase"/>.
    /// </summary>
    public class CfgDeskSolution :
        Common.Foundation.BasicDataStructures.Misc.DisposableBase
        , IObjectBase
    {
        /// <summary>
        /// One factory shared by every solution in the process, so all created instances come from
        /// the same implementation.
        /// </summary>
        private static Functor<object, CfgDeskSolution>
            s_CfgDeskSolutionCreationFunctor;

        /// <summary>
        /// Gets or sets the CreationFunctor. Generally speaking, this
        /// should only be used in a static way, because this is effectively
        /// just an RTTI mechanism that would make it a pure chaos
        /// trying to have different applications tost/fromed
        /// as it is done in <see cref="ConversionAspect"/>.
        /// </summary>
        public static Functor<object, CfgDeskSolution>
            CfgDeskSolutionCreationFunctor
        {
            get
            {
                return s_CfgDeskSolutionCreationFunctor;
            }
            set
            {
                // No guard against reassignment; objects converted under one factory would no
                // longer match instances created after the swap.
                s_CfgDeskSolutionCreationFunctor = value;
            }
        }

        /// <summary>
        /// Handy helper to create an Application.
        /// </summary>
        /// <param name="obj">The creator.</param>
        /// <returns>The new instance.</returns>
        public static CfgDeskSolution Create(
            object obj)
        {
            // Throws NullReferenceException if no factory was set before the first call.
            return CfgDeskSolutionCreationFunctor(obj);
        }

        /// <summary>
        /// Change the Application of the underlying aspect, if any.
        /// </summary>
        /// <param name="aB">The aspect, if null the function
        /// does nothing.</param>
        private void SetApplicationForAspect(AspectBase aB)
        {
            // Null is allowed so an aspect slot can be cleared without touching the old aspect's
            // back-reference.
            if (aB != null)
            {
                aB.SetApplication(this);
            }
        }

        private TransactionAspect m_TransactionAspect;
        /// <summary>
        /// Provides the current instance of
        /// <see cref="TransactionAspect"/>.
        /// </summary>
        public TransactionAspect TransactionAspect
        {
            get
            {
                return m_TransactionAspect;
            }
            set
            {
                // The field is stored before the back-link is set, so the aspect already finds
                // itself attached when its solution is read.
                m_TransactionAspect = value;
                SetApplicationForAspect(m_TransactionAspect);
            }
        }

        private DataAccessAspect m_DataAccessAspect;
        /// <summary>
        /// Provides the current instance of
        /// <see cref="DataAccessAspect"/>.
        /// </summary>
        public DataAccessAspect DataAccessAspect
        {
            get
            {
                return m_DataAccessAspect;
            }
            set
            {
                // Same ordering as the other aspect setters: store first, then point the aspect
                // back at this solution.
                m_DataAccessAspect = value;
                SetApplicationForAspect(m_DataAccessAspect);
            }
        }

        private ConversionAspect m_ConversionAspect;
        /// <summary>
        /// Provides the current instance of
        /// <see cref="ConversionAspect"/>.
        /// </summary>
        public ConversionAspect ConversionAspect
        {
            get
            {
                return m_ConversionAspect;
            }
            set
            {
                // The replaced aspect keeps its reference to this solution; only the new one is
                // rebound.
                m_ConversionAspect = value;
                SetApplicationForAspect(m_ConversionAspect);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CfgDeskSolution()
        {
        }
    }
}
