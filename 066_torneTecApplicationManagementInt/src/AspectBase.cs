namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// A helper base type that simplifies the implementation
    /// of concrete aspects.
    /// </summary>
    public class AspectBase :
        Common.Foundation.BasicDataStructures.Misc.DisposableBase
        , IObjectBase
    {
        /// <summary>
        /// Back-reference to the owning solution; stays null until the solution assigns this aspect
        /// through one of its aspect properties.
        /// </summary>
        private CfgDeskSolution m_Application;

        /// <summary>
        /// Provides access to the CfgDeskSolution instance.
        /// </summary>
        public CfgDeskSolution CfgDeskSolution
        {
            get
            {
                return m_Application;
            }
        }

        /// <summary>
        /// Sets the CfgDeskSolution instance.
        /// This should not be called by clients.
        /// </summary>
        /// <param name="appl">Instance.</param>
        public void SetApplication(CfgDeskSolution appl)
        {
            // Called by the solution's aspect setters; assigning one aspect to a second solution
            // silently rebinds it to that solution.
            m_Application = appl;
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        protected AspectBase()
        {

        }
    }
}
