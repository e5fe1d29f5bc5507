/*
 * Supplies the conversion rules for a solution. Conversions to or from another CfgDeskSolution are
 * declined by returning false, while objects crossing to and from outside code are passed through
 * by reference.
 */
#pragma warning disable 1591
namespace torneTec.ApplicationManagement.CfgDeskSolutionDefault
{
    #region Using Directives

    using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;

    #endregion

    public class ConversionAspectImpl : ConversionAspect
    {
        #region Public members

        public override bool ConvertFrom(ref IObjectBase converted, CfgDeskSolution fromApp, IObjectBase fromObj)
        {
            return false;
        }
        /// <summary>
        /// Succeeds only when fromObj implements IObjectBase; otherwise converted is set to null
        /// and false is returned.
        /// </summary>
        public override bool ConvertFromOutside(ref IObjectBase converted, object fromObj)
        {
            converted = fromObj as IObjectBase;
            return converted != null;
        }
        public override bool ConvertTo(CfgDeskSolution toApp, ref IObjectBase converted, IObjectBase fromObj)
        {
            return false;
        }
        /// <summary>
        /// Hands the object out unchanged and reports success for any input, null included.
        /// </summary>
        public override bool ConvertToOutside(IObjectBase fromObj, ref object converted)
        {
            converted = fromObj;
            return true;
        }

        #endregion

        #region Internal

        internal ConversionAspectImpl(object obj)
        {
            m_BaseObject = obj;
        }

        #endregion

        #region Data

        object m_BaseObject = null;
        #endregion
    }
}
#pragma warning restore 1591
