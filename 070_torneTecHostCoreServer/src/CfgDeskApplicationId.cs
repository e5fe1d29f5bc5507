/*
 * Wraps an arbitrary application object as an identifier, where two identifiers are equal only
 * when they wrap the same instance. Equals and != both go through ==, and the hash code comes from
 * the wrapped object.
 */
using System;

namespace torneTec.HostCoreServer
{
    [Serializable]
    public sealed class CfgDeskApplicationId
    {
        private Object coreApplication;

        public static CfgDeskApplicationId GetId(Object coreApplication)
        {
            return new CfgDeskApplicationId(coreApplication);
        }

        private CfgDeskApplicationId(Object application)
        {
            coreApplication = application;
        }

        public override int GetHashCode()
        {
            return coreApplication.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            CfgDeskApplicationId otherObject = obj as CfgDeskApplicationId;
            return otherObject != null && this == otherObject;
        }

        public static bool operator ==(CfgDeskApplicationId id1, CfgDeskApplicationId id2)
        {
            // The null checks use Object.Equals because writing id1 == null here would call this
            // operator again and recurse without end.
            if (Object.Equals(id1, null) && Object.Equals(id2, null))
            {
                return true;
            }
            if (Object.Equals(id1, null) || Object.Equals(id2, null))
            {
                return false;
            }
            // Both operands are typed Object, so this compares references and ignores any Equals
            // the wrapped type overrides.
            if (id1.coreApplication == id2.coreApplication)
            {
                return true;
            }
            return false;
        }

        public static bool operator !=(CfgDeskApplicationId id1, CfgDeskApplicationId id2)
        {
            return !(id1 == id2);
        }

        public Object CoreApplication
        {
            get { return coreApplication; }
        }
    }
}
