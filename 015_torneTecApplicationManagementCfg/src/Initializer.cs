/*
 * Installs SolutionCreator.Create as the creation functor on CfgDeskSolution, so solutions made
 * through that functor get the default transaction, data access and conversion aspects once Init
 * has run.
 */
#pragma warning disable 1591
namespace torneTec.ApplicationManagement.CfgDeskSolutionDefault
{
    #region Using Directives

    using torneTec.ApplicationManagement.Interfaces.CfgDeskSolution;

    #endregion


    public static class Initializer
    {
        //-----------------------------------------------------------------------------
        // Public members
        //-----------------------------------------------------------------------------
        /// <exclude/>
        public static void Init()
        {
            CfgDeskSolution.CfgDeskSolutionCreationFunctor = SolutionCreator.Create;
        }
    }
}
#pragma warning restore 1591
