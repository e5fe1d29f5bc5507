using System.Collections; // for IEnumerator
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// This interface provides a collection of all real-time applications, including all
    /// software-in-the-loop (SIL) applications of a platform.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The index of the collection is 1-based and is independent from the instance IDs of the
    /// applications. This means the first Simulink® model that was added to the real-time
    /// application project has the index 1 and the last one the index count. For getting access
    /// to the applications they also can be addressed by using their names as argument.
    /// </para>
    /// <para>The following table gives an example for the indices:</para>
    /// <para>
    /// <table>
    /// <tr>
    /// <term></term>
    /// <term>RootName (CDPlatformManagement)</term>
    /// <term>InstanceID (Application)</term>
    /// <term>CatalogIndex (Catalog)</term></tr>
    /// <tr><term>1st application</term><term>D01</term><term>1</term><term>1</term></tr>
    /// <tr><term>2nd application</term><term>D02</term><term>3</term><term>2</term></tr>
    /// <tr><term>3rd application</term><term>D03</term><term>2</term><term>3</term></tr>
    /// <tr><term>4th application</term><term>D04</term><term>4</term><term>4</term></tr>
    /// </table>
    /// </para>
    /// </remarks>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("IPmRealTimeApplication Interface")]
    public interface IPmRealTimeApplications
    {
        /// <summary>
        /// This property provides the number of contained real-time applications.
        /// </summary>
        int Count { [Description("Returns the number of real time applications in the collection.")] get; }

        /// <summary>
        /// This method provides an enumerator for the instances.
        /// </summary>
        [Description("Returns an enumerator for the realtime applications")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// This method provides access to a real time application based on its
        /// name.
        /// </summary>
        /// <returns>
        /// The corresponding <see cref="IPmRealTimeApplication"/> interface.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The name of the real-time application must be the same as given in the
        /// CDPlatformManagement file of the torneTec project for the given platform
        /// </para>
        /// <para>
        /// The returned value is <see cref="IPmControllableRealTimeApplication"/> for
        /// a <see cref="IPmXCPBypassingPlatform"/>.
        /// </para>
        /// </remarks>
        /// <example>
        /// <para>
        /// The following event-method for SIL control demonstrates how to start 
        /// a SIL application <c>"TestSituationNormal"</c>.
        /// </para>
        /// <para>
        /// <c> void SIL_OnCaseSelected_SituationNormal(IPmProject Project)</c>
        /// <c> {</c>
        /// <c>	IPmRealTimeApplication rtSimForNormalOperation;</c> 
        /// <c> // get the real time application from the array</c>
        /// <c>	rtSimForNormalOperation = Project.Platform.RealTimeApplications.Item("TestSituationNormal");</c>
        /// <c>	(rtSimForNormalOperation as IPmControllableRealTimeApplication).StartApplication();</c>
        /// <c> }</c>
        /// </para>
        /// </example>
        [Description("Returns a real time application from the collection. May be IPmRealTimeApplication or IPmControllableRealTimeApplication")]
        IPmRealTimeApplication Item(object Index);
        /// <summary>
        /// This method checks if there is an element with the given name in the collection.
        /// </summary>
        [Description("Checks if there is an element in the collection accessible by the given string ")]
        bool Contains(string rtAppName);
    }
}
