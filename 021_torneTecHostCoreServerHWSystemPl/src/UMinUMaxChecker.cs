/*
 * Checks that a lower reference value does not exceed an upper one. On failure it submits an error
 * message through the plugin message handler and records it as the last check message. The first
 * reference is read as the lower bound and the second as the upper bound.
 */
using System;
using System.Globalization;

namespace torneTec.HostCoreServer.HWSystem.Plugin
{
    [Serializable]
    public class UMinUMaxChecker : CheckBase
    {
        public UMinUMaxChecker(IConsistentElement checkedConsistent, string[] references)
            : base(checkedConsistent, references) { }

        public override CheckResultCode Check(IWorkingElement element)
        {
            // GetWorkingReferences is called once per bound. If an element is not an
            // IWorkingValue, the as-cast yields null, which the condition below treats as a
            // failure.
            IWorkingValue lowerBound = (GetWorkingReferences(element)[0] as IWorkingValue)!;
            IWorkingValue upperBound = (GetWorkingReferences(element)[1] as IWorkingValue)!;
            // Both values must be set, and equal values pass, e.g. 5 and 5. The values must be
            // boxed doubles, or the casts throw.
            if (lowerBound != null && upperBound != null && lowerBound.Value != null && upperBound.Value != null && (double)lowerBound.Value <= (double)upperBound.Value)
            {
                // Clearing the message means an earlier failure no longer shows once the bounds
                // are valid again.
                base.LastCheckMessage = null;
                return CheckResultCode.Suceeded;
            }
            // Builds text such as "name(=value unit) <= name(=value unit)". Invariant culture
            // keeps the decimal separator a period whatever the local settings are.
            string constraint = string.Format(CultureInfo.InvariantCulture, "{0}(={1}{2}) <= {3}(={4}{5})", new object[6]
            {
                DmDisplay.getName(lowerBound),
                lowerBound?.Value,
                lowerBound?.Unit,
                DmDisplay.getName(upperBound),
                upperBound?.Value,
                upperBound?.Unit
            });
            // The module name in the message is the fixed text "SC-SENS 4/1", not the checked
            // module's own name.
            Messages.ErrorModuleRelatedParameters message = new Messages.ErrorModuleRelatedParameters(DmDisplay.getName(lowerBound), DmDisplay.getName(upperBound), "SC-SENS 4/1", constraint);
            Common.MessageHandler.IMessage lastCheckMessage = ModulePluginMessageHandler.GetInstance().SubmitMessage(message, null, null);
            base.LastCheckMessage = lastCheckMessage;
            // Each GetInstance is paired with a ReleaseInstance once the message has been
            // submitted and stored.
            ModulePluginMessageHandler.ReleaseInstance();
            return CheckResultCode.Failed;
        }
    }
}
