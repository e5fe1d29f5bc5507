/*
 * Pairs a CfgDeskSolution with an IObjectBase so the pair can act as a key. Equality needs the
 * very same solution instance and then leaves the object comparison to that solution's
 * DataAccessAspect. The hash code combines both parts in the same way. Both methods read
 * Solution.DataAccessAspect, so Solution and its aspect must be set first.
 */
using System;

namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// Simple construct to provide an object-PathExplorerApplication pair.
    /// </summary>
    public class QualifiedInstance
    {
        private CfgDeskSolution m_Solution;

        public CfgDeskSolution Solution
        {
            get
            {
                return m_Solution;
            }
            set
            {
                m_Solution = value;
            }
        }

        private IObjectBase m_ObjectBase;

        public IObjectBase ObjectBase
        {
            get
            {
                return m_ObjectBase;
            }
            set
            {
                m_ObjectBase = value;
            }
        }


        /// <summary>
        /// Overridden, calls aspect to compare, if PED and object equal.
        /// </summary>
        /// <param name="obj">Other.</param>
        /// <returns>Answer.</returns>
        public override bool Equals(object obj)
        {
            QualifiedInstance tT = obj as QualifiedInstance;
            if (tT == null)
                return false;

            // Solutions are compared by reference, so pairs from different solution instances
            // never compare equal.
            if (!object.ReferenceEquals(tT.Solution, Solution))
                return false;

            return Solution.DataAccessAspect.Equals(
                tT.ObjectBase, ObjectBase);
        }

        /// <summary>
        /// Provides specific hashcode.
        /// </summary>
        public override int GetHashCode()
        {
            // Scale the solution hash before adding the object hash. For example, 3 and 5 give 3 *
            // 11 + 5 = 38.
            int r = Solution.GetHashCode() * 11;
            DataAccessAspect aA = Solution.DataAccessAspect;
            r = r + aA.GetHashCode(ObjectBase);
            return r;
        }
    }
}
